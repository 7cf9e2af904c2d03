using UnityEngine;

/// <summary>
/// A coin in a level: the hero touching it gets its coins, written as "+value" where it was. While
/// the magnet is on, a coin within magnetRange of the hero flies to it.
/// </summary>
public class CoinBehaviour : MonoBehaviour {

	public int value;
	public float magnetRange;
	HeroBehaviour hero;

	void Start () {
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
	}

	void Update () {
		if (hero.gameData.isMagnetActive () && Vector3.Distance (transform.position, hero.transform.position) < magnetRange) {
			transform.position = Vector3.MoveTowards (transform.position, hero.transform.position, 10 * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D(Collider2D obj)
	{
		if (obj.gameObject.tag == "Player") {
			hero.AddCoins (value);
			GameObject.FindGameObjectWithTag ("GUI").GetComponent<GUIInfoDisplayer> ().writeCoinGetScore (Color.yellow, "+" + value, Camera.main.WorldToViewportPoint (transform.position));
			Destroy (gameObject);
		}
	}
}
