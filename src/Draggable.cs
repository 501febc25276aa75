/*
 * Lets a UI element be dragged out of its layout group and dropped back in at a new position
 * chosen by horizontal pointer position. On begin drag it leaves an empty placeholder of the same
 * preferred size in its slot, moves itself up to its grandparent so it floats free of the layout,
 * and stops blocking raycasts. While dragging, the placeholder follows placeholderParent, which
 * other components may change, and is reordered among that parent's children. On end drag the
 * element takes the placeholder's parent-to-return and index, and the placeholder is destroyed, so
 * OnBeginDrag must run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Draggable : MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler {

    public Transform parentToReturnTo = null;
    public Transform placeholderParent = null;

    GameObject placeholder = null;

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("OnBeginDrag");
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
       LayoutElement le=placeholder.AddComponent<LayoutElement>();
        le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
        le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;

        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        this.transform.SetParent(this.transform.parent.parent);

        // With raycasts off, pointer events pass through the dragged element to whatever drop
        // target lies beneath it.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

   

    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position = eventData.position;

        if(placeholder.transform.parent!=placeholderParent)
            placeholder.transform.SetParent(placeholderParent);



        // Defaults to the end, so a pointer right of every child puts the placeholder last.
        int newSiblingIndex = placeholderParent.childCount;

        for(int i=0;i<placeholderParent.childCount;i++)
        {
            if(this.transform.position.x<placeholderParent.GetChild(i).position.x)
            {

                newSiblingIndex = i;

                // Removing the placeholder shifts later children down one: placeholder at 1 and
                // pointer left of child 3 gives target 2.
                if (placeholder.transform.GetSiblingIndex() < newSiblingIndex)
                    newSiblingIndex--;

                break;
            }
        }

        placeholder.transform.SetSiblingIndex(newSiblingIndex);
        
    }

   

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("OnEndDrag");
        this.transform.SetParent(parentToReturnTo);
        this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeholder);
    }
}
