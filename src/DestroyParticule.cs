using UnityEngine;

/*
 * Destroy après 1.5 secondes tout système de particules
 * à mettre en enfant des objets de production de particules
 */

public class DestroyParticule : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// The delay is counted from Start, so any effect meant to show must fit within 1.5 s.
		Destroy (gameObject, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
