/*
 * At Start, decides whether to play PackDemarrage. The time under firstpacktime must have passed,
 * packbuy must be 0, coeurs must be 1 to 3, and either demarrage is 0 or the packreview time has
 * passed. Playing it sets demarrage to 2 and moves packreview three hours ahead.
 */
using UnityEngine;
using System;

public class FirstTimePack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DateTime review;
		DateTime firstTime;

		// A missing or unparsable string leaves DateTime.MinValue, so that time check passes.
		DateTime.TryParse(PlayerPrefs.GetString("firstpacktime"), out firstTime);
		DateTime.TryParse(PlayerPrefs.GetString("packreview"), out review);
		Debug.Log (PlayerPrefs.GetInt("demarrage"));
		Debug.Log (PlayerPrefs.GetInt("packbuy"));
		Debug.Log (PlayerPrefs.GetString("packreview"));

		if (System.DateTime.Now.CompareTo (firstTime) > 0) {
			if (PlayerPrefs.GetInt ("demarrage") == 0 || System.DateTime.Now.CompareTo (review) > 0) {
				if (PlayerPrefs.GetInt ("packbuy") == 0 && 
				    PlayerPrefs.GetInt ("coeurs") >= 1 && PlayerPrefs.GetInt ("coeurs") <= 3) {
					gameObject.GetComponent<Animator> ().Play ("PackDemarrage");
					PlayerPrefs.SetInt ("demarrage", 2);
					PlayerPrefs.SetString ("packreview", System.DateTime.Now.AddHours (3).ToString ());
					PlayerPrefs.Save ();
				}
			}
		}
	}
}
