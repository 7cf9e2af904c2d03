using UnityEngine;

public class ShopHandling : MonoBehaviour {

	public GameObject SoldOutFilter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A missing key reads as 0, so the cover stays hidden until five hearts are owned.
		if (PlayerPrefs.GetInt ("coeurs") >= 5) {
			SoldOutFilter.SetActive (true);
		} else {
			SoldOutFilter.SetActive (false);
		}
	}
}
