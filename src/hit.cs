/*
 * Acts as a brief hit volume, destroyed 0.1 seconds after Start, that reacts to overlapping
 * objects by their tag.
 */
using UnityEngine;



public class hit : MonoBehaviour
{
    public GameObject info_txt;
	void Start ()
	{info_txt=Resources.Load("info_txt") as GameObject;
		Destroy (gameObject,0.1f);
	}

	
	void Update ()
	{

	}

    void OnTriggerEnter(Collider obj)
    {
        // Objects sharing this volume's tag are ignored.
        if (gameObject.tag != obj.gameObject.tag)
        {
            if (obj.gameObject.tag=="Player")
            {
                easy.me.Playerhit();
            }
            else if(obj.gameObject.tag=="Player_ship")
            {
                
            }else if (obj.gameObject.tag == "Ennemy")
            {
                easy.me.godmod();
                // DontRequireReceiver avoids an error when the target has no Damage method.
                obj.gameObject.SendMessage("Damage",SendMessageOptions.DontRequireReceiver);
                Instantiate(info_txt, obj.transform.position, Quaternion.identity);
            }
            else if (obj.gameObject.tag == "Ennemy_ship")
            {

            }
            else if (obj.gameObject.tag == "box")
            {
                obj.gameObject.SendMessage("Damage", SendMessageOptions.DontRequireReceiver);
            }
        }
        
    }

    


}
