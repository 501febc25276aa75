// Stand-in for the game engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// components that hold their values, a horizontal layout, a button, and the pointer event data and
// handler interfaces that the host calls in the engine's order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class LayoutElement : Component
    {
        public float preferredWidth, preferredHeight, flexibleWidth, flexibleHeight;
    }

    /// <summary>Places the active children left to right in sibling order, each as wide as its LayoutElement.</summary>
    public class HorizontalLayoutGroup : Behaviour
    {
        /// <summary>
        /// Unlike Unity, no padding, spacing or alignment is applied and only preferredWidth is
        /// read; a child lacking a LayoutElement gets width 0.
        /// </summary>
        internal void Layout()
        {
            float x = 0;
            foreach (Transform k in transform.kids.Where(k => k.gameObject.activeSelf).ToList())
            {
                LayoutElement le = k.GetComponent<LayoutElement>();
                float w = le != null ? le.preferredWidth : 0;
                k.position = transform.position + new Vector3(x + w / 2, 0, 0);
                x += w;
            }
        }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// Unity's Button fires onClick only on left clicks while active and interactable; this
        /// stub fires it on every call.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
