/*
 * Runs a two-step star purchase. Call opens a confirmation notification stating quantity and
 * price, and confirming it runs OnConfirm. OnConfirm either spends coins and grants stars or
 * reports a shortfall. Both steps build their lines from the TextElem prefab as NotificationElem
 * entries and pass them to the hero's notification center. The hero is found by the Player tag in
 * Start, so Call relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NotificationElem = NotificationHandling.NotificationElem;


/*
 * Fonction :
 * Gère la demande d'achat des étoiles pour la roue de la chance
 */

public class BuyStar : MonoBehaviour {
	/// <summary>
	/// Stars granted per purchase, shown in the prompt and the success message.
	/// </summary>
	public int quantity;
	/// <summary>
	/// Cost in coins, compared against the hero's balance in OnConfirm.
	/// </summary>
	public int price;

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
		List<NotificationElem> lst = new List<NotificationElem> ();
		GameObject txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
		txt = Instantiate (txt);
		txt.GetComponent<Text> ().text = "Do you want to buy";
		txt.GetComponent<Text> ().fontSize = 64;
		// Every two-line message here uses the same layout, with lines at 37.5 and -12.5, so they
		// sit 50 units apart.
		txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 37.5f, 0f);
		lst.Add (new NotificationElem (0, txt));
		txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
		txt = Instantiate (txt);
		txt.GetComponent<Text> ().text = quantity+" stars for "+price+" coins?";
		txt.GetComponent<Text> ().fontSize = 64;
		txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, -12.5f, 0f);
		lst.Add (new NotificationElem (0, txt));
		// Passes OnConfirm as the callback. The result notification in OnConfirm passes 0 and no
		// callback instead.
		hero.gameData.notifCenter.NotificationCall (lst, 700, 350, 1, delegate{OnConfirm();});
	}

	private void OnConfirm()
	{
		List<NotificationElem> lst = new List<NotificationElem> ();
		// A balance equal to the price is enough: with 50 coins and a price of 50, the purchase
		// goes through and leaves 0.
		if (hero.Heros_Coins >= price) {
			hero.Heros_Coins -= price;
			// Records the reduced balance under nb_coins right after the deduction, before the
			// stars are granted.
			PlayerPrefs.SetInt ("nb_coins", hero.Heros_Coins);
			hero.BuyStar (quantity);

			GameObject txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "Purchase completed!";
			txt.GetComponent<Text> ().fontSize = 64;
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 37.5f, 0f);
			lst.Add (new NotificationElem (0, txt));

			txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "You got " + quantity + " stars!";
			txt.GetComponent<Text> ().fontSize = 64;
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, -12.5f, 0f);
			lst.Add (new NotificationElem (0, txt));
		} 
		else {
			GameObject txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "Not enough coins...";
			txt.GetComponent<Text> ().fontSize = 64;
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 37.5f, 0f);
			lst.Add (new NotificationElem (0, txt));

			txt = (GameObject)Resources.Load ("Prefabs/GUI/TextElem");
			txt = Instantiate (txt);
			txt.GetComponent<Text> ().text = "You can buy more in the shop!";
			txt.GetComponent<Text> ().fontSize = 64;
			txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, -12.5f, 0f);
			lst.Add (new NotificationElem (0, txt));
		}
		hero.gameData.notifCenter.NotificationCall(lst, 700, 350, 0, null);
	}
}
