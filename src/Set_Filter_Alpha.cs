/*
 * Each frame copies the full colour, alpha included, of the sibling TitleFilter image onto this
 * object's image, so the two fade together.
 */
using UnityEngine;

public class Set_Filter_Alpha : MonoBehaviour {

	private UnityEngine.UI.Image title;
	private UnityEngine.UI.Image my_sprite;

	void Start () {
		my_sprite = GetComponent<UnityEngine.UI.Image> ();
		title = transform.parent.FindChild ("TitleFilter").GetComponent<UnityEngine.UI.Image> ();
	}
	
	void Update () {
		my_sprite.color = title.color;
	}
}
