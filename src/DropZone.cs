/*
 * Acts as a container for dragged Item cards that caps how many it holds and can total their
 * stats. igot is rebuilt from child Items on Start, refresh, pointer enter and drop rather than
 * tracked incrementally. When a card is dragged over, the zone claims its placeholder while below
 * maxcount; leaving hands the placeholder back to the card's original parent. On drop it records
 * itself as the card's drop, lets the card settle any shop purchase or sale, and sets
 * parentToReturnTo so the card's end-drag reparents it here.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Linq;


/// <summary>
/// Update also runs in the editor, so Fixsize resizing happens outside play mode.
/// </summary>
[ExecuteInEditMode]
public class DropZone : MonoBehaviour,IEventSystemHandler,IPointerEnterHandler,IPointerExitHandler,IDropHandler {

    public List<Item> igot;
    public int maxcount;
    public int count;
    public bool shop;
    public bool Fixsize;
    public bool icon_only;
    public invo.imake typ;
    public bool candrag;
    public bool result_craft;
    public bool can_replace;
    // Use this for initialization
    public void Start () {
        igot = gameObject.GetComponentsInChildren<Item>().ToList<Item>();
    }
    public void cancel_craft()
    {

    }
    public void refresh()
    {
         igot = gameObject.GetComponentsInChildren<Item>().ToList<Item>();
        if(typ==invo.imake.craft)
        {
        }
    }
    public void Update () {
        if(Fixsize)
        {
            count = gameObject.transform.childCount;
            // Width is 132 per child with height kept, so three children give 396.
            gameObject.GetComponent<RectTransform>().sizeDelta =new Vector2(132*count,gameObject.GetComponent<RectTransform>().sizeDelta.y);
        }
        if(typ==invo.imake.stuff)
        {
            
            // Totals are cleared and re-summed every frame, so they only reflect cards currently
            // in igot; cards with atk 2 and 5 give atk 7.
            invo.me.atk = 0;
            invo.me.def = 0;
            invo.me.mtk = 0;
            foreach (Item ii in igot)
            {
                invo.me.atk += ii.loot.atk;
                invo.me.def += ii.loot.def;
                invo.me.mtk += ii.loot.mtk;
            }
            invo.me.Info("Atk: "+invo.me.atk+"     Def: "+invo.me.def+"     Pow: "+invo.me.mtk);

            
        }
        if(typ==invo.imake.craft)
        {
            
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
       
            if (eventData.pointerDrag == null)
            return;
        igot = gameObject.GetComponentsInChildren<Item>().ToList<Item>();
        // A full zone leaves placeholderParent alone, so the placeholder stays where it was.
        if (igot.Count >= maxcount)
            return;

        Item d = eventData.pointerDrag.GetComponent<Item>();
        if (d != null)
        {
            d.placeholderParent = this.transform;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
            return;

        Item d = eventData.pointerDrag.GetComponent<Item>();
        // Only undone if this zone made the claim, so a later claim by another zone is not
        // overwritten.
        if (d != null && d.placeholderParent == this.transform)
        {
            d.placeholderParent = d.parentToReturnTo;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        Debug.Log(eventData.pointerDrag.name + " was dropped on " + gameObject.name);
        Item d = eventData.pointerDrag.GetComponent<Item>();
        // A card that has no placeholder, which happens when its drag was refused, is ignored.
        if (d != null && d.placeholder == null)
            return;
        igot = gameObject.GetComponentsInChildren<Item>().ToList<Item>();
        if (igot.Count >= maxcount)
            return;
        if(eventData.pointerDrag.GetComponent<Item>()!=null)
        {
            eventData.pointerDrag.GetComponent<Item>().drop=this;
            eventData.pointerDrag.GetComponent<Item>().check_change();
        }
        if (d != null)
        {
            // Item.OnEndDrag reads this to reparent the card into this zone.
            d.parentToReturnTo = this.transform;
        }
        
        Debug.Log("after drop");


    }
}
