/*
 * When enabled, shows FBpopup only if the current time is later than the time saved under
 * "last_fb_share".
 */
using UnityEngine;

public class FBNotif : MonoBehaviour {

	public GameObject FBpopup;

	void OnEnable()
	{
		System.DateTime tmpTime;
		// A missing or unreadable value leaves tmpTime at DateTime.MinValue, so the popup shows.
		System.DateTime.TryParse(PlayerPrefs.GetString("last_fb_share"), out tmpTime);
		
		if (System.DateTime.Now.CompareTo(tmpTime) > 0)
		{
			FBpopup.SetActive(true);
		}
		else
		{
			FBpopup.SetActive (false);
		}
	}
}
