/*
 * On click, shows FBButton once the current time is later than the time stored under
 * last_fb_share.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButtonSettings : MonoBehaviour {
	 
	private Button myButton;
	public GameObject FBButton;

	// Use this for initialization
	void Start () {
		myButton = this.GetComponent <Button>();

		myButton.onClick.AddListener(()=>
		                             {
			Call();
		});
	}

	private void Call()
	{
		System.DateTime time;
		// If the stored string is missing or unparsable, TryParse leaves time at
		// DateTime.MinValue, so the comparison passes and the button is shown.
		System.DateTime.TryParse(PlayerPrefs.GetString("last_fb_share"), out time);
		
		if(System.DateTime.Now.CompareTo(time) > 0)
		{
			this.FBButton.SetActive(true);
		}
	}
}
