/*
 * Runs a weapon shop screen over GameManager.me.weapon. It spawns a 10x preview of the entry at
 * page, steps through the list with the arrows, and buys at page * 10000 or stores the choice and
 * loads a scene. The ready flag blocks touches for one second after Start and during each 0.25 s
 * spin of select_menu, and readybis restores it. LateUpdate keeps the labels and the arrow, Buy
 * and Start visibility in step with page, ownership and money.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MenuCreatorweapon : MonoBehaviour {

	/// <summary>
	/// Current index into GameManager.me.weapon; at 0 or pagecount the matching arrow is hidden.
	/// </summary>
	public int page;
	public int pagecount;
	public GameObject bt_droite;
	public GameObject bt_gauche;
	public AudioSource son;
	private GameObject BuyAll = null;
	public GameObject bt_start;
	public EasyFontTextMesh money;
	public EasyFontTextMesh cost;
	public GameObject buy;
	public EasyFontTextMesh nom;
	public EasyFontTextMesh speed;
	public string level;
	
	
	private GameObject image;
	public GameObject Base;
	public bool ready = true;
	public GameObject Cam_pivot;
	public bool create = true;
	
	
	public GameObject car;
	public GameObject pos;
	public GameObject temp_car;
	
	/// <summary>
	/// Removing a new delegate instance works because removal compares target and method.
	/// </summary>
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
	void Start () {
		// A list of 4 weapons gives a last index of 3.
		pagecount = GameManager.me.weapon.Count -1;
		money.Text = GameManager.me.money.ToString();
		// The preview is kept in temp_car so a page change can destroy it before instantiating the
		// next.
		temp_car = Instantiate(GameManager.me.weapon[page].iam, pos.transform.position, pos.transform.rotation);
		temp_car.transform.localScale = new Vector3(10,10,10);
		nom.Text = GameManager.me.weapon[page].name;
		// Touches are blocked until wait sets ready after one second; wait2 adds the button grids.
		StartCoroutine(wait());
		StartCoroutine(wait2());
		
		
	}
	
	IEnumerator wait2(){
		yield return new WaitForSeconds(0.01f);
		if(create == true)
		{
			createGridMenu(14f,15f,5f,10f,-30f,21,0);
			createGridMenu(14f,15f,5f,10f,60f,21,10);
		}
			
	}
	
	
	void LateUpdate(){
		if(ready == false){
			
			// Only while the spin runs (ready false) are name and cost rewritten; page 3 shows
			// "Cost: 30000".
			nom.Text = "" + GameManager.me.weapon[page].name;
			cost.Text = "Cost: " + (page * 10000);
		}
		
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
		
		
		// Owned weapons show Start, and unowned ones show the cost and Buy.
		if(GameManager.me.weapon[page].igot == true){
			bt_start.SetActive(true);
			cost.gameObject.SetActive(false);
			buy.gameObject.SetActive(false);
			
		}else{
			cost.gameObject.SetActive(true);
			bt_start.SetActive(false);
			buy.gameObject.SetActive(true);
		}
		
		
		// Depends on the block above having just set Buy: it stays only when shown and affordable,
		// so 25000 money hides Buy on page 3.
		if((page * 10000) <= GameManager.me.money  && buy.gameObject.activeSelf == true){
			buy.gameObject.SetActive(true);
		}else{
			buy.gameObject.SetActive(false);
		}
		
		
	}
	
	/// <summary>
	/// Places nbBt buttons in rows of nbCol, names them from page+1 up, hides each Locked child,
	/// hides Stars when levelStars for that number is not positive, and renames BtBase to the
	/// number.
	/// </summary>
	void createGridMenu(float largeurBT,float hauteurBT, float nbCol, float nbBt, float bx, float by, float page){
		
		// Float to int through its text: 5f gives 5.
		int max = int.Parse(nbCol.ToString());
		
		for(int b = 0; b < (nbBt); b++){
			
			float x = bx + largeurBT*(b%max);
			// b/max truncates, giving the row; b=7 with max 5 gives row 1.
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
			 
			
			// These finds resolve only because the new button was renamed to val just before.
			GameObject hide = GameObject.Find(val + "/Locked");
			
			
			GameObject nblvl = GameObject.Find(val + "/Stars");
			
			hide.SetActive(false);
			leveltxt.gameObject.SetActive(true);
			
			if(GameManager.me.levelStars[int.Parse(val.ToString())-1] > 0)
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
	
	/// <summary>
	/// While ready is false, every touch is discarded.
	/// </summary>
	void On_TouchStart(Gesture gesture) {
		if(gesture.pickedObject != null){
			
		
			if(ready == true){
			Debug.Log("Gesture" + gesture.pickedObject);
				
			if(gesture.pickedObject.name == "droite"){
				page = page +1;
				ready = false;
				hot();
				if(temp_car != null){
					Destroy(temp_car);
				}
				
				temp_car = Instantiate(GameManager.me.weapon[page].iam, pos.transform.position, pos.transform.rotation);
				temp_car.transform.localScale = new Vector3(10,10,10);
			}
			else if(gesture.pickedObject.name == "gauche"){
				page = page -1;
				ready = false;
				hot();
				
				if(temp_car != null){
					Destroy(temp_car);
				}
				
				temp_car = Instantiate(GameManager.me.weapon[page].iam, pos.transform.position, pos.transform.rotation);
				temp_car.transform.localScale = new Vector3(10,10,10);
			}
			else if(gesture.pickedObject.name == "BuyAll"){
				
				
				Debug.Log("J'achete Tous ce qui bouge");
				
				
				
			}
			
			else if(gesture.pickedObject.name == "Buy"){
				
				if(son != null)
					son.Play();
				
				GameManager.me.weapon[page].igot = true;
				// Deducts the page * 10000 price shown in the cost label.
				GameManager.me.money = GameManager.me.money - (10000*page);
				money.Text = GameManager.me.money.ToString();
			}
			else if(gesture.pickedObject.name == "Start"){
				
				// The index is stored before the scene change so the next scene can read it.
				GameManager.me.inweapon = page;
				
				
				if(son != null)
					son.Play();
				
				Application.LoadLevel(""+level);
			}
			else{
				Debug.Log("J'ai cliqué on sais pas ou");
			}
			
			}
			
		}
	}
	
	public void unibill(){
		
		
		if(son != null)
			son.Play();
		
		
	}
	
	/// <summary>
	/// select_menu spins one relative turn over 0.25 s, then readybis re-enables touches.
	/// </summary>
	void hot(){
		
		GameObject select_menu = GameObject.Find("select_menu");
		
		TweenParms myTweenParms = new TweenParms();
		myTweenParms.Prop("rotation", new Vector3(0,360,0),true);
		myTweenParms.Ease(EaseType.EaseOutQuart);
		myTweenParms.OnComplete(readybis);
		
		HOTween.To(select_menu.transform, 0.25f, myTweenParms);
		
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
