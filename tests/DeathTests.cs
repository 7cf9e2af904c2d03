/*
 * Drives the hero through death in a booted game scene and checks what follows: the pop and sound
 * of a hit, the saved and reported best score, the gifts and prompts queued in the notification
 * centre, the delayed game-over panel, the heart, coin, ad and full retries, and the hearts row.
 * Each test starts from StartTests.GameScene or GameSceneWith, moves the hero by setting its
 * position and stepping a frame through Climb, then calls setDead(0). Most results only appear
 * after later Host frames or Engine seconds, so the asserts are spaced between those steps.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Death, the prompts after it, the game-over panel, the retries and the hearts row.
[Collection("engine")]
public class DeathTests
{
	/// <summary>
	/// Collects every Text under a pop-up in child order, so one assert can match all of a
	/// notification's lines as an array.
	/// </summary>
	static string[] Texts(GameObject popup) { return popup.GetComponentsInChildren<Text>().Select(t => t.text).ToArray(); }

	static void Climb(HeroBehaviour hero, float y)
	{
		// Sets the hero's height directly and runs one frame so the score can follow; climbing to
		// 30.5 is what later yields a best of 30.
		hero.transform.position = new Vector3(0, y, 0);
		Host.Frame();
	}

	[Fact]
	public void AHitPopsTheHeroUpWithItsSoundAndEndsTheMagnet()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// The magnet is switched on first so the asserts can show that death turns it off.
		hero.gameData.setMagnet(true);
		hero.setDead(0);
		Assert.True(hero.isDead);
		// The death pop is a fixed upward speed of 12, already set when setDead returns.
		Assert.Equal(12f, hero.GetComponent<Rigidbody2D>().velocity.y);
		Assert.Contains(hero.GetComponent<AudioSource>().played, c => c.name == "sons_mort");
		Assert.False(hero.GetComponent<BoxCollider2D>().enabled);
		Assert.False(hero.gameData.isMagnetActive());
		// Two more frames confirm the collider stays off after the update loop has run.
		Host.Frames(2);
		Assert.False(hero.GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void ANewBestIsSavedReportedAndUnlocksTheCharactersItReaches()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Climb(hero, 30.5f);
		hero.setDead(0);
		Assert.Equal(30, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(30, Social.reported.Values.Single());
		// A best of 30 stores 1 under perso2 and 50 under perso3 and raises newcharanotif, which
		// queues the unlock note.
		Assert.Equal((1, 50), (PlayerPrefs.GetInt("perso2"), PlayerPrefs.GetInt("perso3")));
		Assert.Equal(1, PlayerPrefs.GetInt("newcharanotif"));
		// The note is queued only after a frame, with its title and the character's name as its
		// two texts.
		Host.Frames(1);
		Assert.Equal(new[] { "New Character Available", "Nerthal" }, Texts(Host.Notifications.notifQueue.Single()));
		// A lower score keeps the best.
		hero.setAlive();
		// The score is forced to 10 after revival so the second death compares a lower value
		// against the saved 30.
		hero.Heros_Score = 10;
		hero.setDead(0);
		Assert.Equal(30, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void TheFirstDeathWithHeartsGivesTheSecondTutorialGiftOnce()
	{
		// One heart in the save makes this first death eligible for the gift.
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("coeurs", 1));
		hero.setDead(0);
		// The gift writes fixed stock counts: 3 flasks, 2 magnets and 1 star.
		Assert.Equal((3, 2, 1), (PlayerPrefs.GetInt("nb_flask"), PlayerPrefs.GetInt("nb_magnet"), PlayerPrefs.GetInt("nb_star")));
		Host.Frames(1);
		Assert.Contains("here's some little gift for you!", Texts(Host.Notifications.notifQueue.Peek()));
		Host.CloseNotifications();
		// A heart retry and a second death show the gift is not repeated: the flask count stays at
		// 3 and second_tutorial is 2.
		hero.Retry_heart();
		hero.setDead(0);
		Assert.Equal(3, PlayerPrefs.GetInt("nb_flask"));
		Assert.Equal(2, PlayerPrefs.GetInt("second_tutorial"));
	}

	[Fact]
	public void TheReviewPromptWaitsForThePictureAndAYesPaysThreeHundredCoins()
	{
		HeroBehaviour hero = StartTests.GameSceneWith(() =>
		{
			// A first_review one minute in the past, with second_tutorial already at 2, makes the
			// review prompt due on this death instead of the tutorial gift.
			PlayerPrefs.SetString("first_review", DateTime.Now.AddMinutes(-1).ToString());
			PlayerPrefs.SetInt("second_tutorial", 2);
		});
		hero.setDead(0);
		Assert.Equal(1, PlayerPrefs.GetInt("first_rev"));
		// Right after death nothing is queued; the prompt only arrives frames later, once the
		// picture is taken.
		Assert.Empty(Host.Notifications.notifQueue);
		Host.Frames(3);
		GameObject review = Host.Notifications.notifQueue.Peek();
		Assert.Contains("Please rate us!", Texts(review));
		// Pressing yes opens the store page, sets reviewed to 1 and pays 300 into nb_coins.
		review.GetComponent<NotifQuestionBehaviour>().yesButton.onClick.Invoke();
		Assert.Contains(Application.openedURLs, u => u.StartsWith("https://play.google.com/store/apps/details"));
		Assert.Equal(1, PlayerPrefs.GetInt("reviewed"));
		Assert.Equal(300, PlayerPrefs.GetInt("nb_coins"));
		// Within two hours nothing more is asked, and the notification centre is freed after a second.
		Host.CloseNotifications();
		hero.Retry_heart();
		hero.setDead(0);
		Assert.False(Host.Notifications.screen);
		Engine.Seconds(1.1f);
		Assert.True(Host.Notifications.screen);
		Assert.Empty(Host.Notifications.notifQueue);
	}

	[Fact]
	public void TwoHoursLaterTheShareOnFacebookComesInsteadOfAReview()
	{
		HeroBehaviour hero = StartTests.GameSceneWith(() =>
		{
			// first_rev set and a last review three hours old clear the two-hour gap;
			// alternateshare at 1 selects the share prompt, and showing it resets the flag to 0.
			PlayerPrefs.SetInt("first_rev", 1);
			PlayerPrefs.SetInt("alternateshare", 1);
			PlayerPrefs.SetString("last_review_time_flag", DateTime.Now.AddHours(-3).ToString());
		});
		hero.setDead(0);
		Host.Frames(2);
		GameObject share = Host.Notifications.notifQueue.Peek();
		Assert.NotNull(share.GetComponentInChildren<ShareFBButton>());
		// The share prompt holds exactly two buttons, one of them the Facebook share.
		Assert.Equal(2, share.GetComponentsInChildren<Button>().Length);
		Assert.Equal(0, PlayerPrefs.GetInt("alternateshare"));
	}

	[Fact]
	public void TheGameOverPanelOpensHalfASecondAfterDeathAndClosesOnAHeartRetry()
	{
		// Two hearts in the save, so the panel offers the heart retry.
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("coeurs", 2));
		Host.CloseNotifications();
		Climb(hero, 30.5f);
		// The checkpoint is set at 30.5 and the hero dies at 33.5; after the retry the score is 25
		// and the camera settles near 26.5, so the retry point is the checkpoint's floor, not
		// either of those heights.
		hero.setCheckpoint();
		Climb(hero, 33.5f);
		hero.setDead(0);
		// At 30 frames after death the panel is still absent; at 45 frames it is open.
		Host.Frames(10);
		Host.CloseNotifications();
		Host.Frames(20);
		Assert.Null(GameObject.Find("GameOverPanelContent"));
		Host.Frames(15);
		Assert.NotNull(GameObject.Find("GameOverPanelContent"));
		Assert.NotNull(GameObject.Find("HeartRetry"));
		// With hearts left, only HeartRetry shows and OtherRetry is absent.
		Assert.False(GameObject.Find("OtherRetry"));
		Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		// The camera is pushed up to 40 so the following frames can show it moving back down to
		// the retry point.
		cam.position = new Vector3(0, 40, -10);
		GameObject.Find("HeartRetry").GetComponent<Button>().onClick.Invoke();
		// A heart retry spends one of the two hearts, sets the score to 25 and revives at once.
		Assert.Equal((1, 25, false), (hero.Heros_Heart, hero.Heros_Score, hero.isDead));
		Host.Frames(30);
		Assert.InRange(cam.position.y, 26.4f, 26.6f);
		Assert.Null(GameObject.Find("GameOverPanelContent"));
		// Hearts never go below zero.
		hero.Heros_Heart = 0;
		hero.Retry_heart();
		Assert.Equal(0, hero.Heros_Heart);
	}

	[Fact]
	public void ACoinRetryCostsFiveHundredAndAnAdRetryNeedsAFinishedVideo()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Climb(hero, 30.5f);
		// Ui.GameOver opens the panel directly; with no hearts set up in the save, OtherRetry is
		// offered.
		Ui.GameOver(hero);
		Assert.NotNull(GameObject.Find("OtherRetry"));
		// 499 coins is one short of the price, so the hero stays dead; 500 revives and leaves
		// nb_coins at 0.
		hero.Heros_Coins = 499;
		GameObject.Find("CoinRetry").GetComponent<Button>().onClick.Invoke();
		Assert.True(hero.isDead);
		hero.Heros_Coins = 500;
		GameObject.Find("CoinRetry").GetComponent<Button>().onClick.Invoke();
		Assert.False(hero.isDead);
		Assert.Equal(0, PlayerPrefs.GetInt("nb_coins"));

		Button ad = GameObject.Find("AdRetry").GetComponent<Button>();
		// Each pair fails one condition: a ready ad that is skipped, a ready ad that fails, or a
		// finished result with no ad ready. All three leave the hero dead.
		foreach (var (ready, result) in new[] { (true, UnityEngine.Advertisements.ShowResult.Skipped), (true, UnityEngine.Advertisements.ShowResult.Failed), (false, UnityEngine.Advertisements.ShowResult.Finished) })
		{
			hero.setDead(0);
			UnityEngine.Advertisements.Advertisement.ready = ready;
			UnityEngine.Advertisements.Advertisement.nextResult = result;
			ad.onClick.Invoke();
			Assert.True(hero.isDead);
		}
		// Only a ready ad with a Finished result revives, and the ads filter is then active.
		UnityEngine.Advertisements.Advertisement.ready = true;
		UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Finished;
		ad.onClick.Invoke();
		Assert.False(hero.isDead);
		Assert.True(GameObject.Find("AdsFilter").activeSelf);
	}

	[Fact]
	public void AFullRetryReloadsTheSceneKeepingTheHeroAndRebuildsTheLevels()
	{
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("coeurs", 2));
		Host.CloseNotifications();
		Climb(hero, 30.5f);
		hero.setCheckpoint();
		// Zero hearts, so the panel offers the full Retry button.
		hero.Heros_Heart = 0;
		Ui.GameOver(hero);
		GameObject.Find("Retry").GetComponent<Button>().onClick.Invoke();
		// Two frames after the press the hero is still dead, because the reload waits on the title
		// filter.
		Host.Frames(2);
		Assert.True(hero.isDead);
		// The filter's clip makes it opaque.
		GameObject.Find("TitleFilter").GetComponent<Image>().color = Color.white;
		Host.Frames(3);
		// The reloaded scene keeps the same hero object, with hearts restored from the save, score
		// 0 and height 0.5.
		Assert.Same(hero, Host.Hero);
		Assert.Equal((2, 0, false), (hero.Heros_Heart, hero.Heros_Score, hero.isDead));
		Assert.Equal(0.5f, hero.transform.position.y);
		// demarrage is back at 0, unlike the 1 that a first launch leaves.
		Assert.Equal(0, PlayerPrefs.GetInt("demarrage"));
		LevelMaker maker = LevelMaker.Instance;
		// The level maker starts over with two levels, the second at height 50, and the scene
		// holds one checkpoint.
		Assert.Equal(2, maker.generatedLevels.Count);
		Assert.Equal(50f, maker.generatedLevels[1].transform.position.y);
		// Unity's bool conversion: gameData still refers to a live object after the reload.
		Assert.True(hero.gameData);
		Assert.NotNull(GameObject.Find("MainMenuContent"));
		Assert.Single(Object.FindObjectsOfType<CheckPointBehaviour>());
		// A second full retry still leaves one set of levels, the second with its checkpoint.
		Ui.GameOver(hero);
		Ui.FullRetry();
		Assert.Equal((2, 1), (LevelMaker.Instance.generatedLevels.Count, Object.FindObjectsOfType<CheckPointBehaviour>().Length));
		// Taken up to floor 100, as by a warp, the hero dies while the levels above are still being
		// built: the full retry drops that build.
		hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("coeurs", 2));
		Host.CloseNotifications();
		// The hero is placed at 100.5 directly, and the 8 frames leave the build above it in
		// progress.
		hero.transform.position = new Vector3(0, 100.5f, 0);
		Host.Frames(8);
		Ui.GameOver(hero);
		Ui.FullRetry();
		Host.Frames(60);
		// After 60 frames only the fresh pair at 25 and 50 exists, so nothing from the dropped
		// build was added.
		Assert.Equal(new[] { 25f, 50f }, LevelMaker.Instance.generatedLevels.Select(l => l.transform.position.y));
	}

	[Fact]
	public void TheHeartsRowFillsOneByOnePopsALostHeartAndFollowsTheSave()
	{
		// Three hearts in the save give a row of three receptacles.
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("coeurs", 3));
		HeartReceptacleHandling[] row = GameObject.Find("Hearts").GetComponentsInChildren<HeartReceptacleHandling>();
		Assert.Equal(3, row.Length);
		// At 0.1 s one receptacle is filled; by 0.5 s all three are, and the first has played its
		// sound.
		Engine.Seconds(0.1f);
		Assert.Equal(1, row.Count(h => h.isFilled()));
		Engine.Seconds(0.4f);
		Assert.All(row, h => Assert.True(h.isFilled()));
		Assert.NotEmpty(row[0].GetComponent<AudioSource>().played);
		// Losing a heart empties the last receptacle on the next frame.
		hero.Heros_Heart = 2;
		Host.Frame();
		Assert.False(row[2].isFilled());
		// Writing 5 to coeurs in the save rebuilds the row with five receptacles and sets the
		// hero's hearts to 5 within two frames.
		PlayerPrefs.SetInt("coeurs", 5);
		Host.Frames(2);
		Assert.Equal(5, GameObject.Find("Hearts").GetComponentsInChildren<HeartReceptacleHandling>().Length);
		Assert.Equal(5, hero.Heros_Heart);
	}

	[Fact]
	public void TheRetryPanelShowsFromFloor25WithItsSoundOncePerRaise()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// A score of 30 is at least 25, so the retry panel content is shown.
		Climb(hero, 30.5f);
		Ui.GameOver(hero);
		RetryPanelBehaviour panel = Object.FindObjectOfType<RetryPanelBehaviour>();
		Assert.NotNull(GameObject.Find("RetryPanelContent"));
		// playSound held true over three frames plays once; lowering it and raising it again plays
		// a second time, so each false-to-true change plays one sound.
		panel.playSound = true;
		Host.Frames(3);
		Assert.Single(panel.GetComponent<AudioSource>().played);
		panel.playSound = false;
		Host.Frame();
		panel.playSound = true;
		Host.Frame();
		Assert.Equal(2, panel.GetComponent<AudioSource>().played.Count);
		// A score of 10 is under 25, so the content is gone on the next frame.
		hero.Heros_Score = 10;
		Host.Frame();
		Assert.Null(GameObject.Find("RetryPanelContent"));
	}
}
