using UnityEngine;

public class TutoLockScript : MonoBehaviour {

	HeroBehaviour hero;

	/// <summary>
	/// Hidden at load, and later as soon as any 'coeurs' are saved.
	/// </summary>
	void Awake () {
		if (PlayerPrefs.GetInt ("coeurs") > 0) {
			gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("coeurs") > 0) {
			gameObject.SetActive(false);
		}

	}
}
