/*
 * Runs a vehicle shop screen: it shows a preview model and the name of the vehicle at index page
 * in GameManager.me.car, lets the arrows step through that list, and buys or drives the current
 * one. EasyTouch touch-start events drive all input, and the ready flag gates them. A page change
 * clears ready, and the spin tween's completion sets it again. Each frame LateUpdate rebuilds the
 * labels and the visibility of the arrow, Buy and Start buttons from page, ownership and money.
 * Start also lays out two grids of numbered buttons through createGridMenu.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MenuCreatorPerso : MonoBehaviour {

	/// <summary>
	/// Index into GameManager.me.car of the vehicle on show; LateUpdate hides the left arrow at 0
	/// and the right arrow at pagecount.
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
	
	void OnEnable() {
		// A new delegate is enough to unsubscribe later, because delegate removal matches on
		// target and method.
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
		// Last valid index, so a list of 6 vehicles gives 5.
		pagecount = GameManager.me.car.Count -1;
		money.Text = GameManager.me.money.ToString();
		// temp_car holds the only reference to the preview, so On_TouchStart can destroy it before
		// spawning the next one.
		temp_car = Instantiate(GameManager.me.car[page].iam_present, pos.transform.position, pos.transform.rotation);
		temp_car.transform.localScale = new Vector3(5,5,5);
		nom.Text = GameManager.me.car[page].name;
		// wait sets ready after one second; wait2 builds the grids after a short delay.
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
			
			// ready is false only while the spin runs, so the labels are rewritten right after a
			// page change; page 2 reads "Cost: 100000".
			nom.Text = "" + GameManager.me.car[page].name;
			cost.Text = "Cost: " + (page * 50000);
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
		
		
		if(GameManager.me.car[page].igot == true){
			bt_start.SetActive(true);
			cost.gameObject.SetActive(false);
			buy.gameObject.SetActive(false);
			
		}else{
			cost.gameObject.SetActive(true);
			bt_start.SetActive(false);
			buy.gameObject.SetActive(true);
		}
		
		
		// Reads the result of the ownership block above, so Buy stays visible only if it was just
		// shown and money covers the price; with 80000, page 2 hides it.
		if((page * 50000) <= GameManager.me.money  && buy.gameObject.activeSelf == true){
			buy.gameObject.SetActive(true);
		}else{
			buy.gameObject.SetActive(false);
		}
		
		
	}
	
	/// <summary>
	/// Lays out nbBt BtContainer buttons in rows of nbCol, numbered from page+1. With nbCol 5, b=7
	/// lands in column 2, row 1. Each button's Locked child is hidden, and its Stars child is
	/// hidden unless its levelStars entry is above zero.
	/// </summary>
	void createGridMenu(float largeurBT,float hauteurBT, float nbCol, float nbBt, float bx, float by, float page){
		
		// Turns the float column count into an int through its text, so 5f becomes 5.
		int max = int.Parse(nbCol.ToString());
		
		for(int b = 0; b < (nbBt); b++){
			
			float x = bx + largeurBT*(b%max);
			// b/max is integer division, so this is the row index.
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
			 
			
			// Path lookups rely on the button having just been renamed to val.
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
	/// Touches during the spin or the first second are dropped.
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
				
				temp_car = Instantiate(GameManager.me.car[page].iam_present, pos.transform.position, pos.transform.rotation);
				temp_car.transform.localScale = new Vector3(5,5,5);
			}
			else if(gesture.pickedObject.name == "gauche"){
				page = page -1;
				ready = false;
				hot();
				
				if(temp_car != null){
					Destroy(temp_car);
				}
				
				temp_car = Instantiate(GameManager.me.car[page].iam_present, pos.transform.position, pos.transform.rotation);
				temp_car.transform.localScale = new Vector3(5,5,5);
			}
			else if(gesture.pickedObject.name == "BuyAll"){
				
				
				Debug.Log("J'achete Tous ce qui bouge");
				
				
				
			}
			
			else if(gesture.pickedObject.name == "Buy"){
				
				if(son != null)
					son.Play();
				
				GameManager.me.car[page].igot = true;
				// Charges the same page * 50000 that the cost label shows.
				GameManager.me.money = GameManager.me.money - (50000*page);
				money.Text = GameManager.me.money.ToString();
			}
			else if(gesture.pickedObject.name == "Start"){
				
				if(son != null)
					son.Play();

				GameManager.me.incar = page;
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
	/// Until the 0.25 s tween's completion runs readybis, every touch is ignored.
	/// </summary>
	void hot(){
		
		GameObject select_menu = GameObject.Find("select_menu");
		
		TweenParms myTweenParms = new TweenParms();
		// Relative 360° turn, so the menu ends where it started; completion sets ready again.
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
