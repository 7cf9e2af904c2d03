/*
 * Hides the tutorial arrow when first_tuto is 1. Each time the arrow is re-enabled after its first
 * enable, it replays AnimFleche.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlecheTuto : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	}

	int enableCount;
	void Awake()
	{
		this.enableCount = 0;
		if (PlayerPrefs.GetInt ("first_tuto") == 1) {
			this.gameObject.SetActive (false);
		}
	}

	void OnEnable()
	{
		// The first enable, right after Awake, skips the animation; only later enables replay it.
		if (enableCount != 0) {
			this.gameObject.GetComponent<Animator>().Play ("AnimFleche");
		}
		enableCount += 1;
	}
}
