/*
 * Checks the main-menu gift box and the tutorial gift: the countdown versus the shown box, the
 * open sequence and its reward, the wait that grows with each gift, and the tutorial box that
 * gives the first heart. Flags such as animationEnded, closeWindow, closeAll, activate and
 * animFinished are raised by hand for a frame, as the clips' events would raise them, and are
 * usually lowered again afterwards. Waits are checked by parsing timegoal back with the same fixed
 * pattern that Goal writes.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The gift box on the main menu, its reward, and the tutorial gift. The tests play the animation
// events and animated fields as the clips would.
[Collection("engine")]
public class GiftTests
{
	/// <summary>
	/// Uses the invariant culture and a fixed MM/dd/yyyy pattern, so the stored goal parses the
	/// same way whatever the machine's locale.
	/// </summary>
	static string Goal(DateTime t) { return t.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture); }

	[Fact]
	public void TheBoxWaitsWithItsCountdownThenShowsItself()
	{
		// A goal 90 minutes and 5 seconds away shows a countdown starting 01:30:0; the extra 5
		// seconds keep the display from dropping to 01:29 before the check.
		StartTests.GameSceneWith(() => PlayerPrefs.SetString("timegoal", Goal(DateTime.Now.AddMinutes(90).AddSeconds(5))));
		Assert.Null(GameObject.Find("GiftBoxShownContent"));
		Assert.Equal("01:30:0", GameObject.Find("Countdown").GetComponent<Text>().text.Substring(0, 7));
		// With the goal one second past, the box shows in BoxAwaitingAnim and there is no
		// countdown.
		StartTests.GameSceneWith(() => PlayerPrefs.SetString("timegoal", Goal(DateTime.Now.AddSeconds(-1))));
		Assert.NotNull(GameObject.Find("GiftBoxShownContent"));
		Assert.Null(GameObject.Find("Countdown"));
		Assert.True(GameObject.Find("GiftBoxShownContent").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BoxAwaitingAnim"));
	}

	[Fact]
	public void OpeningTheBoxDrawsARewardGrantsItAndSetsTheNextGift()
	{
		// An empty change still adds the first-launch frame, after which the box is shown.
		HeroBehaviour hero = StartTests.GameSceneWith(() => { });
		GameObject.Find("GiftBoxShownContent").GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		GameObject box = GameObject.Find("Box");
		box.GetComponent<Button>().onClick.Invoke();
		// Two presses give one sound: nothing has played at 0.25 s, and exactly one sound has
		// played by 0.35 s.
		box.GetComponent<Button>().onClick.Invoke();
		AudioSource boxSound = box.GetComponent<AudioSource>();
		Engine.Seconds(0.25f);
		Assert.Empty(boxSound.played);
		Engine.Seconds(0.1f);
		Assert.Single(boxSound.played);
		// Raising animationEnded for three frames closes the box screen and shows the reward.
		box.GetComponent<GiftOpenBehaviour>().animationEnded = true;
		Host.Frames(3);
		box.GetComponent<GiftOpenBehaviour>().animationEnded = false;
		Assert.Null(GameObject.Find("BoxScreenContent"));
		string amount = GameObject.Find("RewardScreen/Amount").GetComponent<Text>().text;
		int coins = PlayerPrefs.GetInt("nb_coins"), stock = hero.getFlaskConsumableAmount() + hero.getStarConsumableAmount() + hero.getMagnetConsumableAmount();
		// The reward is either coins, with the amount matching nb_coins and 20 CoinAnimate objects
		// spawned, or a single consumable with no coins.
		Assert.True(coins == int.Parse(amount) && Object.FindObjectsOfType<CoinAnimate>().Length == 20 || coins == 0 && stock == 1);
		// The first gift moves the cursor to 1 and sets the next wait to about three minutes.
		Assert.Equal(1, PlayerPrefs.GetInt("gifttimecursor"));
		TimeSpan wait = DateTime.ParseExact(PlayerPrefs.GetString("timegoal"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) - DateTime.Now;
		Assert.InRange(wait.TotalMinutes, 2.9, 3.01);

		GetGiftAnimation burst = Object.FindObjectOfType<GetGiftAnimation>();
		// One frame of activate spawns 20 children.
		burst.activate = true;
		Host.Frame();
		burst.activate = false;
		Assert.Equal(20, burst.transform.childCount);

		// The reward's clip closes the windows; the box screen is ready for the next gift.
		GameObject.Find("RewardScreen").GetComponent<GetGiftScreenBehaviour>().closeWindow = true;
		Host.Frame();
		GiftPanelBehaviour panel = Object.FindObjectOfType<GiftPanelBehaviour>();
		Assert.True(panel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GiftPanelClosing"));
		panel.closeAll = true;
		Host.Frame();
		Assert.Null(GameObject.Find("GiftPanelContent"));
		Assert.NotNull(GameObject.Find("GiftBoxShown"));
		Host.Frame();
		Assert.NotNull(GameObject.Find("GiftTimeContent"));

		// A second gift in the same session opens and pays. The wait is over: the box keeps the goal it read, so the clock is moved past it.
		panel.closeAll = false;
		// nextGift is private, so it is set by reflection to one second ago.
		typeof(GiftBoxBehaviour).GetField("nextGift", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Object.FindObjectOfType<GiftBoxBehaviour>(), DateTime.Now.AddSeconds(-1));
		Host.Frame();
		Ui.Press("GiftBoxShownContent");
		Host.Frame();
		Ui.Press("Box");
		Assert.True(box.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BoxOpen"));
		box.GetComponent<GiftOpenBehaviour>().animationEnded = true;
		Host.Frames(3);
		// The second gift moves the cursor to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("gifttimecursor"));
	}

	[Fact]
	public void TheRewardsFollowTheirLuckAndTheWaitGrowsToSixHours()
	{
		// A cursor of 6 makes the next wait six hours: afterwards the cursor is 7 and timegoal is
		// 360 minutes ahead.
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("gifttimecursor", 6));
		GameObject.Find("GiftBoxShownContent").GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		// switchChildActive on both panels skips straight from the box to the reward screen.
		GameObject.Find("BoxScreen").GetComponent<PanelHandling>().switchChildActive();
		GameObject.Find("RewardPanel").GetComponent<PanelHandling>().switchChildActive();
		Host.Frame();
		GetGiftScreenBehaviour reward = Object.FindObjectOfType<GetGiftScreenBehaviour>();
		var drawn = new System.Collections.Generic.Dictionary<string, int>();
		// 400 draws, keyed by sprite name plus amount text, give six distinct rewards; the ranges
		// loosely bound the counts of three of them.
		for (int i = 0; i < 400; i++)
		{
			reward.OpenScreen();
			Host.Frame();
			string key = reward.gift.sprite.name + reward.amount.text;
			drawn[key] = drawn.TryGetValue(key, out int n) ? n + 1 : 1;
		}
		Assert.Equal(6, drawn.Count);
		Assert.InRange(drawn["anim_piece_new_jaune_basique60"], 60, 120);
		Assert.InRange(drawn["fiole1"], 3, 25);
		Assert.InRange(drawn["magnet1"], 10, 45);
		Assert.Equal(7, PlayerPrefs.GetInt("gifttimecursor"));
		TimeSpan wait = DateTime.ParseExact(PlayerPrefs.GetString("timegoal"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) - DateTime.Now;
		Assert.InRange(wait.TotalMinutes, 359.9, 360.01);
	}

	[Fact]
	public void TheTutorialGiftPlaysOnceAndTheReceptacleGivesTheFirstHeart()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// setTutorial queues five notifications, with the gift box at the head.
		hero.setTutorial();
		Host.Frames(2);
		TutoGiftBehaviour gift = Host.Notifications.notifQueue.Peek().GetComponentInChildren<TutoGiftBehaviour>();
		gift.GetComponent<Button>().onClick.Invoke();
		// A second press neither replays the sound nor leaves the explode state.
		gift.GetComponent<Button>().onClick.Invoke();
		Assert.True(gift.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TutoBoxExplode"));
		Assert.Single(gift.GetComponent<AudioSource>().played);
		Assert.Equal(5, Host.Notifications.notifQueue.Count);
		// animFinished removes the gift from the queue, leaving four with the receptacle at the
		// head.
		gift.animFinished = true;
		Host.Frames(2);
		Assert.Equal(4, Host.Notifications.notifQueue.Count);
		TutoReceptacle receptacle = Host.Notifications.notifQueue.Peek().GetComponentInChildren<TutoReceptacle>();
		Assert.Equal(0, PlayerPrefs.GetInt("coeurs"));
		// receptaclePlaced writes the first heart to coeurs; animFinished then removes the
		// receptacle, leaving three.
		receptacle.receptaclePlaced = true;
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("coeurs"));
		receptacle.animFinished = true;
		Host.Frames(2);
		Assert.Equal(3, Host.Notifications.notifQueue.Count);
	}
}
