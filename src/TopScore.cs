using UnityEngine;
using UnityEngine.UI;

public class TopScore : MonoBehaviour {

	string basetext;
	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		// The label's initial text stays as a prefix; 'highscore' is appended every frame.
		basetext = text.text;
	}
	
	// Update is called once per frame
	void Update () {
		text.text = basetext + PlayerPrefs.GetInt ("highscore");
	}
}
