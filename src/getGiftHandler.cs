using UnityEngine;

public class getGiftHandler : MonoBehaviour {

	public GetGiftScreenBehaviour toActivate;
	public PanelHandling panel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Toggles the panel's children before opening the gift screen.
	/// </summary>
	public void getOpenedGift () {
		panel.switchChildActive ();
		toActivate.OpenScreen ();
	}
}
