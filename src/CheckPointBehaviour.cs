using UnityEngine;

/// <summary>
/// Sets the hero's heart-retry point when it reaches the checkpoint; the first one shows the
/// tutorial.
/// </summary>
public class CheckPointBehaviour : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D obj)
	{
		if (obj.gameObject.tag == "Player") {
			HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour> ();
			hero.setCheckpoint ();
			if (PlayerPrefs.GetInt ("first_tuto") == 0) {
				hero.setTutorial ();
			}
		}
	}
}
