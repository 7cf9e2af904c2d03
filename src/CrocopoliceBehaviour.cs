using UnityEngine;

/// <summary>
/// The police croc sent at an idle hero: it runs at the hero from its side, kills it on contact
/// and removes itself once it has passed.
/// </summary>
public class CrocopoliceBehaviour : MonoBehaviour {

	public float speed;
	public float distance;
	int direction;
	Vector3 start;

	public void Initialize(Vector3 heroPosition, int direction)
	{
		// It comes from the side the hero is heading to.
		this.direction = -direction;
		transform.position = new Vector3 (heroPosition.x + direction * distance, heroPosition.y, heroPosition.z);
		start = transform.position;
	}

	void Update ()
	{
		transform.Translate (new Vector3 (speed * direction * Time.deltaTime, 0, 0));
		if (Mathf.Abs (transform.position.x - start.x) > 2 * distance) {
			Destroy (transform.root.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D obj)
	{
		if (obj.gameObject.tag == "Player") {
			obj.gameObject.GetComponent<HeroBehaviour> ().setDead (0);
		}
	}
}
