/*
 * Destroys its object beyond 1000 units from the object named Player; island instances store
 * themselves in easy.me.objend and drop loot when a Player_ship enters.
 */
using UnityEngine;

public class destoy_by_distance : MonoBehaviour {
	public GameObject obj;
	public bool iam_island;
	public bool active;
	// Use this for initialization
	void Start () {
		if(iam_island){
			easy.me.objend = this.gameObject;		
		}
		obj = GameObject.Find("Player");
	}
	public void OnTriggerEnter(Collider other){ 
		if(other.tag!="Player_ship"){
			return;
		}

		if (iam_island && !active) {
			invo.me.drop_loot ();
			// Latches so loot drops only once.
			active = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(obj.transform.position,transform.position)>1000 ){
			Destroy(gameObject);
			
			}
	}
}
