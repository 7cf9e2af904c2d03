/*
 * On click, hides FBButton and toggles the PanelHandling on the object assigned to other, which
 * must carry that component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsButton : MonoBehaviour {
	public GameObject other;
	public GameObject FBButton;
	private Button myButton;
	private GameObject test;

	private void Start()
	{
		myButton = GetComponent<Button>();
		myButton.onClick.AddListener(() => {Call();});
	}
	
		void Call()
		{
		FBButton.SetActive (false);
		other.GetComponent<PanelHandling>().switchChildActive();
		}
}
