/*
 * Switches its own object off once notifFilter is inactive in the hierarchy.
 */
using UnityEngine;

public class Rocket_Filter : MonoBehaviour {

    public GameObject       notifFilter;

	void Update () {
        if (!this.notifFilter.activeInHierarchy)
            this.gameObject.SetActive(false);
	}
}
