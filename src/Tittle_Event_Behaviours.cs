/*
 * Sets up a Halloween title event. Start hides the Player's hero body and both wheels, swaps the
 * title and filter images for the Halloween sprites, and plays Halloween_Title. Activation then
 * stores 1 under Lst_Slct_Chara and gives the hero the hero99 sprite. It moves the hero to x =
 * -0.085, keeping y and z, shows the body and wheels again, and sets direction to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tittle_Event_Behaviours : MonoBehaviour {

	private GameObject Title;
	private GameObject Hero;
	private Sprite hero99;
	public Sprite halloween_title;
	public Sprite halloween_filter;

	void Start () {
		hero99 = Resources.Load<Sprite>("GFX/Personnages/hero99");
		Hero = GameObject.FindWithTag("Player");
		Hero.transform.FindChild("hero1").GetComponent<SpriteRenderer>().enabled = false;
		Hero.transform.FindChild("Wheel").transform.FindChild("wheel R").GetComponent<SpriteRenderer>().enabled = false;
		Hero.transform.FindChild("Wheel").transform.FindChild("wheel L").GetComponent<SpriteRenderer>().enabled = false;

		Title = GameObject.Find("IGLayoutCanvas").transform.FindChild("TitlePanel").FindChild ("TitleBlock").gameObject;
		Title.transform.FindChild ("Title").GetComponent<Image>().sprite = halloween_title;
		Title.transform.FindChild ("TitleFilter").GetComponent<Image>().sprite = halloween_filter;
		Title.GetComponent<Animator> ().Play ("Halloween_Title");
	}

	public void Activation () {
		// Save is called right away, so the stored choice persists even if no later save happens.
		PlayerPrefs.SetInt ("Lst_Slct_Chara", 1);
		PlayerPrefs.Save ();
		Hero.transform.FindChild("hero1").GetComponent<SpriteRenderer>().sprite = hero99;
		Hero.transform.position = new Vector3 (-0.085f, Hero.transform.position.y, Hero.transform.position.z);
		Hero.transform.FindChild("hero1").GetComponent<SpriteRenderer>().enabled = true;
		Hero.transform.FindChild("Wheel").transform.FindChild("wheel R").GetComponent<SpriteRenderer>().enabled = true;
		Hero.transform.FindChild("Wheel").transform.FindChild("wheel L").GetComponent<SpriteRenderer>().enabled = true;
		Hero.GetComponent<HeroBehaviour>().direction = 1;
	}
}
