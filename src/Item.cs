/*
 * Shows one Loot as a draggable card, charges or credits money when it moves into or out of a shop
 * zone, and hides its visuals outside a horizontal band. Start fills icons, colours and text from
 * invo.me and loot and records the parent DropZone as both drop and lastdrop. Dragging uses the
 * placeholder scheme, in which a DropZone sets placeholderParent, parentToReturnTo and drop and
 * then calls check_change. OnEndDrag reparents the card, then calls either craft_finish or
 * global_change on invo.me and refreshes the zone it landed in.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Item : MonoBehaviour, IDragHandler,IBeginDragHandler,IEndDragHandler {
    public int iam;
    public Text txtname;
    public Text txtdescription;
    public Text txt_stat;
    public Image img;
    public Image img_stat;
    public Loot loot;
    public Image imgatk;
    public Image imgdef;
    public Image imgmtk;
    public Image imgpri;
    public Image imgback;
    public Text txtatk;
    public Text txtdef;
    public Text txtmtk;
    public Text txtpri;
    public bool canmove;
    public DropZone drop;
    public DropZone lastdrop;
    public Image[] mono;
    public Text[] alltxt;
    public bool only_img;
    public Vector3 vv;
    
    

    void Start()
    {mono = gameObject.GetComponentsInChildren<Image>();
        alltxt = gameObject.GetComponentsInChildren<Text>();
        transform.localScale = Vector3.one;
        imgatk.sprite = invo.me.type[0];
        imgdef.sprite = invo.me.type[1];
        imgmtk.sprite = invo.me.type[2];
        imgpri.sprite = invo.me.type[3];
        imgback.color = invo.me.color[(int)loot.rare];
        txtatk.text = loot.atk.ToString();
        txtdef.text = loot.def.ToString();
        txtmtk.text = loot.mtk.ToString();
        txtpri.text = loot.cost.ToString();
        drop = gameObject.GetComponentInParent<DropZone>();
        lastdrop = drop;
        txtname.text = loot.rname;
        txtname.color = invo.me.color[(int)loot.rare];
        iam = loot.iam;
        img.sprite=loot.icon;
    }
    public void check_change()
    {
        Debug.Log("check_change");
        // Leaving a shop zone is a purchase, costing loot.cost; entering one is a sale, crediting
        // loot.sell and destroying the card.
        if (lastdrop.shop && !drop.shop)
        {
            Debug.Log("Check buy");
            invo.me.money -=loot.cost;
            invo.me.Info("buy" + loot.rname + " for +" + loot.cost);
            invo.me.son_sell.Play();
            drop.refresh();
            if (placeholder != null)
                Destroy(placeholder);
        }
        else if (!lastdrop.shop && drop.shop)
        {
            Debug.Log("Check sell");
            invo.me.son_sell.Play();
            invo.me.money += loot.sell;
            invo.me.Info("Sell " + loot.rname + " for +" + loot.sell);
            drop.refresh();
            if (placeholder != null)
                Destroy(placeholder);
            Destroy(gameObject);
        }
        // Updated in every case so the next move compares against the zone the card now sits in.
        lastdrop = drop;

    }
    void Update()
    {
        if (only_img)
            return;
        vv = transform.position;
        // fake_occlusion holds two bounds, x as the upper and y as the lower, and outside them
        // every cached Image and Text is turned off.
        if (vv.x>invo.me.fake_occlusion.x||vv.x<invo.me.fake_occlusion.y)
        {
            foreach(Image imm in mono)
            {
                imm.enabled = false;
            }
            foreach (Text txt in alltxt)
            {
                txt.enabled = false;
            }
        }
        else
        {
            foreach (Image imm in mono)
            {
                imm.enabled = true;
            }
            foreach (Text txt in alltxt)
            {
                txt.enabled = true;
            }

        }


        // In a shop, a card is draggable only if affordable: money 100 against cost 120 disables
        // it.
        if(drop.shop)
        {
            if (invo.me.money >= loot.cost)
            {
                Candrag = true;
            }
            else
            {
                Candrag = false;
            }
        }
        else
        {
            Candrag = true;
        }
    }
    public bool Candrag=true;
    public bool result_craft;
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (only_img)
            return;
        Debug.Log("OnBeginDrag"+Candrag);
        if (!Candrag)
            return;
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
        LayoutElement le = placeholder.AddComponent<LayoutElement>();
        le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
        le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;

        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        this.transform.SetParent(this.transform.parent.parent);

        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public Transform parentToReturnTo = null;
    public Transform placeholderParent = null;

    public GameObject placeholder = null;
    public void OnDrag(PointerEventData eventData)
    {
        if (placeholder == null)
            return;
        if (only_img)
            return;
        transform.position = eventData.position;

        if (placeholder.transform.parent != placeholderParent)
            placeholder.transform.SetParent(placeholderParent);



        int newSiblingIndex = placeholderParent.childCount;

        for (int i = 0; i < placeholderParent.childCount; i++)
        {
            if (transform.position.x < placeholderParent.GetChild(i).position.x)
            {

                newSiblingIndex = i;

                if (placeholder.transform.GetSiblingIndex() < newSiblingIndex)
                    newSiblingIndex--;

                break;
            }
        }

        placeholder.transform.SetSiblingIndex(newSiblingIndex);



    }



    public void OnEndDrag(PointerEventData eventData)
    {
        if (placeholder == null)
            return;
        if (only_img)
            return;
        Debug.Log("OnEndDrag");
        transform.SetParent(parentToReturnTo);
        transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
        // result_craft is consumed once and cleared, so only one end-drag triggers craft_finish.
        if(result_craft)
        {
            invo.me.craft_finish();
            result_craft = false;
        }
        else
        {
            invo.me.global_change();
        }
        // drop is the zone last dropped on, so its igot is rebuilt to include or exclude this
        // card.
        drop.refresh();
    }
}
