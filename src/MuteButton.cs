/*
 * Flips the saved "soundState" between 1 and 0, refreshes GameData's cached copy, then hides this
 * button and shows otherButton in its place.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour {
	public GameObject otherButton;
	private GameData data;
	private Button myButton;
	private void Start()
	{
		data = GameObject.FindGameObjectWithTag ("DATA").GetComponent<GameData> ();
		myButton = GetComponent<Button>();
		myButton.onClick.AddListener(() => {Call();});
	}
	
	void Call()
	{
		// The cached state decides the new value: 1 becomes 0, and any other value becomes 1.
		PlayerPrefs.SetInt ("soundState", (data.getSoundState() == 1) ? 0 : 1);
		PlayerPrefs.Save ();
		// GameData only rereads the key here, so without this call it keeps returning the old
		// state.
		data.refreshSoundState ();
		otherButton.SetActive (true);
		gameObject.SetActive (false);
	}
}
