/*
 * Each frame writes the hero's flask, star and magnet stock counts into three labels. The hero is
 * the HeroBehaviour on the object tagged Player, found once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockInformation : MonoBehaviour {

	public Text flaskText;
	public Text starText;
	public Text magnetText;

	HeroBehaviour hero;

	// Use this for initialization
	void Start () {
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
		// Counts below 10 get a leading zero, so 7 shows as 07 and 12 shows as 12.
		flaskText.text = "" + (hero.getFlaskConsumableAmount() >= 10? "" + hero.getFlaskConsumableAmount() : "0" + hero.getFlaskConsumableAmount());
		starText.text = "" + (hero.getStarConsumableAmount() >= 10? "" + hero.getStarConsumableAmount() : "0" + hero.getStarConsumableAmount());
		magnetText.text = "" + (hero.getMagnetConsumableAmount() >= 10? "" + hero.getMagnetConsumableAmount() : "0" + hero.getMagnetConsumableAmount());
	}
}
