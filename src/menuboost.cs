/*
 * Runs the upgrade screen for the current vehicle. Start copies the four stats of
 * GameManager.me.car[incar] into stuff[0..3], shows the money and draws each stat as bars. Objects
 * named "0" to "7" call refresh, which buys one level, redraws, and copies the four levels back
 * onto the vehicle. The arrows move page within 0 and pagecount, "buy" spends money on the entry
 * at page, and "readybt" loads the scene in level. ready is set 0.5 s after Start and by the
 * spin's completion, and it gates all touches.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class menuboost : MonoBehaviour {

	
	public int page;
	public int pagecount;
	private GameObject bt_droite;
	private GameObject bt_gauche;
	private GameObject bt_start;
	private EasyFontTextMesh money;
	private EasyFontTextMesh cost;
	private EasyFontTextMesh buy;
	private EasyFontTextMesh nom;
	private EasyFontTextMesh speed;
	private GameObject image;
	public AudioSource son;
	public string level;
	
	public EasyFontTextMesh txt;
	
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
		
		// stuff[0] to stuff[3] hold atk, def, level and nitro, the same order refresh writes back.
		GameManager.me.stuff[0].level = GameManager.me.car[GameManager.me.incar].atk;
		GameManager.me.stuff[1].level = GameManager.me.car[GameManager.me.incar].def;
		GameManager.me.stuff[2].level = GameManager.me.car[GameManager.me.incar].level;
		GameManager.me.stuff[3].level = GameManager.me.car[GameManager.me.incar].nitro;
		// Last valid page of the list that buy indexes: the vehicles in CarSelect, igotlvl elsewhere.
		pagecount = (Application.loadedLevelName == "CarSelect" ? GameManager.me.car.Count : GameManager.me.igotlvl.Length) -1;
		// This local hides the field of the same name; the amount here has no "$" suffix, unlike
		// the label refresh writes.
		EasyFontTextMesh money = GameObject.Find("cash").GetComponent<EasyFontTextMesh>();
		money.Text = "" + GameManager.me.money + "";
		
		
		for(int a = 0; a <= 3; a++)
		{
			
			EasyFontTextMesh txt = GameObject.Find("info"+a).GetComponent<EasyFontTextMesh>();
			string bars = "";
			// Draws level+1 bars, so level 0 shows "I" and level 3 shows "IIII".
			for(int c = 0; c <= GameManager.me.stuff[a].level; c++)
			{
				bars = bars + "I";
			}
			txt.Text = bars;
			
		}
		
		yield return new WaitForSeconds(0.5f);
		ready = true;
	}
	
	void LateUpdate(){
		if(ready == false){
		}
	}
	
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
	/// Buys one step of the given stat; the next step costs 1000*(level+1), so level 2 to 3 costs 3000.
	/// Level 8 is the cap.
	/// </summary>
	void refresh(int stat){
		
		Debug.Log(GameManager.me.incar + "refresh " + stat);
		
		// Price and cap both use the level before the increment: at level 7 with 8000 money it
		// pays 8000 and reaches 8, after which buys stop.
		if(GameManager.me.money >= (1000*(GameManager.me.stuff[stat].level+1)) && GameManager.me.stuff[stat].level != 8)
		{
			GameManager.me.money = GameManager.me.money - (1000*(GameManager.me.stuff[stat].level+1));
			GameManager.me.stuff[stat].level++;
			EasyFontTextMesh txt = GameObject.Find("info"+stat).GetComponent<EasyFontTextMesh>();
			string bars = "";
			for(int b = 0; b <= GameManager.me.stuff[stat].level; b++)
			{
				bars = bars + "I";
			}
			txt.Text = bars;
		}
		
		// Runs whether or not a level was bought, so the label and the vehicle's stats are
		// rewritten on every press.
		EasyFontTextMesh money = GameObject.Find("cash").GetComponent<EasyFontTextMesh>();
		money.Text = "" + GameManager.me.money + "$";
		
		// Writing back keeps car[incar] matching stuff, so Start draws the same bars next time.
		GameManager.me.car[GameManager.me.incar].atk = GameManager.me.stuff[0].level;
		GameManager.me.car[GameManager.me.incar].def = GameManager.me.stuff[1].level;
		GameManager.me.car[GameManager.me.incar].level = GameManager.me.stuff[2].level;
		GameManager.me.car[GameManager.me.incar].nitro = GameManager.me.stuff[3].level;
		
	}
	
	
	void On_TouchStart(Gesture gesture) {
		// Logged for every touch, before the null check.
		Debug.Log(" pick ");
		if(gesture.pickedObject != null){
			
			if(ready == true){
			
			Debug.Log(" pick " + gesture.pickedObject.name);
			
			// Each numbered button passes its own name as the stat index; only "0" to "4" play the
			// sound.
			if(gesture.pickedObject.name == "0"){
				refresh(int.Parse(gesture.pickedObject.name));
				
				if(son != null)
				{
					son.Play();
				}
				
			}else if(gesture.pickedObject.name == "1"){
				refresh(int.Parse(gesture.pickedObject.name));
				
				if(son != null)
				{
					son.Play();
				}
			}else if(gesture.pickedObject.name == "2"){
				refresh(int.Parse(gesture.pickedObject.name));
				
				if(son != null)
				{
					son.Play();
				}
			}else if(gesture.pickedObject.name == "3"){
				refresh(int.Parse(gesture.pickedObject.name));
				
				if(son != null)
				{
					son.Play();
				}
			}else if(gesture.pickedObject.name == "4"){
				refresh(int.Parse(gesture.pickedObject.name));
				if(son != null)
				{
					son.Play();
				}
			}else if(gesture.pickedObject.name == "5"){
				refresh(int.Parse(gesture.pickedObject.name));
				
			}else if(gesture.pickedObject.name == "6"){
				refresh(int.Parse(gesture.pickedObject.name));
			}else if(gesture.pickedObject.name == "7"){
				refresh(int.Parse(gesture.pickedObject.name));
				
			}else if(gesture.pickedObject.name == "droite" && page < pagecount){
				
				page = page +1;
				ready = false;
				hot();
			}
			else if(gesture.pickedObject.name == "gauche" && page > 0){
				
				page = page -1;
				ready = false;
				hot();
			}
			else if(gesture.pickedObject.name == "buy"){
				// Price source depends on the loaded scene: vehicle cost in CarSelect, igotlvl
				// elsewhere. Only what money covers is bought, and a vehicle only once.
				if(Application.loadedLevelName == "CarSelect")
				{
					if(!GameManager.me.car[page].igot && GameManager.me.money >= GameManager.me.car[page].cost)
					{
						GameManager.me.car[page].igot = true;
						GameManager.me.money = GameManager.me.money - (GameManager.me.car[page].cost);
					}
				}
				else if(GameManager.me.money >= GameManager.me.igotlvl[page])
				{
					GameManager.me.money = GameManager.me.money - (GameManager.me.igotlvl[page]);
				}
			}
			else if(gesture.pickedObject.name == "readybt"){
				
				if(son != null)
				{
					son.Play();
				}

				txt.Text = "Loading";
				Application.LoadLevel(""+level);
			}
			}
			}
			
			
		
	}
	
	/// <summary>
	/// Spins select_menu one turn over 1.5 s; readybis re-enables touches when it ends.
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
