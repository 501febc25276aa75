using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The loot screen: its drop zones, the stat totals of the stuff zone, the loot money, and the
/// cards that islands drop.
/// </summary>
public class invo : MonoBehaviour {

    public static invo me;

    // A DropZone's kind; the numbers match Loot.iam: 1 equipement, 2 stuff, 3 skill, 4 info, 5 craft.
    public enum imake { none, equipement, stuff, skill, info, craft }
    // Rarity, an index into color.
    public enum rare { commun, rare, epique, legendaire }

    public int atk;
    public int def;
    public int mtk;
    public int money;
    public Sprite[] type;
    public Color[] color;
    public AudioSource son_sell;
    public Vector2 fake_occlusion;
    public Text info;
    public GameObject panel;
    public DropZone loot_zone;
    public GameObject card;
    public Generation generation;

    void Awake () {
        me = this;
    }

    public void Info(string txt) {
        info.text = txt;
    }

    public void TryOpen() {
        panel.SetActive(true);
        global_change();
    }

    public void global_change() {
        foreach (DropZone zone in panel.GetComponentsInChildren<DropZone>())
        {
            zone.refresh();
        }
    }

    public void craft_finish() {
        foreach (DropZone zone in panel.GetComponentsInChildren<DropZone>())
        {
            if (zone.typ != imake.craft)
                continue;
            foreach (Item used in zone.GetComponentsInChildren<Item>())
            {
                used.gameObject.SetActive(false);
                Destroy(used.gameObject);
            }
        }
        global_change();
    }

    public void drop_loot() {
        List<Loot> made = new List<Loot>();
        foreach (Loot l in FindObjectsOfType<Loot>())
        {
            if (l.name.StartsWith(generation.base_name))
                made.Add(l);
        }
        GameObject o = Instantiate(card);
        o.transform.SetParent(loot_zone.transform);
        Item dropped = o.GetComponent<Item>();
        dropped.loot = made[Random.Range(0, made.Count)];
        Debug.Log("loot " + dropped.loot.rname);
    }
}
