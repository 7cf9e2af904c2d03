/*
 * Deactivates the assigned obj when Desactivate is called.
 */
using UnityEngine;

public class Desactivation : MonoBehaviour {
	public GameObject obj;
	
	public void Desactivate()
	{
		obj.SetActive(false);
	}
}
