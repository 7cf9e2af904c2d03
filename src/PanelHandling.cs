/*
 * Shows or hides this object's first child. isActive sets the child's starting visibility in
 * Start, and each toggle flips both. When get_rocket is set, Rocket.Desactivate runs each time the
 * panel opens.
 */
using UnityEngine;

public class PanelHandling : MonoBehaviour {

	private GameObject child;
	public bool isActive;
	public Other_Rocket_Buttons Rocket;
	public bool get_rocket;

	public void Start()
	{
		child = transform.GetChild (0).gameObject;
		child.SetActive (isActive);
	}


	public void switchChildActive()
	{
		if (get_rocket && !isActive)
		{
			Rocket.Desactivate ();
		}
		isActive = !isActive;
		// Flips the child's own state rather than applying isActive; getPanelDisplayState reports
		// the child, not isActive.
		child.SetActive (!child.activeSelf);
	}

	public bool getPanelDisplayState()
	{
		return child.activeSelf;
	}
}
