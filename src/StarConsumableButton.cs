using UnityEngine;
using UnityEngine.UI;

public class StarConsumableButton : MonoBehaviour {

	HeroBehaviour hero;
	int amount;
	public Text nbStar;

	// Use this for initialization
	void Start () {
		// Needs an object tagged "Player" with HeroBehaviour before the first Update.
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
	}
	
	// Update is called once per frame
	void Update () {
		amount = hero.getStarConsumableAmount ();
		// Pads to two digits: 7 shows "07", 12 stays "12".
		nbStar.text = "" + (amount<10? "0":"") + amount;
	}

	public void Call () {
		hero.useStar ();
		amount = hero.getStarConsumableAmount ();
	}
}
