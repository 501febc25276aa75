/*
 * Holds one item's category, name, icon, rarity, buy and sell prices, level, three stats and id;
 * it is filled by Generation and read by Item.
 */
using UnityEngine;

public class Loot : MonoBehaviour {

    public int iam;// 1 -equipement 2 -stuff 3-skill 4-info 5-craft
    public string rname;
    public Sprite icon;
    public string Description;
    public invo.rare rare;
    public int cost;
    public int sell;
    public int ilvl;
    public int atk ;
    public int def ;
    public int mtk ;
    public int id;

    void Start()
    {
        
    }
    void Update ()
    {
	
	}
}
