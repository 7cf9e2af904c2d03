/*
 * On click, plays PackDemarrageOut on the nearest Animator found on this object or its parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPackButtonOut : MonoBehaviour {
	private Button myButton;
	
	// Use this for initialization
	void Start () {
		myButton = this.GetComponent<Button>();
		
		myButton.onClick.AddListener(()=>
		                             {
			Call();
		});
	}
	
	public void Call()
	{
		Debug.Log ("tset");
		this.gameObject.GetComponentInParent<Animator>().Play ("PackDemarrageOut");
	}
}
