using UnityEngine;
using UnityEngine.UI;

public class FlaskBoard : MonoBehaviour {
	HeroBehaviour hero;

	public Text text;

	// Use this for initialization
	void Start () {
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The count is refreshed every frame so it follows any change.
		this.text.text = string.Empty + hero.getFlaskConsumableAmount ();
	}
}
