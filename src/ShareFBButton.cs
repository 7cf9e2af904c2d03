/*
 * Sends a Facebook app invite when the button is clicked and closes the notification panel. On a
 * successful invite, it gives the hero 3 flasks, saves a time seven days ahead under
 * last_fb_share, and shows a notification made of a text element and a flask image.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine.UI;


public class ShareFBButton : MonoBehaviour {

	private NotificationHandling notifHandler;
	private HeroBehaviour hero;

	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener(() => {Call();});
		notifHandler = GameObject.FindGameObjectWithTag("NotifPanel").GetComponent<NotificationHandling> ();
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
	}

	void Call() {
		ShareFB ();
	}

	public void ShareFB() {
		
		string link = "http://images.example/pics/share_image.png";
		string appLink = "https://fb.me/YOUR_APP_LINK_ID";
		// The invite is asynchronous, so the panel closes right after the request and the outcome
		// arrives later in InviteCallback.
		Facebook.Unity.FB.Mobile.AppInvite (new System.Uri (appLink), new System.Uri (link), InviteCallback);
		notifHandler.NotifClosed ();
	}

	void InviteCallback(IResult result) {
		// Cancellation and errors are only logged; the reward needs a non-empty raw result.
		if(result.Cancelled) {
			Debug.Log("Invite Cancelled");
		} else if (!string.IsNullOrEmpty(result.Error)) {
			Debug.Log(result.Error);
		} else if(!string.IsNullOrEmpty(result.RawResult)) {
			Debug.Log("Invite Success");
			hero.BuyFlask(3);
			// Saves now plus seven days as a DateTime string in the current culture's format.
			PlayerPrefs.SetString("last_fb_share",System.DateTime.Now.AddDays(7).ToString());
			PlayerPrefs.Save();
			List<NotificationHandling.NotificationElem> l = new List<NotificationHandling.NotificationElem>();

			GameObject texteRecu = Resources.Load ("Prefabs/GUI/TextElem") as GameObject;
			texteRecu = Instantiate (texteRecu);
			texteRecu.GetComponent<Text>().fontSize = 92;
			texteRecu.GetComponent<Text>().text = "You got 3   !";

			texteRecu.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f,12.5f,0f);
			l.Add(new NotificationHandling.NotificationElem(0, texteRecu));

			GameObject fioleRecu = Resources.Load ("Prefabs/GUI/ImageElem") as GameObject;
			fioleRecu = Instantiate (fioleRecu);
			fioleRecu.GetComponent<Image> ().sprite = Resources.Load<Sprite>("GFX/GUI/fiole");
			fioleRecu.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (130f,12.5f,0f);
			fioleRecu.GetComponent<RectTransform> ().sizeDelta = new Vector2(125f, 125f);
			l.Add(new NotificationHandling.NotificationElem(1, fioleRecu));
			hero.gameData.notifCenter.NotificationCall(l, 700, 300, 0, null);
		}
	}
}
