/*
 * Shows a rewarded video on Call when one is ready. Only a finished ad enables filterOff and
 * revives the hero through Retry_heart; a skipped or failed ad just logs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameOverAdsRetry : MonoBehaviour {

	private HeroBehaviour hero;
	public GameObject filterOff;

	void Start ()
	{
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
	}
	
	void Update ()
	{
	
	}

	public void Call()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			// If no ad is ready, it only logs, with no feedback on screen.
			Debug.Log("not ready");
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log ("The ad was successfully shown.");
				filterOff.SetActive(true);
				hero.Retry_heart();
				break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
