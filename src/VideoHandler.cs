using UnityEngine;

public class VideoHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// Plays the logo movie full screen once, on this object's Start.
			Handheld.PlayFullScreenMovie ("logo upper floor fade.mov");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
