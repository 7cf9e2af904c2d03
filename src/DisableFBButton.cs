using UnityEngine;

public class DisableFBButton : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		System.DateTime time;
		// If parsing fails, time keeps its default value, which is earlier than now, so the button
		// stays visible.
		System.DateTime.TryParse(PlayerPrefs.GetString("last_fb_share"), out time);

		// The saved time is when sharing is allowed again; until then the button hides itself.
		if(System.DateTime.Now.CompareTo(time)<0)
		{
			gameObject.SetActive(false);
		}
	}
}
