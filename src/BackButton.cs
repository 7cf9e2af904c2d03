/*
 * Deactivates the panel that holds this button and calls Unhide on the assigned Rocket_Buttons;
 * the click handler is attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour {
	
	private Button myButton;
	private PanelHandling root;
	private Transform t;
	public Rocket_Buttons Rocket;

	// Use this for initialization
	void Start () {
		myButton = this.GetComponent<Button>();
		t = this.GetComponent<Transform>();

		myButton.onClick.AddListener(()=>
		                             {
			Call();
		});
	}

	private void Call()
	{
		Rocket.Unhide();
		// Turns off the parent object, so the whole containing panel closes along with the button.
		this.t.parent.gameObject.SetActive(false);
		Debug.Log("BackButton pressed");

	}
}
