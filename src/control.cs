/*
 * Turns named button events into vertical and horizontal axis values of -1, 0 or 1, and loads a
 * scene when next or back is released.
 */
using UnityEngine;

public class control : MonoBehaviour {
		private GameManager GameManager;
		public float vertical;
		public float horizontal;

		void Start ()
		{
				vertical = 0;
				horizontal = 0;

		}



		// Update is called once per frame

		void Update ()
		{

		}

		void On_ButtonDown (string buttonName)
		{

		}

		void On_ButtonPress (string buttonName)
		{
				Debug.Log ("ok ");
				// Opposite directions write the same axis, so while both are held the one handled
				// last sets its value.
				if (buttonName == "haut") {
						vertical = 1;
				} else if (buttonName == "bas") {
						vertical = -1;
				} else if (buttonName == "gauche") {
						horizontal = -1;
				} else if (buttonName == "droite") {
						horizontal = 1;
				} else if (buttonName == "next") {

				} else if (buttonName == "back") {

				}
		}

		void On_ButtonUp (string buttonName)
		{
				// Releasing either direction clears the whole axis, even while the opposite button
				// is still held.
				if (buttonName == "haut") {
						vertical = 0;
				} else if (buttonName == "bas") {
						vertical = 0;
				} else if (buttonName == "gauche") {
						horizontal = 0;
				} else if (buttonName == "droite") {
						horizontal = 0;
				} else if (buttonName == "next") {
						Application.LoadLevel("level");
				} else if (buttonName == "back") {
						Application.LoadLevel("Menu");
				}

		}
}
