/*
 * Flips an assigned object's active state on each pointer press over this element; release is
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class bouton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

	public GameObject obj;
	// Use this for initialization
	void Start () {
	
	}
	public void OnPointerUp(PointerEventData eventData)
	{

	}
	public void OnPointerDown(PointerEventData eventData)
	{
		obj.SetActive(!obj.activeSelf);
	}
}
