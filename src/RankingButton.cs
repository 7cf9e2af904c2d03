using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;


public class RankingButton : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Call()
	{
		// Opens the Google Play Games leaderboard with this id string.
		PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
	}
}
