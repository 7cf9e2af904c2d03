/*
 * Attaches the Button's click to its private Call method during Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaSelectConfirmButton : MonoBehaviour {
	private Button myButton;
	
	// Use this for initialization
	void Start () {
		myButton = this.GetComponent<Button>();
		
		myButton.onClick.AddListener(()=>
		                             {
			Call();
		});
	}

	private void Call()
	{
	}
}
