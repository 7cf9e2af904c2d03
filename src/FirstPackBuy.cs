/*
 * On click, logs the stored coeurs value and asks GameData, found by the DATA tag, to buy the
 * Start pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPackBuy : MonoBehaviour {
	HeroBehaviour hero;
	GameData data;
	private Button myButton;

	// Use this for initialization
	void Start () {
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
		data = GameObject.FindGameObjectWithTag ("DATA").GetComponent<GameData> ();
		myButton = this.GetComponent <Button>();
		
		myButton.onClick.AddListener(()=>
		                             {
			Call();
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Call()
	{
		Debug.Log (PlayerPrefs.GetInt("coeurs"));
		// data is assigned in Start, so a click before Start has run would find it unset.
		data.BuyPackManager ("Start");
	}
}
