/*
 * Shows the coin count of the Player-tagged hero in the attached Text, rewriting it every frame
 * from the reference cached at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBoard : MonoBehaviour {
	private HeroBehaviour player;
	private Text coinboard;
	void Start () {
		coinboard = GetComponent<Text> ();
		ResetPlayer ();
	}
	
	void Update () {
		coinboard.text = string.Empty + this.player.Heros_Coins;	
	}

	/// <summary>
	/// Call again whenever the Player-tagged object is replaced, since Update keeps reading the
	/// cached component.
	/// </summary>
	public void ResetPlayer()
	{
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
	}
}
