/*
 * Exercises the star, magnet and flask consumables through the in-game buttons, the shop's buy
 * buttons and coin pickups. Each test compares the stock and coins in PlayerPrefs with the hero's
 * fields. Engine.Seconds advances time past the length of an effect. Purchase questions are
 * answered by invoking the yes button of the notification at the head of the Host.Notifications
 * queue.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Ui;
using Object = UnityEngine.Object;

// Stars, magnets and flasks from the in-game buttons, the coin shop and the coins in the levels.
[Collection("engine")]
public class ConsumableTests
{
	/// <summary>The game scene with hearts and stock saved, after the first tap shows the in-game buttons.</summary>
	static HeroBehaviour Playing(int stars, int magnets, int flasks, int hearts = 3)
	{
		HeroBehaviour hero = StartTests.GameSceneWith(() =>
		{
			PlayerPrefs.SetInt("coeurs", hearts);
			PlayerPrefs.SetInt("nb_star", stars);
			PlayerPrefs.SetInt("nb_magnet", magnets);
			PlayerPrefs.SetInt("nb_flask", flasks);
		});
		Host.JumpOneFloor();
		return hero;
	}



	[Fact]
	public void AStarIsUsedOnlyWhenOwnedAndNotAlreadyOn()
	{
		HeroBehaviour hero = Playing(2, 0, 0);
		// Star and magnet counts show two digits, so 2 stars reads 02.
		Assert.Equal("02", GameObject.Find("StarButton/Count").GetComponent<Text>().text);
		Press("StarButton");
		Assert.True(hero.isStar);
		// Pressing again while the star is on spends nothing, so one of the two stars remains.
		Press("StarButton");
		Assert.Equal(1, PlayerPrefs.GetInt("nb_star"));
		// After 5.1 seconds the star is over, and two presses spend only the last one.
		Engine.Seconds(5.1f);
		Press("StarButton");
		Press("StarButton");
		Assert.Equal(0, PlayerPrefs.GetInt("nb_star"));
		Engine.Seconds(5.1f);
		// With no stars left, a press leaves the hero without a star.
		Press("StarButton");
		Assert.False(hero.isStar);
		// Dropped out of the camera while a star blinks, then a full retry: the next star still ends.
		hero.BuyStar(2);
		Press("StarButton");
		GameObject.FindGameObjectWithTag("MainCamera").SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
		Host.CloseNotifications();
		Host.Frames(40);
		// After the full retry, the next star must still end within 5.1 seconds.
		FullRetry();
		Engine.Seconds(5.1f);
		Host.JumpOneFloor();
		Press("StarButton");
		Engine.Seconds(5.1f);
		Assert.False(hero.isStar);
	}

	[Fact]
	public void AMagnetStaysOnWithItsParticlesUntilDeath()
	{
		HeroBehaviour hero = Playing(0, 2, 0);
		Press("MagnetButton");
		// A press while the magnet is on is ignored: one of two magnets remains and the magnet
		// clip plays only once.
		Press("MagnetButton");
		Assert.Equal(1, PlayerPrefs.GetInt("nb_magnet"));
		Assert.Single(hero.GetComponent<AudioSource>().played, c => c.name == "magnet");
		Host.Frame();
		Assert.True(hero.magnetParticles.activeSelf);
		Assert.Equal("01", GameObject.Find("MagnetButton/Count").GetComponent<Text>().text);
		// After setDead(0) and one frame, the particles are off.
		hero.setDead(0);
		Host.Frame();
		Assert.False(hero.magnetParticles.activeSelf);
	}

	[Fact]
	public void AFlaskRefillsTheHeartsAndWithoutOneTheQuestionOpensTheShop()
	{
		HeroBehaviour hero = Playing(0, 0, 1);
		// The flask count shows a single digit, unlike stars and magnets.
		Assert.Equal("1", GameObject.Find("FlaskButton/Count").GetComponent<Text>().text);
		// From one heart, the flask refills to three and uses the only flask. Half a second later
		// every receptacle reads as filled.
		hero.Heros_Heart = 1;
		Host.Frames(2);
		Press("FlaskButton");
		Assert.Equal((3, 0), (hero.Heros_Heart, PlayerPrefs.GetInt("nb_flask")));
		Engine.Seconds(0.5f);
		Assert.All(GameObject.Find("Hearts").GetComponentsInChildren<HeartReceptacleHandling>(), h => Assert.True(h.isFilled()));
		// With no flask left, yes on the question opens the shop, whose stock shows 00 flasks.
		Press("FlaskButton");
		Host.Frames(2);
		Assert.StartsWith("No more flask available.", Shown());
		Host.Notifications.notifQueue.Peek().GetComponent<NotifQuestionBehaviour>().yesButton.onClick.Invoke();
		Assert.NotNull(GameObject.Find("ShopPanelContent"));
		Host.Frame();
		Assert.Equal("00", GameObject.Find("Stock/Flasks").GetComponent<Text>().text);
	}

	[Fact]
	public void TheShopSellsForAnExactBalanceAndRefusesShort()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Host.CloseNotifications();
		Press("Shop");
		Host.Frame();
		// Each row sets the balance to a price or one below it. 300 buys three flasks; 199 falls
		// short of the 200 magnets and keeps every coin; 200 then buys three magnets; 250 buys
		// three stars.
		foreach (var (button, coins, key, stock, message) in new[] { ("BuyFlask", 300, "nb_flask", 3, "Purchase completed!"), ("BuyMagnet", 199, "nb_magnet", 0, "Not enough coins..."), ("BuyMagnet", 200, "nb_magnet", 3, "Purchase completed!"), ("BuyStar", 250, "nb_star", 3, "Purchase completed!") })
		{
			PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins = coins);
			Press(button);
			Host.Frames(2);
			Assert.Contains("coins?", Shown());
			Host.Notifications.notifQueue.Peek().GetComponent<NotifQuestionBehaviour>().yesButton.onClick.Invoke();
			Host.Frames(2);
			Assert.StartsWith(message, Shown());
			Assert.Equal(stock, PlayerPrefs.GetInt(key));
			// A refused sale leaves the stock at zero and the coins untouched, while a completed
			// one spends the whole exact balance.
			int left = stock == 0 ? coins : 0;
			Assert.Equal((left, left), (hero.Heros_Coins, PlayerPrefs.GetInt("nb_coins")));
			Host.CloseNotifications();
		}
		Assert.Equal(3, PlayerPrefs.GetInt("nb_star"));
		Assert.Equal("03", GameObject.Find("Stock/Stars").GetComponent<Text>().text);
	}

	[Fact]
	public void ACoinInTheFirstLevelPaysTheHeroShowsItsTextAndComesToTheMagnet()
	{
		HeroBehaviour hero = StartTests.GameSceneWith(() => { });
		CoinBehaviour[] coins = Object.FindObjectsOfType<CoinBehaviour>();
		Assert.Equal(2, coins.Length);
		// The level holds two coins, and the highest one stays put under the magnet until the hero
		// is placed two units to its side. After that it moves toward larger x.
		CoinBehaviour far = coins.OrderBy(c => c.transform.position.y).Last();
		Vector3 before = far.transform.position;
		hero.gameData.setMagnet(true);
		Host.Frames(5);
		Assert.Equal(before, far.transform.position);
		hero.transform.position = far.transform.position + new Vector3(2, 0, 0);
		Host.Frames(5);
		Assert.True(far.transform.position.x > before.x);
		// The touch pays one coin and shows a +1 text. The coin is destroyed after a frame, and
		// the text is gone within 0.55 seconds.
		Host.Touch(hero.gameObject, far.gameObject);
		Assert.Equal(1, PlayerPrefs.GetInt("nb_coins"));
		Text plus = GameObject.Find("GUI").GetComponentsInChildren<Text>().Single(t => t.text == "+1");
		Host.Frames(1);
		Assert.False(far);
		Engine.Seconds(0.55f);
		Assert.False(plus);
		Assert.Equal(1, hero.Heros_Coins);
	}
}
