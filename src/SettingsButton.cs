/*
 * On click, toggles the panel tagged "settings" and shows FBButton only when the current time is
 * at or after the time saved under "last_fb_share".
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsButton : MonoBehaviour {

		private Button myButton;
		private GameObject settings;
		private System.DateTime tmpTime;
		public GameObject FBButton;

		void Start()
		{
				settings = GameObject.FindGameObjectWithTag ("settings");
				myButton = GetComponent<Button>();
				myButton.onClick.AddListener(() => {Call();});
		}

		void Call()
		{
		settings.GetComponent<PanelHandling>().switchChildActive();
		// A missing or unreadable value gives DateTime.MinValue, so FBButton shows; a saved time
		// equal to now also shows it.
		System.DateTime.TryParse(PlayerPrefs.GetString("last_fb_share"), out tmpTime);
		Debug.Log(tmpTime);
		if (System.DateTime.Now.CompareTo(tmpTime) >= 0)
		{
			FBButton.SetActive(true);
		}
		else
		{
			FBButton.SetActive (false);
		}
		Debug.Log ("Settings button was clicked");
		}
}
