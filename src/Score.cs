/*
 * Shows the score of the Player-tagged hero in the attached Text, rewriting it every frame from
 * the reference cached at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	
	private HeroBehaviour player;
	private Text scoreboard;
	
	void Start () {
		scoreboard = GetComponent<Text> ();
		ResetPlayer ();
	}
	
	void Update () {
		scoreboard.text = string.Empty + this.player.Heros_Score;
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
