/*
 * Opens the shop on a chosen save through Shop and presses bundle, pack and ad buttons.
 * UnityPurchasing records each requested id, and ApproveNextPurchase lets exactly one following
 * purchase succeed. This lets a test compare the save before and after approval. Results are read
 * from PlayerPrefs keys such as coeurs and nb_coins, from the hero's consumables and from the
 * shop's visible objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Ui;
using Object = UnityEngine.Object;

// Store purchases through IAPManager and the store stand-in, which answers unpaid unless the test
// approves the purchase, and the rewarded video for coins.
[Collection("engine")]
public class StoreTests
{
	/// <summary>The game scene on a save with these hearts, the store not yet initialized, the shop open.</summary>
	static HeroBehaviour Shop(int hearts, Action save = null)
	{
		// The controller is a private static, so it outlives a scene; setting it to null makes
		// each test start its store from nothing.
		typeof(IAPManager).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		// The optional action runs after the hearts are written, so it can add keys or overwrite
		// coeurs.
		HeroBehaviour hero = StartTests.GameSceneWith(() => { PlayerPrefs.SetInt("coeurs", hearts); save?.Invoke(); });
		Host.CloseNotifications();
		Ui.Press("Shop");
		Host.Frame();
		return hero;
	}


	/// <summary>
	/// Looked up by tag on every access, so it always reads the IAPManager of the current scene.
	/// </summary>
	static IAPManager Iap { get { return GameObject.FindGameObjectWithTag("IAP").GetComponent<IAPManager>(); } }

	[Fact]
	public void AHeartBundleIsGrantedOnlyWhenPaidAndThanks()
	{
		Shop(3);
		// With 3 hearts the shop has no Bundle1.
		Assert.Null(GameObject.Find("Bundle1"));
		// With purchasing off the store fails to start, and the lock lets the next buy through.
		UnityPurchasing.unavailable = true;
		Press("Bundle2");
		// After 0.6 seconds no lock panel remains.
		Engine.Seconds(0.6f);
		Assert.Null(GameObject.Find("LockPanelContent"));
		UnityPurchasing.unavailable = false;
		// Unapproved, the buy requests Heart2 and leaves coeurs at 3 with the lock shown, which
		// lifts after 0.6 seconds.
		Press("Bundle2");
		Assert.Equal(new[] { "Heart2" }, UnityPurchasing.requested);
		Assert.False(Iap.getPurchaseState());
		Assert.Equal(3, PlayerPrefs.GetInt("coeurs"));
		Assert.NotNull(GameObject.Find("LockPanelContent"));
		Engine.Seconds(0.6f);
		Assert.Null(GameObject.Find("LockPanelContent"));
		UnityPurchasing.ApproveNextPurchase();
		// Approved, Bundle2 raises coeurs from 3 to 5 and queues a Thank you box.
		Press("Bundle2");
		Assert.Equal(5, PlayerPrefs.GetInt("coeurs"));
		Host.Frames(2);
		Assert.Equal("Thank you", Host.Notifications.notifQueue.Peek().GetComponentInChildren<Text>().text);
		Host.CloseNotifications();
		// Sold out: no bundle, the filter on, every receptacle shown, and no heart beyond 5.
		Assert.NotNull(GameObject.Find("SoldOut"));
		Assert.Equal(5, GameObject.Find("Receptacles").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		// At 5 hearts BuyHeart requests nothing, so only the two Heart2 requests remain.
		Press("BuyHeart");
		Assert.Equal(2, UnityPurchasing.requested.Count);
	}

	[Fact]
	public void OneMoreHeartAddsOneAndOnlyValidIdsAreAskedFor()
	{
		Shop(2);
		// Two hearts show two receptacles and no SoldOut.
		Assert.Equal(2, GameObject.Find("Receptacles").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Null(GameObject.Find("SoldOut"));
		UnityPurchasing.ApproveNextPurchase();
		Press("BuyHeart");
		Assert.Equal("Heart12", UnityPurchasing.requested.Single());
		Assert.Equal(3, PlayerPrefs.GetInt("coeurs"));
		GameData data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
		// Heart ids 0, 5, 10 and 15 and coin id 7 add no request, so Heart12 stays the only one.
		foreach (int id in new[] { 0, 5, 10, 15 }) data.BuyHeartManager(id);
		data.BuyCoinsManager(7);
		Assert.Single(UnityPurchasing.requested);
	}

	[Fact]
	public void ACoinPackPaysItsCoinsWhenPaid()
	{
		HeroBehaviour hero = Shop(1);
		// CoinPack3 pays 50000 only when approved; after 120 frames the hero's counter matches the
		// save.
		Press("CoinPack3");
		Assert.Equal(0, PlayerPrefs.GetInt("nb_coins"));
		UnityPurchasing.ApproveNextPurchase();
		Press("CoinPack3");
		Assert.Equal(50000, PlayerPrefs.GetInt("nb_coins"));
		Host.Frames(120);
		Assert.Equal(50000, hero.Heros_Coins);
	}

	[Fact]
	public void TheStarterPackIsOfferedWhenDueAndGivesItsGiftOnce()
	{
		// Both dates a minute in the past make the offer due: the pack plays PackDemarrage,
		// demarrage is 2 and packreview moves about three hours ahead.
		string past = DateTime.Now.AddMinutes(-1).ToString();
		HeroBehaviour hero = Shop(2, () => { PlayerPrefs.SetString("firstpacktime", past); PlayerPrefs.SetString("packreview", past); });
		Animator pack = GameObject.FindGameObjectWithTag("FirstPack").GetComponent<Animator>();
		Assert.True(pack.GetCurrentAnimatorStateInfo(0).IsName("PackDemarrage"));
		Assert.Equal(2, PlayerPrefs.GetInt("demarrage"));
		Assert.True(DateTime.Parse(PlayerPrefs.GetString("packreview")) > DateTime.Now.AddHours(2.9));
		// Unapproved, packbuy stays 0; approved, it gives 4 hearts, 5 stars, 10 magnets and 5
		// flasks and plays PackDemarrageOut.
		Press("PackBuy");
		Assert.Equal(0, PlayerPrefs.GetInt("packbuy"));
		UnityPurchasing.ApproveNextPurchase();
		Press("PackBuy");
		Assert.Equal((4, 5, 10, 5), (PlayerPrefs.GetInt("coeurs"), hero.getStarConsumableAmount(), hero.getMagnetConsumableAmount(), hero.getFlaskConsumableAmount()));
		Assert.True(pack.GetCurrentAnimatorStateInfo(0).IsName("PackDemarrageOut"));
		// A second approved purchase changes nothing, so the gift is given only once.
		UnityPurchasing.ApproveNextPurchase();
		Press("PackBuy");
		Assert.Equal((4, 5), (PlayerPrefs.GetInt("coeurs"), hero.getStarConsumableAmount()));

		// Not due yet, or with no hearts, no offer.
		Shop(0, () => { PlayerPrefs.SetString("firstpacktime", past); PlayerPrefs.SetString("packreview", past); });
		// With no hearts the due pack does not play.
		pack = GameObject.FindGameObjectWithTag("FirstPack").GetComponent<Animator>();
		Assert.False(pack.GetCurrentAnimatorStateInfo(0).IsName("PackDemarrage"));
		// Without firstpacktime the offer does not play, but PackOut still plays the out clip.
		Shop(2, () => PlayerPrefs.SetString("packreview", past));
		pack = GameObject.FindGameObjectWithTag("FirstPack").GetComponent<Animator>();
		Assert.False(pack.GetCurrentAnimatorStateInfo(0).IsName("PackDemarrage"));
		Press("PackOut");
		Assert.True(pack.GetCurrentAnimatorStateInfo(0).IsName("PackDemarrageOut"));
	}

	[Fact]
	public void RestoreGivesBackOnlyThePaidBundlesAndOnlyOnApplePlatforms()
	{
		Shop(1);
		// Restoring before any approved buy leaves 1 heart.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Press("Bundle4");
		Press("Restore");
		Assert.Equal(1, PlayerPrefs.GetInt("coeurs"));
		UnityPurchasing.ApproveNextPurchase();
		Press("Bundle4");
		UnityPurchasing.ApproveNextPurchase();
		Press("CoinPack1");
		int coins = PlayerPrefs.GetInt("nb_coins");
		// A new install wipes the save; the store still knows the paid bundle, not the spent coins.
		PlayerPrefs.SetInt("coeurs", 0);
		PlayerPrefs.SetInt("nb_coins", 0);
		// On iPhone, restore gives back coeurs 5 from the paid Bundle4 but no coins; on Android,
		// restore gives nothing.
		Press("Restore");
		Assert.Equal((5, 0), (PlayerPrefs.GetInt("coeurs"), PlayerPrefs.GetInt("nb_coins")));
		Assert.True(coins > 0);
		PlayerPrefs.SetInt("coeurs", 0);
		Application.platform = RuntimePlatform.Android;
		Press("Restore");
		Assert.Equal(0, PlayerPrefs.GetInt("coeurs"));
	}

	[Fact]
	public void ARewardedVideoPaysFortyCoinsAndWaitsAMinute()
	{
		HeroBehaviour hero = Shop(0);
		Ui.GameOver(hero);
		// With no ad ready the offer shows NoAd; once ready, it pays 40 coins, spawns 30 flying
		// coins, hides the offer and sets timepubgoal more than 50 seconds ahead.
		UnityEngine.Advertisements.Advertisement.ready = false;
		Press("AdOffer");
		GameObject noAd = GameObject.Find("NoAd");
		Assert.NotNull(noAd);
		UnityEngine.Advertisements.Advertisement.ready = true;
		Press("AdOffer");
		Assert.Equal(40, PlayerPrefs.GetInt("nb_coins"));
		Assert.Equal(30, Object.FindObjectsOfType<CoinAnimate>().Length);
		Assert.Null(GameObject.Find("AdOffer"));
		Assert.True(DateTime.Parse(PlayerPrefs.GetString("timepubgoal")) > DateTime.Now.AddSeconds(50));
		AudioSource earned = GameObject.Find("AdsEarned").GetComponent<AudioSource>();
		// The earned sound plays between 1.4 and 1.6 seconds.
		Engine.Seconds(1.4f);
		Assert.Empty(earned.played);
		Engine.Seconds(0.2f);
		Assert.Single(earned.played);
		// Shown again while the hero lives, the fallback hides.
		hero.Retry_heart();
		Host.Frame();
		GameObject.Find("GameOverPanel").GetComponent<PanelHandling>().switchChildActive();
		Host.Frame();
		Assert.False(noAd.activeSelf);
		// A minute later the panel's clip brings the offer back, with its sound.
		PlayerPrefs.SetString("timepubgoal", DateTime.Now.AddMinutes(-1).ToString());
		PubPanelBehaviour pub = Object.FindObjectOfType<PubPanelBehaviour>();
		// playSound is set as the panel's clip would set it, before the frame that brings the
		// offer back.
		pub.playSound = true;
		Host.Frame();
		Assert.NotNull(GameObject.Find("AdOffer"));
		Assert.Single(pub.GetComponent<AudioSource>().played);
	}
}
