/*
 * Spawns one loot object per sprite in spr and rolls its stats, prices, item level and name. Each
 * boosted stat gets a bonus that grows with the sprite index, and each stat has a separate chance
 * to be cut to 30%. Count, g and evry10 keep advancing across the loop, so ids are sequential and
 * item level rises by one for every ten objects.
 */
using UnityEngine;
using System.Collections.Generic;
using Lexic;

public class Generation : MonoBehaviour {

    public List<Sprite> spr;
    public List<string> namelist;
    public NameGenerator namegen;
    public GameObject obj;
    public int Count;
    public string base_name;
    public int evry10;
    public int g;
    public int mutltiplication;
    public int base_agi, base_def, base_str;
    public int bonus_agi, bonus_def, bonus_str;
    public bool boost_agi,boost_str,boost_def;

	// Use this for initialization
	void Start () {
	
        for(int i=0;i<spr.Count;i++)
        {
            GameObject o = Instantiate(obj);
            Loot l = o.GetComponent<Loot>();

            if(boost_agi)
            bonus_agi = i+ (int)Random.Range(i * 0.5f, i);
            if (boost_def)
                bonus_def = i + (int)Random.Range(i * 0.5f, i);
            if (boost_str)
                bonus_str = i + (int)Random.Range(i * 0.5f, i);
            l.atk = base_agi +bonus_agi;
            l.def = base_def +bonus_def;
            l.mtk = base_str +bonus_str;

            l.id = Count;

            // The integer range excludes 100, so 91 to 99 pass: a 9-in-100 chance.
            if(Random.Range(0, 100) > 90)
                l.atk =(int)( l.atk*0.3f);
            if (Random.Range(0, 100) > 90)
                l.def = (int)(l.def * 0.3f);

            if (Random.Range(0, 100) > 90)
                l.mtk = (int)(l.mtk * 0.3f);


            l.ilvl = evry10;

            // m is 42 to 56, since the integer upper bound is excluded.
            int m = Random.Range(42, 57);
            l.cost = (base_agi + bonus_agi + (int)(i + 0.3f)) *m;
            // (i+1)/2 is integer division before scaling: i = 7 gives 4 * 0.3 = 1.2, truncated to
            // 1.
            l.sell =(int)( (base_agi + bonus_agi + (int)((i+1)/2 * 0.3f)) *m *0.9f);
            l.icon = spr[i];

            string rname = namegen.GetNextRandomName();
            l.name = rname;
            l.rname = rname;

            o.name = base_name + rname;

            Count++;
            g++;
            if(g>=10)
            {
                g = 0;
                evry10++;
            }
        }
	
	}

    void Update()
    {
       
    }

}
