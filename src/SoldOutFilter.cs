using UnityEngine;

public class SoldOutFilter : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	// Visible only while the saved 'coeurs' count is 5 or more.
	if (PlayerPrefs.GetInt ("coeurs") >= 5) {
				gameObject.SetActive (true);
		} else {
				gameObject.SetActive (false);
		}
	}
}
