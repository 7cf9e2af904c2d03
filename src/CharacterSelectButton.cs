/*
 * Opens or closes the panel tagged "charaselect" each time the attached Button is clicked, by
 * toggling its PanelHandling.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectButton : MonoBehaviour {
	private GameObject charaSelect;
	private Button myButton;
	public void Start()
	{
		// The tag is looked up once, so the panel must exist when Start runs.
		charaSelect = GameObject.FindGameObjectWithTag ("charaselect");
		myButton = GetComponent<Button>();
		myButton.onClick.AddListener(() => {Call();});
	}

	void Call()
	{
		charaSelect.GetComponent<PanelHandling>().switchChildActive();
	}
}
