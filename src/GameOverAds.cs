/*
 * Offers a rewarded video ad on the game-over screen at most once a minute. The next allowed time
 * is saved as a string under "timepubgoal", and resetDisplay compares it with now on Awake and on
 * each enable to show or hide toSwitch. A finished ad grants 40 coins, spawns 30 coin animations
 * under toAttachTo, tells the parent's GameOverAdsEarned to start its delayed sound, saves now
 * plus one minute and hides toSwitch. If no ad is ready, toDisplayIfWrong shows until the hero is
 * alive again.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameOverAds : MonoBehaviour
{
	private HeroBehaviour hero;
	private GameObject coin;
	public GameObject toSwitch;
	public GameObject toAttachTo;
	public GameObject toDisplayIfWrong;
	private System.DateTime timeToCheck;

	public void Awake()
	{
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
		coin = Resources.Load("Prefabs/GUI/CoinAnim") as GameObject;
		System.DateTime.TryParse (PlayerPrefs.GetString ("timepubgoal"), out timeToCheck);
		resetDisplay ();
	}

	void Update()
	{
		// Clears the "not ready" message as soon as the hero is no longer dead.
		if (!hero.isDead && toDisplayIfWrong.activeInHierarchy)
			toDisplayIfWrong.SetActive (false);
	}

	/*Partie Unity*/
	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			toDisplayIfWrong.SetActive (true);
			Debug.Log("not ready");
		}
	}

		void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			hero.AddCoins (40);
			for (var i = 0; i < 30; i++)
			{
				GameObject tmpObj = Instantiate(coin);
				tmpObj.GetComponent<RectTransform>().SetParent(toAttachTo.transform);
				tmpObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				// Integer division groups the coins by five: coins 0–4 pass 0, coins 5–9 pass 1,
				// and so on up to 5 for coins 25–29.
				tmpObj.GetComponent<CoinAnimate>().Initialize(i / 5);

			}
			// The parent of toAttachTo must carry GameOverAdsEarned, or this throws before the
			// cooldown is saved.
			toAttachTo.transform.parent.GetComponent<GameOverAdsEarned>().RewardStarted ();
			System.DateTime nextTimeAccessible = System.DateTime.Now.AddMinutes (1);
			// Stored in the default DateTime string form, which resetDisplay reads back with
			// TryParse.
			PlayerPrefs.SetString ("timepubgoal", nextTimeAccessible.ToString());
			PlayerPrefs.Save ();
			toSwitch.SetActive (false);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
	/*Fin partie UNity*/

	public void resetDisplay()
	{
		// A missing or unreadable value gives DateTime.MinValue, which is before now, so the offer
		// shows; a saved time equal to now also counts as available.
		System.DateTime.TryParse (PlayerPrefs.GetString ("timepubgoal"), out timeToCheck);
		if (timeToCheck.CompareTo(System.DateTime.Now) <= 0)
		{
			toSwitch.SetActive(true);
		}
		else
		{
			toSwitch.SetActive(false);
		}
	}

	void OnEnable()
	{
		resetDisplay ();
	}
}
