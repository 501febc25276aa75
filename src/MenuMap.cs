/*
 * Drives a level map: the arrows slide the object holding this script ten units along x with a
 * bouncing tween and change page, and touching any other object loads the "pirate" scene with that
 * object's name as the level number. The ready flag gates input. Start sets it after 0.4 s, and
 * after each slide the tween's completion or the one-second wait coroutine restores it, whichever
 * comes first. LateUpdate hides the left arrow at page 0 and the right one at pagecount.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MenuMap : MonoBehaviour {

	/// <summary>
	/// Only tracks position for arrow visibility; the slide itself reads transform.position, not
	/// page.
	/// </summary>
	public int page;
	public int pagecount;
	public GameObject bt_droite;
	public GameObject bt_gauche;
	
	private GameManager GameManager;
	public AudioSource son;
	private GameObject BuyAll = null;
	private GameObject bt_start;
	public EasyFontTextMesh txt;
	
	
	private GameObject image;
	public GameObject Map;
	public bool ihave_select;
	public bool ready = true;
	public bool create = true;
	
	
	
	void OnEnable() {
		EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(On_TouchStart);
	}
	
	void OnDisable() {
		EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
	}
	
	void OnDestroy() {
		EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
	}
	
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.4f);
		ready = true;
		
		
	}
	
	IEnumerator wait2(){
		yield return new WaitForSeconds(0.01f);
		if(create == true)
		{
		}
			
	}

	// Update is called once per frame
	
	
	void LateUpdate(){
		
		
		
		if(page == 0){
			bt_gauche.SetActive(false);
		}else{
			bt_gauche.SetActive(true);
		}
		if(page == pagecount){
			bt_droite.SetActive(false);
		}else{
			bt_droite.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Lays out numbered BtContainer buttons in rows of nbCol, hiding Locked and, when levelStars
	/// for the number is not positive, Stars.
	/// </summary>
	void createGridMenu(float largeurBT,float hauteurBT, float nbCol, float nbBt, float bx, float by, float page){
		
		int max = int.Parse(nbCol.ToString());
		
		for(int b = 0; b < (nbBt); b++){
			
			float x = bx + largeurBT*(b%max);
			float y = by - hauteurBT*(Mathf.RoundToInt(b/max));
			GameObject bt = Instantiate(Resources.Load("BtContainer"),new Vector3(x,y,0),Quaternion.identity) as GameObject;
			float val = b+1+page;
			string val2 = val.ToString();
			bt.name = val2;
			 
			TextMesh[] txtmesh = bt.GetComponentsInChildren<TextMesh>();
			TextMesh leveltxt = null;
			
			foreach(TextMesh t in txtmesh){
				if(t.gameObject.name.Contains("A_LevelText")){
					leveltxt = t;
				}
			}
			 
			
			GameObject hide = GameObject.Find(val + "/Locked");
			
			
			GameObject nblvl = GameObject.Find(val + "/Stars");
			
			hide.SetActive(false);
			leveltxt.gameObject.SetActive(true);
			
			if(GameManager.levelStars[int.Parse(val.ToString())-1] > 0)
			{
			}
			else
			{		
				nblvl.gameObject.SetActive(false);
			}
			
			GameObject select = GameObject.Find(val + "/BtBase");
			select.name = val2;
			leveltxt.text = "" + val;
			
		}
	}
	
	
	
	void On_SwipeEnd(Gesture gesture){
	}
	
	void On_TouchStart(Gesture gesture) {
		if(gesture.pickedObject != null){
		
		if(ready == true){
				
			if(gesture.pickedObject.name == "droite"){
				
			

				// Input waits until the tween completion or the one-second wait sets ready again.
				ready = false;
				hot_cam(10f);
				// wait is started by name, so renaming the coroutine breaks this call.
				StartCoroutine("wait");
				
				page = page +1;
				
			}
			else if(gesture.pickedObject.name == "gauche"){
				
				ready = false;
				hot_cam_gauche(10f);
				StartCoroutine("wait");
			
				page = page -1;
				
			}
			else{
				
				Map.SetActive(false);
				txt.Text = "Loading";
				// Every object other than the arrows lands here, and its name must be integer
				// text, since int.Parse throws otherwise.
				GameManager.me.inlevel = int.Parse(gesture.pickedObject.name);
				Application.LoadLevel("pirate");
			}
			
			}
			
		}
	}
	
	void hot_cam(float plus){
			
		TweenParms myTweenParms = new TweenParms();
		// y and z are set outright and only x is relative, so from x 20 the move ends at (30, 0,
		// -10).
		myTweenParms.Prop("position", new Vector3(transform.position.x + plus, 0, -10));
		myTweenParms.Ease(EaseType.EaseInOutBounce);
		myTweenParms.OnComplete(readybis);
		
		HOTween.To(transform, 1f, myTweenParms);
		
	}
	
		void hot_cam_gauche(float plus){
			
		Debug.Log("read");
		TweenParms myTweenParms = new TweenParms();
		// Mirror of hot_cam: from x 20 it ends at (10, 0, -10).
		myTweenParms.Prop("position", new Vector3(transform.position.x - plus, 0, -10));
		myTweenParms.Ease(EaseType.EaseInOutBounce);
		myTweenParms.OnComplete(readybis);
		
		HOTween.To(transform, 1f, myTweenParms);
		
	}
	
	/// <summary>
	/// Spins select_menu one relative turn over 1.5 s, and completion sets ready.
	/// </summary>
	void hot(){
		
		GameObject select_menu = GameObject.Find("select_menu");
		
		TweenParms myTweenParms = new TweenParms();
		myTweenParms.Prop("rotation", new Vector3(0,360,0),true);
		myTweenParms.Ease(EaseType.EaseOutQuart);
		myTweenParms.OnComplete(readybis);
		
		
		HOTween.To(select_menu.transform, 1.5f, myTweenParms);
		
	}
	
	void readybis(){
		Debug.Log("read");
		ready = true;
		
	}
	
	IEnumerator wait(){
		yield return new WaitForSeconds(1);
		ready = true;
	}
}
