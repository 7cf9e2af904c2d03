/*
 * While receptaclePlaced is true, each frame stores 1 under coeurs, and prefs are saved every
 * frame. While animFinished is true, the notification panel is closed each frame.
 */
using UnityEngine;

public class TutoReceptacle : MonoBehaviour {
		
	public bool animFinished;
	public bool receptaclePlaced;

	void Start () {
		animFinished = false;
		receptaclePlaced = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (receptaclePlaced) {
			PlayerPrefs.SetInt("coeurs",1);
		}
		PlayerPrefs.Save ();
		if (animFinished == true) {
			var script = GameObject.FindGameObjectWithTag("NotifPanel").GetComponent<NotificationHandling>();
			script.NotifClosed();
		}
	}
}
