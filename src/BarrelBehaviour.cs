using UnityEngine;

/// <summary>
/// A barrel rolls along its floor, goes down the ladders it meets, turns at bumpers, warps, and
/// kills the hero it touches.
/// </summary>
public class BarrelBehaviour : MonoBehaviour {

	public float speed;
	public bool tombe;
	int direction = 1;
	int ladderCount;

	void Update ()
	{
		if (tombe) {
			transform.Translate (new Vector3 (0, -speed * Time.deltaTime, 0));
		} else {
			transform.Translate (new Vector3 (speed * direction * Time.deltaTime, 0, 0));
		}
		// Past the tower's side, as for the star.
		if ((transform.position.x > 2.9f && direction == 1) || (transform.position.x < -2.9f && direction == -1)) {
			Destroy (gameObject);
		}
	}

	public void Roule()
	{
		tombe = false;
	}

	public void LadderTriggerCounting()
	{
		// The ladder is taken once per entry into its zone.
		ladderCount++;
		if (ladderCount == 1) {
			tombe = true;
		}
	}

	public void LadderTriggerReset()
	{
		ladderCount = 0;
	}

	public void ChangeDirection()
	{
		direction = -direction;
	}

	public void Warp(GameObject warpPoint)
	{
		Vector3 destpoint = warpPoint.transform.parent.parent.GetComponentInChildren<TeleportHandler> ().RequestTP (warpPoint.GetComponent<WarpZoneBehaviour> ().DestTag);
		if (destpoint.y >= 0) {
			transform.position = destpoint;
		}
	}

	void OnCollisionEnter2D(Collision2D obj)
	{
		if (obj.gameObject.tag == "Player") {
			obj.gameObject.GetComponent<HeroBehaviour> ().setDead (0);
		}
	}
}
