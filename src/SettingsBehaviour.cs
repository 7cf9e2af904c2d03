/*
 * At startup, swaps the mute button for the unmute button when the GameData on the DATA-tagged
 * object reports sound state 0.
 */
using UnityEngine;

public class SettingsBehaviour : MonoBehaviour {

	public GameObject muteButton;
	public GameObject unmuteButton;
	GameData data;
	System.DateTime tmpTime;

	void Start () {
		data = GameObject.FindGameObjectWithTag ("DATA").GetComponent<GameData> ();
		if (data.getSoundState () == 0) {
			muteButton.SetActive (false);
			unmuteButton.SetActive (true);
		}
	}

	void Update() {

	
	}

}
