/*
 * Call tries to use a flask. If the hero's useFlask succeeds, the heart display is refilled.
 * Otherwise a three-line notification suggests the shop, and confirming it calls switchChildActive
 * on shopPanel. The hero is looked up by the Player tag in Start, which must run before Call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NotificationElem = NotificationHandling.NotificationElem;

/*
 * Controlleur du bouton flacon
 */

public class FlaskButton : MonoBehaviour {
	public HeartGUIHandling heartSystem;
	public PanelHandling shopPanel;

	HeroBehaviour hero;

	// Use this for initialization
	void Start () {
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
	}

	// Update is called once per frame
	void Update () {
	}

	public void Call()
	{
		// useFlask's result decides the branch: false leaves the hearts untouched and shows the
		// shop prompt instead.
		if (hero.useFlask ()) {
			heartSystem.refillHeart ();
		} 
		else {
			List<NotificationElem> lst = new List<NotificationElem> ();
			GameObject txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "No more flask available.";
			txt.GetComponent<Text> ().fontSize = 64;
			// The three lines sit at 62.5, 12.5 and -37.5, each 50 units below the last.
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 62.5f, 0f);
			lst.Add (new NotificationElem (0, txt));
			txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "Do you want to buy some";
			txt.GetComponent<Text> ().fontSize = 64;
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 12.5f , 0f);
			lst.Add (new NotificationElem (0, txt));
			txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "more in the shop?";
			txt.GetComponent<Text> ().fontSize = 64;
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, -37.5f, 0f);
			lst.Add (new NotificationElem (0, txt));
			// The confirm callback acts on shopPanel; the flask count is not changed here.
			hero.gameData.notifCenter.NotificationCall (lst, 700, 350, 1, delegate {this.shopPanel.switchChildActive ();});
		}
	}
}
