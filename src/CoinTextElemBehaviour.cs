using UnityEngine;

/*
 * Cette classe joue l'effet du texte de monnaie qui apparait, puis détruit
 * l'objet parent après une demi-seconde.
 */

public class CoinTextElemBehaviour : MonoBehaviour {

	private float timeStack;

	// Use this for initialization
	void Start () {
		// The parent object is removed 0.5 s after the text animation starts.
		this.timeStack = 0.5f;
		GetComponent<Animator> ().Play ("CoinTextAnim");
	}
	
	// Update is called once per frame
	void Update () {
		if (this.timeStack > 0) {
			this.timeStack -= Time.deltaTime;
		} 
		else {
			Destroy(this.transform.parent.gameObject);
		}
	}
}
