/*
 * Holds progress in public fields and mirrors the int ones to PlayerPrefs. saveProgress writes
 * money, every lvl slot and the per-index car and weapon entries. Awake reads each of them back
 * through load, which keeps the field's current value when a key is absent. Keys are the field
 * name plus the index, so car 2's attack is stored under "car2atk". levelStars, stuff, igotlvl and
 * the in* selections are neither written nor read here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Progress kept across scenes: vehicles, weapons, stats, money and best scores. Awake reads back
/// what saveProgress wrote, so a new start keeps it.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Each Awake sets this, so it points to the most recent GameManager.
	/// </summary>
	public static GameManager me;

	[System.Serializable]
	public class Car {
		public string name;
		public GameObject iam;
		public GameObject iam_present;
		public bool igot;
		public int cost;
		public int atk;
		public int def;
		public int level;
		public int nitro;
	}

	[System.Serializable]
	public class Arme {
		public string name;
		public GameObject iam;
		public bool igot;
	}

	[System.Serializable]
	public class Stuff {
		public int level;
		public int atk;
	}

	public List<Car> car;
	public List<Arme> weapon;
	public List<Stuff> stuff;
	public int money;
	public int incar;
	public int inweapon;
	public int inlevel;
	public int[] lvl;
	public int[] levelStars;
	public int[] igotlvl;

	void Awake () {
		me = this;
		// DontDestroyOnLoad keeps this object and its children through scene loads.
		DontDestroyOnLoad(gameObject);
		money = load("money", money);
		for(int i = 0; i < lvl.Length; i++){
			lvl[i] = load("lvl" + i, lvl[i]);
		}
		for(int i = 0; i < car.Count; i++){
			// Owned flags are stored as 1 or 0; any other stored number reads back as not owned.
			car[i].igot = load("car" + i, car[i].igot ? 1 : 0) == 1;
			car[i].atk = load("car" + i + "atk", car[i].atk);
			car[i].def = load("car" + i + "def", car[i].def);
			car[i].level = load("car" + i + "level", car[i].level);
			car[i].nitro = load("car" + i + "nitro", car[i].nitro);
		}
		for(int i = 0; i < weapon.Count; i++){
			weapon[i].igot = load("weapon" + i, weapon[i].igot ? 1 : 0) == 1;
		}
	}

	int load(string key, int value){
		// When the key is missing, the passed default is returned, which is the field's current
		// value.
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : value;
	}

	public void saveProgress(){
		PlayerPrefs.SetInt("money", money);
		for(int i = 0; i < lvl.Length; i++){
			PlayerPrefs.SetInt("lvl" + i, lvl[i]);
		}
		for(int i = 0; i < car.Count; i++){
			PlayerPrefs.SetInt("car" + i, car[i].igot ? 1 : 0);
			PlayerPrefs.SetInt("car" + i + "atk", car[i].atk);
			PlayerPrefs.SetInt("car" + i + "def", car[i].def);
			PlayerPrefs.SetInt("car" + i + "level", car[i].level);
			PlayerPrefs.SetInt("car" + i + "nitro", car[i].nitro);
		}
		for(int i = 0; i < weapon.Count; i++){
			PlayerPrefs.SetInt("weapon" + i, weapon[i].igot ? 1 : 0);
		}
		// Save writes out every value set above in one go.
		PlayerPrefs.Save();
	}
}
