/*
 * Shows obj and the GameManager.me.lvl value that this object's integer name indexes, and hides
 * both when that value is 0.
 */
using UnityEngine;


public class Menu_info : MonoBehaviour {

	public GameObject obj;
	public EasyFontTextMesh txt;
	
	void Start () {
		
		if(GameManager.me.lvl[int.Parse(gameObject.name)] != 0){
			
			obj.SetActive(true);
			txt.Text = GameManager.me.lvl[int.Parse(gameObject.name)].ToString();
		}else{
			
			obj.SetActive(false);
			txt.Text = "";
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
