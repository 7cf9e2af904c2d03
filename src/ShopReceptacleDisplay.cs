using UnityEngine;
using System.Collections.Generic;

public class ShopReceptacleDisplay : MonoBehaviour {

	public List<GameObject> receptacleList;
	private int nbHeart;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		nbHeart = PlayerPrefs.GetInt ("coeurs");
		// Assumes receptacleList holds at least five entries; fewer throws an index error.
		for (int i = 0; i < 5; i++) {
			if (i < nbHeart) {
				// Activates only when inactive, so already shown receptacles are left untouched.
				if(receptacleList[i].activeInHierarchy == false) {
					receptacleList[i].SetActive(true);
				}
			} else {
				receptacleList[i].SetActive(false);
			}
		}
	}
}
