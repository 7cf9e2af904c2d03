using UnityEngine;

/// <summary>
/// Follows the hero upward only. While dead it holds still, and after GetToPlayer it glides back
/// down onto the hero.
/// </summary>
public class CameraBehaviour : MonoBehaviour {
	private GameObject character;
	private float PlayerSetY;
	private bool goRetry;
	private Transform t;
	private void Start () {
		character = null;
		goRetry = false;
		t = this.transform;
	}
	
	private void Update () {
	}

	/// <summary>
	/// The three branches run in order: first the retry glide, then finding a hero if there is
	/// none, then following a living hero.
	/// </summary>
	private void FixedUpdate(){
		if (goRetry && character != null) {
			t.position = Vector3.Lerp(t.position, new Vector3 (0, character.transform.position.y + 1, -10), 0.25f);
			// The glide ends once the camera is at or below the hero plus one unit, or as near as
			// the lerp gets to it. PlayerSetY is then reset so normal follow starts from the hero's
			// new height.
			if (t.position.y <= character.transform.position.y + 1 || Mathf.Approximately (t.position.y, character.transform.position.y + 1))
			{
				goRetry = false;
				PlayerSetY = character.transform.position.y;
			}
		} else if (character == null) {
			ResetPlayerToFollow();
			// If no object is tagged "Player", character stays null and this line throws.
			PlayerSetY = character.transform.position.y;
		} else if (!character.GetComponent<HeroBehaviour>().isDead) {
			if (character.transform.position.y + 1 > PlayerSetY) {
				PlayerSetY = this.transform.position.y;
				// The camera eases about 2.5 x deltaTime of the remaining gap per step. At a 0.02
				// s step that is 5% of the gap.
				t.position = new Vector3 (0, Mathf.Lerp(PlayerSetY, character.transform.position.y + 1, Time.deltaTime * 2.5f), -10);
			}
		}
	}

	public void GetToPlayer()
	{
		goRetry = true;
	}

	/// <summary>
	/// Anything tagged Player touching the camera's trigger dies, unless a retry glide is in
	/// progress.
	/// </summary>
	void OnTriggerEnter2D(Collider2D obj)
	{
		if (goRetry == false && obj.gameObject.tag == "Player")
		{
			HeroBehaviour tmpScript = obj.gameObject.GetComponent<HeroBehaviour>();
			tmpScript.isStar = false;
			tmpScript.setDead (1);
		}
	}

	public void ResetPlayerToFollow()
	{
		character = GameObject.FindGameObjectWithTag ("Player");
	}
}
