/*
 * At start, logs the atk value of the first entry in the GameManager's shared stuff list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Secure : MonoBehaviour {

		

		// Use this for initialization

		void Start ()
		{

				List<GameManager.Stuff> stuff = GameManager.me.stuff;
				// An empty list makes this index throw.
				Debug.Log ("test " + stuff [0].atk);

		}


}
