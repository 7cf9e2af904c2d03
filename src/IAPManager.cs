/*
 * Sells the game's in-app products through Unity IAP and grants their rewards. A buy method checks
 * a numeric or string suffix, builds an internal id such as "Heart" + 3, and hands it to
 * BuyProductID. If the store is not ready, BuyProductID parks the id in tmpProductId and starts
 * initialization, and OnInitialized replays the id; otherwise it requests the purchase at once.
 * Store callbacks clear the transactionInProgress flag, which blocks overlapping buys, and
 * getPurchaseState exposes that flag. Rewards go to the "coeurs" PlayerPrefs key or to the
 * HeroBehaviour on the "Player"-tagged object, followed by a thank-you notification through
 * data.notifCenter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Facebook.Unity;

/// <summary>
/// Acts as the store listener passed to UnityPurchasing.Initialize, so the purchasing system calls
/// back into its OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed methods.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener {

	//#region ID

	private static string kProductIDHeartBase = "Heart";
	/// <summary>
	/// Internal ids registered in InitializePurchasing and compared in ProcessPurchase; Heart1 to
	/// Heart4 and Heart11 to Heart14 are exactly the values BuyHeart accepts.
	/// </summary>
	private static string kProductIDHeart1 = "Heart1";
	private static string kProductIDHeart11 = "Heart11";
	private static string kProductIDHeart12 = "Heart12";
	private static string kProductIDHeart13 = "Heart13";
	private static string kProductIDHeart14 = "Heart14";
	private static string kProductIDHeart2 = "Heart2";
	private static string kProductIDHeart3 = "Heart3";
	private static string kProductIDHeart4 = "Heart4";

	/// <summary>
	/// BuyCoins accepts 1 to 6, giving Coins1 through Coins6.
	/// </summary>
	private static string kProductIDCoinsBase = "Coins";
	private static string kProductIDCoins1 = "Coins1";
	private static string kProductIDCoins2 = "Coins2";
	private static string kProductIDCoins3 = "Coins3";
	private static string kProductIDCoins4 = "Coins4";
	private static string kProductIDCoins5 = "Coins5";
	private static string kProductIDCoins6 = "Coins6";

	/// <summary>
	/// BuyPack applies no check to its suffix, so only "Start" forms a registered id, "PackStart".
	/// </summary>
	private static string kProductIDPackBase = "Pack";
	private static string kProductIDPackStart = "PackStart";

	// Apple App Store-specific product identifier for the heart purchase.
	private static string kProductNameAppleHeart1 = "com.eldeno.upperfloor.heart1";
	private static string kProductNameAppleHeart11= "com.eldeno.upperfloor.heart11";
	private static string kProductNameAppleHeart12= "com.eldeno.upperfloor.heart12";
	private static string kProductNameAppleHeart13= "com.eldeno.upperfloor.heart13";
	private static string kProductNameAppleHeart14= "com.eldeno.upperfloor.heart14";
	private static string kProductNameAppleHeart2 = "com.eldeno.upperfloor.heart2";
	private static string kProductNameAppleHeart3 = "com.eldeno.upperfloor.heart3";
	private static string kProductNameAppleHeart4 = "com.eldeno.upperfloor.heart4";

	// Apple App Store-specific product identifier for the coins purchase.
	private static string kProductNameAppleCoins1 = "com.eldeno.upperfloor.coin1";
	private static string kProductNameAppleCoins2 = "com.eldeno.upperfloor.coin2";
	private static string kProductNameAppleCoins3 = "com.eldeno.upperfloor.coin3";
	private static string kProductNameAppleCoins4 = "com.eldeno.upperfloor.coin4";
	private static string kProductNameAppleCoins5 = "com.eldeno.upperfloor.coin5";
	private static string kProductNameAppleCoins6 = "com.eldeno.upperfloor.coin6";

	//Apple App Store-specific product indentifier for the pack purchase.
	private static string kProductNameApplePackStart = "com.eldeno.upperfloor.packstart";

	// Google Play Store-specific product identifier for the heart purchase.
	private static string kProductNameGooglePlayHeart1 = "com.eldeno.upperfloor.heart1";
	private static string kProductNameGooglePlayHeart11 = "com.eldeno.upperfloor.heart11";
	private static string kProductNameGooglePlayHeart12 = "com.eldeno.upperfloor.heart12";
	private static string kProductNameGooglePlayHeart13 = "com.eldeno.upperfloor.heart13";
	private static string kProductNameGooglePlayHeart14 = "com.eldeno.upperfloor.heart14";
	private static string kProductNameGooglePlayHeart2 = "com.eldeno.upperfloor.heart2";
	private static string kProductNameGooglePlayHeart3 = "com.eldeno.upperfloor.heart3";
	private static string kProductNameGooglePlayHeart4 = "com.eldeno.upperfloor.heart4";

	// Google Play Store-specific product identifier for the coins purchase.
	private static string kProductNameGooglePlayCoins1 = "com.eldeno.upperfloor.coin1";
	private static string kProductNameGooglePlayCoins2 = "com.eldeno.upperfloor.coin2";
	private static string kProductNameGooglePlayCoins3 = "com.eldeno.upperfloor.coin3";
	private static string kProductNameGooglePlayCoins4 = "com.eldeno.upperfloor.coin4";
	private static string kProductNameGooglePlayCoins5 = "com.eldeno.upperfloor.coin5";
	private static string kProductNameGooglePlayCoins6 = "com.eldeno.upperfloor.coin6";

	//Google Play Store-specific product indentifier for the pack purchase.
	private static string kProductNameGooglePlayPackStart = "com.eldeno.upperfloor.packstart";

	//#endregion

	public GameData data;


	//#region Init

	private static IStoreController m_StoreController;
	/// <summary>
	/// Controller and extension provider are static, so they outlive this instance; IsInitialized
	/// requires both, and they are set only in OnInitialized.
	/// </summary>
	private static IExtensionProvider m_StoreExtensionProvider;
	/// <summary>
	/// Set when a buy starts and cleared by each path that ends one (request failure, purchase
	/// failure, completion, init failure); while it is set the buy methods do nothing.
	/// </summary>
	private bool transactionInProgress;
	/// <summary>
	/// Keeps a second UnityPurchasing.Initialize from starting while one is pending.
	/// </summary>
	private bool initInProgress;
	/// <summary>
	/// Product id waiting for initialization to finish; OnInitialized replays it, and the empty
	/// string means nothing is waiting.
	/// </summary>
	private string tmpProductId;

	void Start()
	{
		this.initInProgress = false;
		this.transactionInProgress = false;
		this.tmpProductId = string.Empty;
		// Keeps this listener object alive across scene changes while store callbacks may still
		// arrive on it.
		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// Stores the requested id before the initialized check, then registers every product and
	/// starts asynchronous initialization, whose result arrives in OnInitialized or
	/// OnInitializeFailed rather than on return.
	/// </summary>
	public void InitializePurchasing(string productId)
	{
		tmpProductId = productId;
		if (IsInitialized ()) {
			return;
		}

		// The standard module selects the store for the running platform; each AddProduct maps one
		// internal id to its Apple and Google store identifiers.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Heart products are registered as NonConsumable, like the starter pack, while the six
		// coin products are Consumable.
		builder.AddProduct(kProductIDHeart1, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart1, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart1, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart11, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart11, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart11, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart12, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart12, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart12, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart13, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart13, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart13, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart14, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart14, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart14, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart2, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart2, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart2, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart3, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart3, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart3, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDHeart4, ProductType.NonConsumable, new IDs
			{
				{ kProductNameAppleHeart4, AppleAppStore.Name },
				{ kProductNameGooglePlayHeart4, GooglePlay.Name }
			});

		builder.AddProduct(kProductIDPackStart, ProductType.NonConsumable, new IDs
			{
				{ kProductNameApplePackStart, AppleAppStore.Name },
				{ kProductNameGooglePlayPackStart, GooglePlay.Name }
			});

		// Consumable products can be bought repeatedly, and each successful purchase reaches
		// ProcessPurchase and grants coins again.
		builder.AddProduct(kProductIDCoins1, ProductType.Consumable, new IDs
			{
				{ kProductNameAppleCoins1, AppleAppStore.Name },
				{ kProductNameGooglePlayCoins1, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDCoins2, ProductType.Consumable, new IDs
			{
				{ kProductNameAppleCoins2, AppleAppStore.Name },
				{ kProductNameGooglePlayCoins2, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDCoins3, ProductType.Consumable, new IDs
			{
				{ kProductNameAppleCoins3, AppleAppStore.Name },
				{ kProductNameGooglePlayCoins3, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDCoins4, ProductType.Consumable, new IDs
			{
				{ kProductNameAppleCoins4, AppleAppStore.Name },
				{ kProductNameGooglePlayCoins4, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDCoins5, ProductType.Consumable, new IDs
			{
				{ kProductNameAppleCoins5, AppleAppStore.Name },
				{ kProductNameGooglePlayCoins5, GooglePlay.Name }
			});
		builder.AddProduct(kProductIDCoins6, ProductType.Consumable, new IDs
			{
				{ kProductNameAppleCoins6, AppleAppStore.Name },
				{ kProductNameGooglePlayCoins6, GooglePlay.Name }
			});

		// Passes this object as the listener; the call returns before the store is ready.
		UnityPurchasing.Initialize (this, builder);
	}


	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void BuyHeart(int id)
	{
		// Only 1 to 4 and 11 to 14 match registered heart products; an id such as 5 or 10, or any
		// call while a transaction is open, is ignored without a log.
		if (this.transactionInProgress == false && ((id > 0 && id <= 4) || (id >= 11 && id <= 14)))
		{
			BuyProductID(kProductIDHeartBase + id);
		}
	}

	public void BuyPack(string id)
	{
		if (this.transactionInProgress == false)
		{
			BuyProductID(kProductIDPackBase + id);
		}
	}

	public void BuyCoins(int id)
	{
		// Ids outside 1 to 6 are ignored, as is any call while a transaction is open.
		if (this.transactionInProgress == false && id > 0 && id <= 6)
		{
			BuyProductID(kProductIDCoinsBase + id);
		}
	}
		
	/// <summary>
	/// Marks the transaction open before branching. Without initialization it parks the id through
	/// InitializePurchasing and leaves the request to OnInitialized; once initialized it purchases
	/// at once.
	/// </summary>
	void BuyProductID(string productId)
	{
		this.transactionInProgress = true;
		if (!IsInitialized () && this.initInProgress == false) {
			this.initInProgress = true;
			InitializePurchasing (productId);
		} else if (this.initInProgress == false)
		{
			ProcessPurchaseRequest (productId);
		}
	}

	/// <summary>
	/// Resolves the id against the store's product list and, if found and purchasable, starts the
	/// store purchase, whose outcome arrives in ProcessPurchase or OnPurchaseFailed. On both
	/// failure branches the flag is cleared here, since no purchase was started.
	/// </summary>
	void ProcessPurchaseRequest(string productId)
	{
		if (IsInitialized ()) {
			// An id registered with no product, such as the empty string left by RestorePurchases,
			// gives null and takes the failure branch.
			Product product = m_StoreController.products.WithID (productId);

			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase (product);
			} else {
				this.transactionInProgress = false;
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		} else {
			this.transactionInProgress = false;
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
		// Clears the parked id on every path so a later initialization does not replay it.
		this.tmpProductId = string.Empty;
	}

	/// <summary>
	/// Restoring needs an initialized store; initialization started here completes asynchronously,
	/// so the check below passes only if the store was ready before the call.
	/// </summary>
	public void RestorePurchases()
	{
		Debug.Log ("test");
		if (!IsInitialized () && this.initInProgress == false) {
			InitializePurchasing (string.Empty);
		}
		if (!IsInitialized ()) {
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log ("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions ((bool result) => {
			
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});

			// Requires an active object tagged "NotifPanel" in the scene, whose
			// NotificationHandling components are closed below.
			NotificationHandling[] notifhand = GameObject.FindGameObjectWithTag ("NotifPanel").GetComponents<NotificationHandling> ();
			// Walks until the first null entry and closes each component that has a non-null
			// successor, so the last one stays open: with three components, indices 0 and 1 get
			// NotifClosed and index 2 does not.
			for (int i = 0; i < notifhand.Length && notifhand[i] != null; ++i) 
			{
				if (i + 1 < notifhand.Length && notifhand[i+1] != null) 
				{
					notifhand[i].NotifClosed ();
				}
			}
		} else {
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	/// <summary>
	/// Saves the static controller and provider, then replays any parked purchase. The replay runs
	/// before initInProgress is reset, and ProcessPurchaseRequest clears the id as well.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// With an empty parked id (the restore path) this logs the not-found failure and clears
		// transactionInProgress.
		ProcessPurchaseRequest (tmpProductId);
		this.tmpProductId = string.Empty;
		this.initInProgress = false;
	}


	/// <summary>
	/// Clears all three pieces of state so the next buy call starts initialization again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);

		this.initInProgress = false;
		this.transactionInProgress = false;
		this.tmpProductId = string.Empty;
	}
	//#endregion
	//#region Purchase
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A heart product has been purchased by this user.
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart1, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Heart1, Heart2, Heart3 and Heart4 refill "coeurs" to 5 when below it: 2 becomes 5,
			// while 5 or more stays unchanged.
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", 5);
			}
		}

		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart11, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				// Heart11 to Heart14 add one heart instead, still gated by the below-5 check: 3
				// becomes 4, and 5 stays 5.
				PlayerPrefs.SetInt ("coeurs", PlayerPrefs.GetInt ("coeurs") + 1);
			}
		}


		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart12, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", PlayerPrefs.GetInt ("coeurs") + 1);
			}
		}


		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart13, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", PlayerPrefs.GetInt ("coeurs") + 1);
			}
		}


		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart14, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", PlayerPrefs.GetInt ("coeurs") + 1);
			}
		}

		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart2, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", 5);
			}
		}


		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart3, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", 5);
			}
		}


		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHeart4, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			if (PlayerPrefs.GetInt ("coeurs") < 5) {
				PlayerPrefs.SetInt ("coeurs", 5);
			}
		}

		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDPackStart, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The pack adds two hearts only when below 4, so 3 becomes 5 and 4 stays 4.
			if (PlayerPrefs.GetInt ("coeurs") < 4) {
				PlayerPrefs.SetInt ("coeurs", PlayerPrefs.GetInt ("coeurs") + 2);
			}

			// The bonus items and the pack's exit animation are granted once; "packbuy" set to 1
			// makes any later call skip them. This branch needs objects tagged "Player" and
			// "FirstPack".
			if (PlayerPrefs.GetInt ("packbuy") == 0) {
				//free item
				GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ().BuyStar (5);
				GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ().BuyMagnet (10);
				GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ().BuyFlask (5);
				GameObject.FindGameObjectWithTag ("FirstPack").GetComponent<Animator> ().Play ("PackDemarrageOut");
				PlayerPrefs.SetInt ("packbuy", 1);
			}
			// Saves immediately so the one-time flag persists even before the save at the end of
			// the method.
			PlayerPrefs.Save ();
		}


		// A coins product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins1, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The consumable item has been successfully purchased, grant this item to the player.
			HeroBehaviour hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
			// Coins1 to Coins6 grant 4000, 22000, 50000, 80000, 120000 and 270000 coins
			// respectively.
			hero.AddCoins (4000);
		}
		// A coins product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins2, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The consumable item has been successfully purchased, grant this item to the player.
			HeroBehaviour hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
			hero.AddCoins (22000);
		}
		// A coins product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins3, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The consumable item has been successfully purchased, grant this item to the player.
			HeroBehaviour hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
			hero.AddCoins (50000);
		}
		// A coins product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins4, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The consumable item has been successfully purchased, grant this item to the player.
			HeroBehaviour hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
			hero.AddCoins (80000);
		}
		// A coins product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins5, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The consumable item has been successfully purchased, grant this item to the player.
			HeroBehaviour hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
			hero.AddCoins (120000);
		}
		// A coins product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins6, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The consumable item has been successfully purchased, grant this item to the player.
			HeroBehaviour hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
			hero.AddCoins (270000);
		}
		// Or ... an unknown product has been purchased by this user.
		else
		{
			// Unknown ids still fall through to the notification and to the Complete result below.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		//display notif

		List<NotificationHandling.NotificationElem> elems = new List <NotificationHandling.NotificationElem>();
		// Two text elements are built from the TextElem prefab, placed 75 units apart (y 50 and
		// -25), and shown together as one notification.
		GameObject displaytext = Instantiate (Resources.Load ("Prefabs/GUI/TextElem") as GameObject);
		displaytext.GetComponent<Text> ().text = "Thank you";
		displaytext.GetComponent<Text> ().fontSize = 96;
		displaytext.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 50, 0);
		elems.Add (new NotificationHandling.NotificationElem (0, displaytext));
		displaytext = Instantiate (Resources.Load ("Prefabs/GUI/TextElem") as GameObject);
		displaytext.GetComponent<Text> ().text = "for your purchase!";
		displaytext.GetComponent<Text> ().fontSize = 96;
		displaytext.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -25, 0);
		elems.Add (new NotificationHandling.NotificationElem (0, displaytext));
		// Shown through data.notifCenter, so the GameData field must be assigned before any
		// purchase is delivered.
		data.notifCenter.NotificationCall (elems, 700, 350, 0, null);

		// Clearing the flag here ends the transaction for every product, recognised or not.
		this.transactionInProgress = false;
		// Saves PlayerPrefs so the heart changes persist.
		PlayerPrefs.Save ();
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	//#endregion

	//#region debugfunction
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

		// Reopens buying after a failed or cancelled purchase; no reward or notification is given.
		this.transactionInProgress = false;
	}


	public bool getPurchaseState()
	{
		// Lets other code poll whether a purchase is still open, for example to keep a buy button
		// disabled.
		return this.transactionInProgress;
	}
	//#endregion
}
