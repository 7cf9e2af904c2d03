using UnityEngine;

/// <summary>
/// A conveyor belt: the hero on it runs at 1.8 times its speed heading the belt's way (its scale's
/// sign), at 0.5 against it, until it leaves.
/// </summary>
public class ConveyorBeltBehaviour : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D obj)
	{
		if (obj.gameObject.tag == "Player")
		{
			HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();
			hero.ChangeSpeed((hero.direction > 0) == (transform.lossyScale.x > 0) ? 1.8f : 0.5f);
		}
	}

	void OnCollisionExit2D(Collision2D obj)
	{
		if (obj.gameObject.tag == "Player")
		{
			obj.gameObject.GetComponent<HeroBehaviour>().QuitSpeedChange();
		}
	}
}
