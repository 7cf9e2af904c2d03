/*
 * Tests the rocket row on the title screen. Row seeds highscore, coins and one heart, starts the
 * game scene and closes the startup notifications. OpenRow clicks the first button and waits 120
 * frames for the others to come out. The tests then press buttons by path, answer question boxes
 * with Yes and read the text returned by Shown. They check materials, prices, coins and the
 * LevelMaker fields that a launch sets.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Ui;
using Object = UnityEngine.Object;

// The rocket row on the title, its launch and the flight. The tests play the animation events as
// the clips would.
[Collection("engine")]
public class RocketTests
{
	/// <summary>
	/// Each call loads a fresh scene, so a test can call it again to retry with another save;
	/// closing the notifications means later Shown calls read only boxes raised by the rocket
	/// buttons.
	/// </summary>
	static Rocket_Buttons Row(int highscore, int coins)
	{
		StartTests.GameSceneWith(() => { PlayerPrefs.SetInt("highscore", highscore); PlayerPrefs.SetInt("nb_coins", coins); PlayerPrefs.SetInt("coeurs", 1); });
		Host.CloseNotifications();
		return Object.FindObjectOfType<Rocket_Buttons>();
	}

	/// <summary>Opens the row and lets the three buttons slide out.</summary>
	static void OpenRow()
	{
		Press("RocketButton/Click");
		Host.Frames(120);
	}

	[Fact]
	public void BelowItsFloorARocketIsGreyAndATapSaysWhereItUnlocks()
	{
		Rocket_Buttons rocket = Row(250, 0);
		// At 250 the first rocket keeps the default material, but Rocket2 is greyed, and clicking
		// it names 400 as its floor.
		Assert.Equal("Sprites-Default", rocket.ButtonImage.material.name);
		OpenRow();
		Other_Rocket_Buttons second = GameObject.Find("Rocket2").GetComponent<Other_Rocket_Buttons>();
		Assert.Equal("Greyscale", second.ButtonImage.material.name);
		Press("Rocket2/Click");
		Host.Frames(2);
		Assert.Equal("Unlock the rocket at 400TH floor", Shown());

		// At 150 even the first rocket is grey and asks for floor 200.
		rocket = Row(150, 0);
		Assert.Equal("Greyscale", rocket.ButtonImage.material.name);
		Press("RocketButton/Click");
		Host.Frames(2);
		Assert.Equal("Unlock the rocket at 200TH floor", Shown());
	}

	[Fact]
	public void TheRowOpensInAChainAndHidesForThePanelsTheTapAndAScore()
	{
		Rocket_Buttons rocket = Row(900, 0);
		// x keeps the closed position, so the opened row can be checked to have moved more than
		// 0.7 to the right.
		float x = rocket.transform.position.x;
		// The shop and the settings hide the row, and their back buttons bring it back.
		foreach (var (open, back) in new[] { ("Shop", "ShopBack"), ("Settings", "SettingsBack") })
		{
			Press(open);
			Host.Frames(2);
			Assert.True(rocket.IsHidden());
			Press(back);
			Assert.Null(GameObject.Find(back));
			Host.Frames(2);
			// selected 0 marks the row as closed again after each back button.
			Assert.Equal(0, rocket.selected);
		}
		OpenRow();
		Assert.True(rocket.transform.position.x > x + 0.7f);
		Assert.Null(GameObject.Find("MainMenuContent"));
		Other_Rocket_Buttons second = GameObject.Find("Rocket2").GetComponent<Other_Rocket_Buttons>(), third = GameObject.Find("Rocket3").GetComponent<Other_Rocket_Buttons>();
		// Once open, every button reports selected 2, and Rocket3's texts are faded in, showing
		// price 5000 and floor 800.
		Assert.Equal((2, 2, 2), (rocket.selected, second.selected, third.selected));
		Assert.True(third.texts.alpha >= 1);
		Assert.Equal(1f, third.texts.childs[0].color.a, 1);
		Assert.Equal(("5000", "800"), (third.price_text.text, third.palier_text.text));

		// The characters fold the open row away, and their back button brings it back.
		Press("CharacterSelect");
		// Sixty frames let the row fold away and deactivate Rocket3.
		Host.Frames(60);
		Assert.True(rocket.IsHidden());
		Assert.False(third.gameObject.activeSelf);
		Press("CharactersBack");
		Assert.Null(GameObject.Find("CharaSelectBlock"));
		Host.Frames(2);
		Assert.Equal(0, rocket.selected);

		// The tap hides it, and a score takes it away.
		OpenRow();
		// The tap that starts play hides the row, and 40 frames later it is destroyed, so Unity's
		// bool check on it reads false.
		Host.Tap();
		Host.Frames(2);
		Assert.True(rocket.IsHidden());
		Host.Frames(40);
		Assert.False(rocket);
	}

	[Fact]
	public void ALaunchTakesThePriceAndClosesTheDoorsOrSaysTheCoinsAreShort()
	{
		// The first rocket costs 1000, as the flight test's 1000 to 0 shows, so 999 coins answered
		// with Yes give the Not enough coins box.
		Rocket_Buttons rocket = Row(900, 999);
		OpenRow();
		Press("RocketButton/Click");
		Host.Frames(3);
		Assert.StartsWith("Are you ready to take off", Shown());
		Yes();
		Assert.StartsWith("Not enough coins...", Shown());
		Host.CloseNotifications();

		// 2600 coins pay Rocket2's 2500, leaving 100 in both the hero and the save, with a target
		// of floor 400 and LevelMaker.value 1.
		Host.Hero.Heros_Coins = 2600;
		Press("Rocket2/Click");
		// RocketFilter turns on at the click and is gone one frame after the notifications close.
		Assert.True(GameObject.Find("RocketFilter").activeSelf);
		Host.Frames(2);
		Assert.Contains("to 400th for 2500 coins?", Shown());
		Yes();
		Assert.Equal((100, 100, 400, 1), (Host.Hero.Heros_Coins, PlayerPrefs.GetInt("nb_coins"), Host.Hero.score_to_reach, LevelMaker.Instance.value));
		// The launch plays the Doors clip with the porte1_g sprite and removes the rocket buttons.
		Assert.True(GameObject.Find("RocketDoors").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Doors"));
		Assert.Equal("porte1_g", GameObject.Find("DoorLeft").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(GameObject.Find("RocketButton"));
		Assert.Null(GameObject.Find("Rocket2"));
		Host.CloseNotifications();
		Host.Frame();
		Assert.Null(GameObject.Find("RocketFilter"));
	}

	[Fact]
	public void TheFlightRebuildsTheLevelsAtTheBoughtFloorAndHandsTheHeroBack()
	{
		Rocket_Buttons rocket = Row(900, 1000);
		HeroBehaviour hero = Host.Hero;
		OpenRow();
		Press("RocketButton/Click");
		Yes();
		Assert.Equal((0, 0), (hero.Heros_Coins, PlayerPrefs.GetInt("nb_coins")));
		// Activate_Rocket is called as the door clip's event would call it; the flight it starts
		// deactivates the hero and disables the main camera.
		Object.FindObjectOfType<Activation_Rocket>().Activate_Rocket();
		Host.Frames(2);
		Set_Rocket_Mode mode = Object.FindObjectOfType<Set_Rocket_Mode>();
		Assert.False(hero.gameObject.activeSelf);
		Assert.False(Camera.main.enabled);
		Assert.Equal("porte3_g", mode.doors.transform.Find("Left").GetComponent<Image>().sprite.name);
		Assert.Equal("hero1", mode.transform.Find("Hero").GetComponent<SpriteRenderer>().sprite.texture.name);
		// Outside Halloween the flight camera's background is a colour other than that blue.
		Assert.NotEqual(new Color(0.2f, 0.4f, 0.8f, 1), mode.transform.Find("Main Camera").GetComponent<Camera>().backgroundColor);

		// reset_level, sent as the flight clip would send it, brings the hero back hidden at score
		// 200, with LevelMaker.rocket 3 and levels at y 200 and 225.
		mode.SendMessage("reset_level");
		Host.Frames(2);
		Assert.True(hero.gameObject.activeSelf);
		Assert.False(hero.transform.Find("hero1").gameObject.activeSelf);
		Assert.Equal((200, 3), (hero.Heros_Score, LevelMaker.Instance.rocket));
		Assert.Equal(new[] { 200f, 225f }, LevelMaker.Instance.generatedLevels.Select(l => l.transform.position.y));
		hero_spawn spawn = Object.FindObjectOfType<hero_spawn>();
		// The spawn aims half a unit above floor 200; replace_hero_pos moves the hero there and
		// shows its sprite.
		Assert.Equal(200.5f, spawn.destination.y, 3);
		spawn.replace_hero_pos();
		Host.Frames(2);
		Assert.True(hero.transform.Find("hero1").gameObject.activeSelf);
		Assert.Equal(200.5f, hero.transform.position.y, 1);
		// Dying and retrying with a heart keeps the bought score of 200.
		hero.setDead(0);
		hero.Retry_heart();
		Assert.Equal(200, hero.Heros_Score);

		// Two stages on, the levels are built as before.
		for (int floor = 225; floor <= 275; floor += 25)
		{
			// The hero is moved through floors 225, 250 and 275 for 30 frames each, and afterwards
			// rocket reads 0.
			hero.transform.position = new Vector3(0, floor + 0.5f, 0);
			Host.Frames(30);
		}
		Assert.Equal(0, LevelMaker.Instance.rocket);
	}

	[Fact]
	public void TheRocketSceneryFollowsTheHerosWorld()
	{
		Row(900, 1000);
		HeroBehaviour hero = Host.Hero;
		// Setting world, value and rocket directly lets two frames start a flight without a
		// purchase; Deep Ocean hides the clouds.
		hero.world = "Deep Ocean";
		LevelMaker.Instance.value = 2;
		LevelMaker.Instance.rocket = 1;
		Host.Frames(2);
		GameObject flight = Object.FindObjectOfType<Set_Rocket_Mode>().transform.parent.gameObject;
		Assert.False(flight.transform.Find("nuage 1").gameObject.activeSelf);
		// The hero is reactivated before a second flight, found as the last Set_Rocket_Mode, whose
		// camera is that blue in Halloween.
		hero.gameObject.SetActive(true);
		hero.world = "Halloween";
		LevelMaker.Instance.rocket = 1;
		Host.Frames(2);
		Set_Rocket_Mode halloween = Object.FindObjectsOfType<Set_Rocket_Mode>().Last();
		Assert.Equal(new Color(0.2f, 0.4f, 0.8f, 1), halloween.transform.Find("Main Camera").GetComponent<Camera>().backgroundColor);
	}
}
