/*
 * Checks play from launch to the in-game UI. Host.Launch and Engine.Frame start the intro, and
 * PlayerPrefs written between the launch and PlayIntro become the hero's save. Host.Tap,
 * Host.Frames and Engine.Seconds then advance input and simulated time. The assertions read
 * sprites, Rigidbody2D velocities, Time.timeScale and PlayerPrefs, so each rule is observed from
 * outside the behaviours.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The intro, the hero's start, the tap, score, camera, pause, badges and the tutorial hints.
[Collection("engine")]
public class PlayTests
{
	[Fact]
	public void TheIntroFadesTheLogoAndPlaysTheMovie()
	{
		Host.Launch();
		Engine.Frame();
		// The logo starts transparent while Handheld plays the fade movie; it is fully opaque by
		// 4.5 seconds, clear again 3.1 seconds later, and the background is clear half a second
		// after that.
		Image logo = GameObject.FindGameObjectWithTag("LogoCB").GetComponent<Image>();
		Assert.Equal(0f, logo.color.a);
		Assert.EndsWith("fade.mov", Handheld.played);
		Engine.Seconds(4.5f);
		Assert.Equal(1f, logo.color.a);
		Engine.Seconds(3.1f);
		Assert.Equal(0f, logo.color.a);
		Engine.Seconds(0.5f);
		Assert.Equal(0f, GameObject.FindGameObjectWithTag("background").GetComponent<Image>().color.a);
		// PlayIntro ends the intro and leaves scene index 1 loaded.
		Host.PlayIntro();
		Assert.Equal(1, Engine.LoadedScene);
	}

	[Fact]
	public void TheHeroStartsFromTheSave()
	{
		Host.Launch();
		Engine.Frame();
		// The prefs are written after the first frame but before PlayIntro, so the game scene
		// builds the hero from them: player 5 gives hero5 and the world Scene.Worlds[5].
		PlayerPrefs.SetInt("Lst_Plyr_ID", 5);
		PlayerPrefs.SetInt("nb_coins", 120);
		PlayerPrefs.SetInt("coeurs", 2);
		PlayerPrefs.SetInt("nb_star", 3);
		Host.PlayIntro();
		Host.Frames(2);
		HeroBehaviour hero = Host.Hero;
		Assert.Equal("hero5", hero.GetComponentInChildren<SpriteRenderer>().sprite.texture.name);
		Assert.Equal((120, 2, 3), (hero.Heros_Coins, hero.Heros_Heart, hero.getStarConsumableAmount()));
		Assert.Equal(Scene.Worlds[5], hero.world);
		// A star blinks with the inverted copy.
		hero.SetStar();
		// Two frames after SetStar, the sprite texture is no longer hero5.
		Host.Frames(2);
		Assert.NotEqual("hero5", hero.GetComponentInChildren<SpriteRenderer>().sprite.texture.name);
	}

	[Fact]
	public void ATapInTheAirIsKeptForTheWayDownAndNoneCountsWhilePausedOrWarping()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		TitleHandling title = Object.FindObjectOfType<TitleHandling>();
		Assert.True(title.getTitleState());
		PlayerPrefs.SetInt("coeurs", 1);
		// The first tap leaves the title: isPlaying turns true, the in-game buttons appear and the
		// pre-game content goes away.
		Host.Tap();
		Assert.True(title.isPlaying);
		Assert.NotNull(GameObject.Find("IGButtonsContent"));
		Assert.False(GameObject.Find("PreGameContent"));
		Host.Frames(5);
		// A tap five frames later, with the hero in the air, is stored in memoryJump instead of
		// being dropped.
		Host.Tap();
		Assert.True(hero.memoryJump);
		Assert.True(body.velocity.y > 0);
		// It is released once the hero is back on the floor.
		for (int i = 0; i < 60 && hero.memoryJump; i++) Host.Frame();
		// The stored tap fires on landing with a vertical speed above 12, and 40 frames later the
		// score reads 2.
		Assert.True(body.velocity.y > 12f);
		Host.Frames(40);
		Assert.Equal(2, hero.Heros_Score);
		// With timeScale at 0, and later during a warp, a tap must leave the vertical velocity at
		// 0.
		Time.timeScale = 0;
		Host.Tap();
		Assert.Equal(0f, body.velocity.y);
		Time.timeScale = 1;
		hero.Warp(new GameObject("WarpPoint"));
		Host.Tap();
		Assert.Equal(0f, body.velocity.y);
	}

	[Fact]
	public void TheScoreIsNotRaisedWhileDeadAndTheWheelTurnsWithTheHero()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Transform wheel = hero.transform.Find("Wheel/wheel R");
		float before = wheel.eulerAngles.z;
		Host.Frame();
		// Adding 360 and then taking modulo 360 keeps the delta positive: the wheel turns -10
		// degrees a frame, read as 350, and +10 after ChangeDirection.
		Assert.Equal(350f, Mathf.Round(wheel.eulerAngles.z - before + 360) % 360);
		hero.ChangeDirection();
		before = wheel.eulerAngles.z;
		Host.Frame();
		Assert.Equal(10f, Mathf.Round(wheel.eulerAngles.z - before + 360) % 360);
		// Placed at y 5.5 while dead, the hero must still score 0.
		hero.setDead(0);
		hero.transform.position = new Vector3(0, 5.5f, 0);
		Host.Frame();
		Assert.Equal(0, hero.Heros_Score);
	}

	[Fact]
	public void PauseFreezesTimeAndTheSecondPressResumesAfterTheCountdown()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Assert.Null(GameObject.Find("PausePanelContent"));
		Host.Tap();
		Host.Frames(2);
		// Pause stops time; Paused starts the countdown, which reads 3 after a frame and 2 after
		// one Change_text, the message its clip would send.
		GameObject.Find("Pause").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(0f, Time.timeScale);
		GameObject.Find("Paused").GetComponent<Button>().onClick.Invoke();
		GameObject timer = GameObject.Find("PauseTimer");
		Host.Frames(1);
		Assert.Equal("3", timer.GetComponent<Text>().text);
		timer.SendMessage("Change_text");
		Assert.Equal("2", timer.GetComponent<Text>().text);
		Vector3 paused = hero.transform.position;
		// Through 60 frames time stays stopped and the hero does not move; 31 more frames bring
		// timeScale back to 1.
		Host.Frames(60);
		Assert.Equal((0f, paused), (Time.timeScale, hero.transform.position));
		Host.Frames(31);
		Assert.Equal(1f, Time.timeScale);
		timer.SendMessage("Desactivate");
		Assert.False(timer.activeSelf);
		// After death the pause panel must not reappear.
		hero.setDead(0);
		Host.Frames(1);
		Assert.Null(GameObject.Find("PausePanelContent"));
	}

	[Fact]
	public void BadgesComeAtTheirFloorsAndAreCounted()
	{
		Host.Launch();
		Engine.Frame();
		// A highscore of 450 gives two badges at the start; a score of 800 activates the third
		// sprite and saves patches as 3.
		PlayerPrefs.SetInt("highscore", 450);
		Host.PlayIntro();
		Host.Frames(2);
		Apparition_Ecusson badges = Object.FindObjectOfType<Apparition_Ecusson>();
		Assert.Equal(2, badges.acquired_patches);
		Host.Hero.Heros_Score = 800;
		Host.Frame();
		Assert.True(badges.sprites[2].activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("patches"));
	}

	[Fact]
	public void TheTutorialHintsShowUntilTheFirstCheckpoint()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// Two seconds in, the first hint and FirstMes show with TutoAnim; a tap switches to
		// AnimOut, and 2.1 seconds later the arrow and TutoLock appear.
		GameObject hint = GameObject.Find("FirstTimeMessage").transform.GetChild(0).gameObject;
		Engine.Seconds(2f);
		Assert.True(hint.activeSelf);
		Assert.True(hero.FirstMes.activeSelf);
		Assert.True(hero.FirstMes.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TutoAnim"));
		Host.Tap();
		Assert.True(hero.FirstMes.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AnimOut"));
		Engine.Seconds(2.1f);
		GameObject arrow = GameObject.Find("IGLayoutCanvas").transform.Find("FlecheTuto").gameObject;
		Assert.True(arrow.activeSelf);
		Assert.NotNull(GameObject.Find("TutoLock"));
		// Saving a heart removes TutoLock on the next frame.
		PlayerPrefs.SetInt("coeurs", 1);
		Host.Frame();
		Assert.Null(GameObject.Find("TutoLock"));
	}
}
