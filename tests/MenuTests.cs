/*
 * Drives the game scene through StartTests and Host and presses UI objects by name through the
 * static Ui helpers. It then checks scene objects, PlayerPrefs keys and the calls recorded by FB,
 * Social and the play platform. Each test starts its own scene, often writing PlayerPrefs in the
 * callback given to GameSceneWith. It then advances frames or seconds so the behaviours get their
 * updates before asserting. Because the class is in the engine collection, xUnit runs its tests
 * one after another and never in parallel.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Ui;
using Object = UnityEngine.Object;

// Notifications, settings, Facebook invite and share, ranking, the pay menu, the title event and
// the UI helpers.
[Collection("engine")]
public class MenuTests
{
	[Fact]
	public void AQuestionWithoutAnActionIsClassicAndTheBoxCloseButtonShowsTheNext()
	{
		HeroBehaviour hero = StartTests.GameScene();
		NotificationHandling notif = Host.Notifications;
		// The vector's y of 20 shows up below as the text's anchored position, so create_box
		// places its position on the text's RectTransform; the two calls differ only in their last
		// argument, 1 then 0.
		notif.NotificationCall(new System.Collections.Generic.List<NotificationHandling.NotificationElem> { hero.create_box(null, "first", 64, new Vector3(0, 20, 0)) }, 700, 300, 1);
		notif.NotificationCall(new System.Collections.Generic.List<NotificationHandling.NotificationElem> { hero.create_box(null, "second", 64, Vector3.zero) }, 700, 300, 0);
		// Two frames let the queue show its head: only the front box is active, and the second
		// waits inactive behind it.
		Host.Frames(2);
		GameObject first = notif.notifQueue.Peek();
		Assert.Null(first.GetComponent<NotifQuestionBehaviour>());
		Assert.Equal(new Vector2(0, 20), first.GetComponentInChildren<Text>().rectTransform.anchoredPosition);
		Assert.False(notif.notifQueue.Last().activeSelf);
		// Invoking onClick directly runs the close handler without pointer input; two frames later
		// the first box is destroyed, so Unity's bool check on it reads false, and the second box
		// is the active head with the filter still on.
		first.GetComponentInChildren<CloseNotifButton>().GetComponent<Button>().onClick.Invoke();
		Host.Frames(2);
		Assert.False(first);
		Assert.True(notif.notifQueue.Peek().activeSelf);
		Assert.True(notif.notifFilter.activeSelf);
	}

	[Fact]
	public void SettingsShowTheFacebookButtonOnceAShareIsAllowedAndMuteSilencesTheGame()
	{
		// A last share set one day ahead means no share is allowed yet, so the settings must hide
		// FBButton and show no badge.
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetString("last_fb_share", DateTime.Now.AddDays(1).ToString()));
		Press("Settings");
		Host.Frame();
		Assert.NotNull(GameObject.Find("SettingsPanelContent"));
		Assert.False(GameObject.Find("SettingsPanelContent").transform.Find("FBButton").gameObject.activeSelf);
		Assert.Null(GameObject.Find("FBBadge"));
		// Mute writes soundState 0 and swaps itself for Unmute in the panel.
		Press("Mute");
		Assert.Equal(0, PlayerPrefs.GetInt("soundState"));
		Assert.NotNull(GameObject.Find("Unmute"));
		Assert.Null(GameObject.Find("Mute"));
		// Jumping a floor and then dying checks that the hero's AudioSource records no clip while
		// the game is muted.
		Host.JumpOneFloor();
		hero.setDead(0);
		Assert.Empty(hero.GetComponent<AudioSource>().played);
		// Credits and BackSettings swap the credits content in and out of the settings panel.
		Press("Credits");
		Assert.NotNull(GameObject.Find("CreditsPanelContent"));
		Press("BackSettings");
		Assert.Null(GameObject.Find("CreditsPanelContent"));
		Press("Unmute");
		Assert.Equal(1, hero.gameData.getSoundState());

		// Muted on a later launch, the settings open on unmute; a share allowed shows the button and its badge.
		StartTests.GameSceneWith(() => { PlayerPrefs.SetInt("soundState", 0); PlayerPrefs.SetString("last_fb_share", DateTime.Now.AddDays(-1).ToString()); });
		Press("Settings");
		Host.Frame();
		Assert.NotNull(GameObject.Find("Unmute"));
		Assert.NotNull(GameObject.Find("FBButton"));
		// Pressing the badge removes only the badge; opening Credits hides FBButton, and
		// BackSettings brings it back.
		Press("FBBadge");
		Assert.Null(GameObject.Find("FBBadge"));
		Press("Credits");
		Assert.Null(GameObject.Find("FBButton"));
		Press("BackSettings");
		Assert.NotNull(GameObject.Find("FBButton"));
	}

	[Fact]
	public void ACompletedInviteGivesThreeFlasksAndAWeeksWaitAndOtherAnswersNothing()
	{
		// Each answer gets a fresh ShareFBButton shown inside a notification, so all three clicks
		// issue an AppInvite call whatever the answer.
		HeroBehaviour hero = StartTests.GameScene();
		foreach (InviteAnswer answer in new[] { InviteAnswer.Cancelled, InviteAnswer.Failed, InviteAnswer.Completed })
		{
			// Sets the answer the next invite reports.
			FB.inviteAnswer = answer;
			GameObject button = Object.Instantiate(Resources.Load<GameObject>("Prefabs/GUI/ShareFBButton"));
			Host.Notifications.NotificationCall(new System.Collections.Generic.List<NotificationHandling.NotificationElem> { new NotificationHandling.NotificationElem(2, button) }, 500, 300, 2);
			Host.Frames(2);
			button.GetComponent<Button>().onClick.Invoke();
			Host.Frames(2);
		}
		// Only the Completed pass pays: 3 flasks, last_fb_share pushed more than 6.9 days from
		// now, and one reward box left in the queue.
		Assert.Equal(3, FB.calls.Count(c => c.StartsWith("AppInvite")));
		Assert.Equal(3, PlayerPrefs.GetInt("nb_flask"));
		Assert.True(DateTime.Parse(PlayerPrefs.GetString("last_fb_share")) > DateTime.Now.AddDays(6.9));
		Assert.Equal("You got 3   !", Host.Notifications.notifQueue.Single().GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void TheSharePanelShowsItsExtrasAfterTheSecondTutorialAndSharesThePicture()
	{
		// A new player's first game over has no picture: the share stays hidden.
		Ui.GameOver(StartTests.GameScene());
		Press("ShareOpen");
		Assert.Null(GameObject.Find("Share"));

		// With second_tutorial at 2 the game over brings the share panel in with ShareComing, and
		// ShareText appears only after ShareOpen.
		HeroBehaviour hero = StartTests.GameSceneWith(() => PlayerPrefs.SetInt("second_tutorial", 2));
		Ui.GameOver(hero);
		ShareBehaviour share = Object.FindObjectOfType<ShareBehaviour>();
		Assert.True(share.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ShareComing"));
		Assert.Null(GameObject.Find("ShareText"));
		Press("ShareOpen");
		Assert.NotNull(GameObject.Find("ShareText"));
		// Sharing posts the picture as a one-field photo upload, recorded in FB.calls.
		Press("Share");
		Assert.Contains("POST me/photos 1 field(s)", FB.calls);
		AudioSource sound = GameObject.Find("GameOverSound").GetComponent<AudioSource>();
		Assert.Empty(sound.played);
		// The game over sound is delayed: nothing plays at once, and exactly one clip has played
		// after 1.5 simulated seconds.
		Engine.Seconds(1.5f);
		Assert.Single(sound.played);
	}

	[Fact]
	public void RankingOpensTheLeaderboardAndThePayMenuAnswersUnpaid()
	{
		// A first best is reported; back on the menu, Ranking opens the board it went to.
		HeroBehaviour hero = StartTests.GameScene();
		// One floor makes a first best, which GameOver reports; FullRetry returns to the menu so
		// that Ranking can be pressed.
		Host.JumpOneFloor();
		Ui.GameOver(hero);
		FullRetry();
		Press("Ranking");
		// The single key reported to Social must be the board that Ranking shows.
		Assert.Equal(Social.reported.Keys.Single(), GooglePlayGames.PlayGamesPlatform.Instance.shownLeaderboard);
		// GUILayout.Type and Press fill in and click the immediate-mode Pay example; a frame later
		// its request is recorded, and with no payment its LastResult carries an error.
		GUILayout.Type("coins_pack");
		GUILayout.Press("Call Pay");
		Host.Frame();
		Assert.Contains("Pay coins_pack purchaseitem 1", FB.calls);
		Facebook.Unity.Example.Pay pay = Object.FindObjectOfType<Facebook.Unity.Example.Pay>();
		Assert.False(string.IsNullOrEmpty(pay.LastResult.Error));
	}

	[Fact]
	public void TheTitleEventHidesTheHeroUntilItsActivationShowsHero99()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// One frame after TitleEvent is activated, the hero's sprite and wheel are hidden and the
		// title shows its halloween sprite and animator state.
		GameObject.Find("IGLayoutCanvas").transform.Find("TitleEvent").gameObject.SetActive(true);
		Host.Frame();
		Assert.False(hero.transform.Find("hero1").GetComponent<SpriteRenderer>().enabled);
		Assert.False(hero.transform.Find("Wheel/wheel L").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("halloween_title", GameObject.Find("TitleBlock/Title").GetComponent<Image>().sprite.name);
		Assert.True(GameObject.Find("TitleBlock").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Halloween_Title"));
		// ChangeDirection is called first to check that, after Activation, direction ends at 1 and
		// character 1 is saved, showing hero99.
		hero.ChangeDirection();
		Object.FindObjectOfType<Tittle_Event_Behaviours>().Activation();
		Assert.True(hero.transform.Find("hero1").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("hero99", hero.transform.Find("hero1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal((1, 1), (hero.direction, PlayerPrefs.GetInt("Lst_Slct_Chara")));
	}

	[Fact]
	public void TheFilterCopyFollowsTheTitleFilterAndAFlyingCoinGoesWhenItsClipSaysSo()
	{
		StartTests.GameScene();
		// FilterCopy takes the TitleFilter's alpha on the next frame, here 0.4.
		GameObject.Find("TitleFilter").GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
		Host.Frame();
		Assert.Equal(0.4f, GameObject.Find("FilterCopy").GetComponent<Image>().color.a);
		// Initialize(0) starts the coin's flight, and after 1.6 seconds it has left the origin;
		// setting destroy, as its clip would, removes it on the next frame.
		CoinAnimate coin = Object.Instantiate(Resources.Load<GameObject>("Prefabs/GUI/CoinAnim")).GetComponent<CoinAnimate>();
		coin.Initialize(0);
		Engine.Seconds(1.6f);
		Assert.NotEqual(Vector2.zero, coin.GetComponent<RectTransform>().anchoredPosition);
		coin.destroy = true;
		Host.Frame();
		Assert.False(coin);
	}
}
