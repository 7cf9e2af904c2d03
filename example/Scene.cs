// The host's part of the scenes: builds scene 0 (the intro) and scene 1 (the game) with the
// objects, names, tags and inspector fields the scripts look up, as the Unity scenes would.
// Shared by the example and the tests.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scripts find one another by name, tag and these inspector fields, so the names and tags here
/// must match their lookups. The build order also matters: Settings looks up the "screenshot" tag,
/// which Game creates earlier in the same build.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Sizes every per-character array in Game: sprites, ids, names, both info texts and prices.
	/// </summary>
	public const int CharacterCount = 100;
	/// <summary>
	/// Filled in cycles into the 105 world entries. For example, World[10] = Worlds[10 % 9] =
	/// "Castlemania".
	/// </summary>
	public static readonly string[] Worlds = { "Himalaya", "Castlemania", "Bamboo Forest", "Deep Ocean", "From Russia With Love", "Old Temple", "Candy And Sugar", "Gold Rush", "Halloween" };

	/// <summary>Hooks the builder to SceneManager.LoadScene and builds the scene asked for.</summary>
	public static void Start(int index)
	{
		// Engine.BuildScene is set before the first build, so any later scene load goes through
		// the same builder.
		Engine.BuildScene = Build;
		Build(index);
	}

	public static void Build(int index)
	{
		// Index 0 builds the intro and every other index builds the game. For example, both 1 and
		// 3 give Game.
		Engine.Load(() => { if (index == 0) Intro(); else Game(); });
	}

	/// <summary>
	/// Tag and parent are set before SetActive. An object asked for as inactive is therefore
	/// already inactive when callers add their components to it.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		// With worldPositionStays false, the child's local position, rotation and scale are kept
		// relative to its new parent.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A panel is an outer object holding PanelHandling, with "&lt;name&gt;Content" as its first
	/// child. Callers reach that child with transform.GetChild(0), so it must always be created
	/// before anything else is parented to the panel.
	/// </summary>
	static PanelHandling Panel(string name, GameObject parent, bool open)
	{
		GameObject g = Obj(name, parent);
		Obj(name + "Content", g);
		PanelHandling p = g.AddComponent<PanelHandling>();
		// Only the flag is set here; the Content child itself is left active.
		p.isActive = open;
		return p;
	}

	static void Intro()
	{
		// The intro layers a logo, a background and a filter on one canvas.
		GameObject canvas = Obj("IntroCanvas");
		canvas.AddComponent<Canvas>();
		Obj("Logo", canvas, "LogoCB").AddComponent<Image>();
		Obj("Background", canvas, "background").AddComponent<Image>();
		GameObject filter = Obj("Filter", canvas);
		Image filterImage = filter.AddComponent<Image>();
		// The filter starts as fully transparent black (alpha 0).
		filterImage.color = new Color(0, 0, 0, 0);
		filter.AddComponent<Animator>();
		// The title text sits under the filter and starts hidden. The separate "Title" object is
		// the one FilterBehaviour receives.
		Label("TitleText", filter, "Title").gameObject.SetActive(false);
		FilterBehaviour fb = filter.AddComponent<FilterBehaviour>();
		fb.filter = filterImage;
		fb.title = Obj("Title", canvas);
		GameObject intro = Obj("Intro");
		// introHandler gets the FilterBehaviour built above, so the filter must exist before the
		// Intro object is made.
		intro.AddComponent<introHandler>().script = fb;
		intro.AddComponent<IntroductionScreen>();
		intro.AddComponent<VideoHandler>();
	}

	static void Game()
	{
		GameObject data = Obj("DATA", null, "DATA");
		GameData gameData = data.AddComponent<GameData>();
		GameObject iap = Obj("IAP", null, "IAP");
		IAPManager iapManager = iap.AddComponent<IAPManager>();
		// GameData and IAPManager hold references to each other. Both are assigned here, before
		// either can be used.
		iapManager.data = gameData;
		gameData.IAPHandling = iapManager;

		// The character selection block holds the per-character tables.
		GameObject charaselect = Obj("CharaSelect", null, "charaselect");
		GameObject block = Obj("CharaSelectBlock", charaselect);
		GameObject charaCanvas = Obj("CharacterSelectionCanvas", block);
		Change_Character_Image infos = charaCanvas.AddComponent<Change_Character_Image>();
		infos.Number_Of_Characters = CharacterCount;
		// All the per-character arrays get the same length, CharacterCount, so one index refers to
		// the same character in each.
		infos.loaded_sprites = new Sprite[CharacterCount];
		infos.Characters_ID = new int[CharacterCount];
		infos.Characters_Name = new string[CharacterCount];
		infos.Characters_Info = new string[CharacterCount];
		infos.Characters_Info2 = new string[CharacterCount];
		infos.Price = new int[CharacterCount];
		// World is sized 105 on its own, and its fill loop below runs over its own Length rather
		// than CharacterCount.
		infos.World = new string[105];
		// Loads the twelve sprites "GFX/Fonds/fond0" through "fond11", in order.
		infos.fond_monde = Enumerable.Range(0, 12).Select(i => Resources.Load<Sprite>("GFX/Fonds/fond" + i)).ToArray();
		for (int i = 0; i < infos.World.Length; i++) infos.World[i] = Worlds[i % Worlds.Length];
		// Price gives 500 to indexes 2 to 25 and 0 to every other index. For example, 1 and 26
		// cost 0, while 2 and 25 cost 500.
		for (int i = 0; i < CharacterCount; i++)
		{
			infos.Characters_Name[i] = "Character " + i;
			infos.Characters_Info[i] = "";
			infos.Characters_Info2[i] = "";
			// The characters a score unlocks can also be bought.
			infos.Price[i] = i >= 2 && i <= 25 ? 500 : 0;
		}
		// Window sits on the CharaSelect root. Its GetChild(0) is CharaSelectBlock, the first
		// child created above, and that is what the rocket's CharPanel later receives.
		infos.Window = charaselect.AddComponent<PanelHandling>();

		// The hero template is tagged "Player", put on layer 9 and started at y 0.5.
		GameObject hero = Obj("HeroTemplate", null, "Player");
		hero.layer = 9;
		hero.transform.position = new Vector3(0, 0.5f, 0);
		Obj("hero1", hero).AddComponent<SpriteRenderer>();
		GameObject wheel = Obj("Wheel", hero);
		wheel.AddComponent<Wheel>().SpinSpeed = 10;
		Obj("wheel R", wheel).AddComponent<SpriteRenderer>();
		Obj("wheel L", wheel).AddComponent<SpriteRenderer>();
		// The magnet particles start inactive under the hero.
		GameObject magnet = Obj("MagnetParticles", hero, null, false);
		magnet.AddComponent<ParticleSystem>();
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<BoxCollider2D>();
		hero.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/sons_mort");
		hero.AddComponent<Animator>();
		// The hero script gets its speed, its magnet particles, the teleport particle prefab and
		// the character tables built above.
		HeroBehaviour heroScript = hero.AddComponent<HeroBehaviour>();
		heroScript.Heros_Speed = 0.05f;
		heroScript.magnetParticles = magnet;
		heroScript.Tp_Particls = Resources.Load<GameObject>("Prefabs/TpParticles");
		heroScript.Infos_Handler = infos;
		// The hint object is created inactive, with the "FirstMes" tag and an animated child of
		// the same name.
		GameObject firstMes = Obj("FirstMesHint", null, "FirstMes", false);
		Obj("FirstMes", firstMes).AddComponent<Animator>();
		heroScript.FirstMes = firstMes;

		GameObject notifPanel = Obj("NotifPanel", null, "NotifPanel");
		notifPanel.AddComponent<RectTransform>();
		GameObject notifBlock = Obj("NotifBlock", notifPanel);
		notifBlock.AddComponent<RectTransform>();
		GameObject notifFilter = Obj("NotifFilter", notifPanel, null, false);
		notifFilter.AddComponent<Image>();
		// NotificationHandling gets the block and the filter. The filter starts inactive.
		NotificationHandling notif = notifPanel.AddComponent<NotificationHandling>();
		notif.notifBlock = notifBlock;
		notif.notifFilter = notifFilter;

		GameObject generator = Obj("PrefabGenerator", null, "levelgenerator");
		// The level maker sits on the object tagged "levelgenerator", which is the tag Program
		// uses to find it.
		generator.AddComponent<LevelMaker>().rocket_animation = Resources.Load<GameObject>("Prefabs/Rocket/RocketAnimation");

		GameObject cam = Obj("MainCamera", null, "MainCamera");
		// The camera is placed at z -10 and y 1. It carries a trigger BoxCollider2D.
		cam.transform.position = new Vector3(0, 1, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<BoxCollider2D>().isTrigger = true;
		cam.AddComponent<CameraBehaviour>();

		// The object tagged "screenshot" must exist before Settings runs, because ShareBehaviour
		// finds its SharePicture by that tag.
		Obj("Screenshot", null, "screenshot").AddComponent<SharePicture>();

		GameObject gui = Obj("GUI", null, "GUI");
		// Canvas is added first because it gives the object a RectTransform, and the cast on the
		// next line needs one.
		gui.AddComponent<Canvas>();
		((RectTransform)gui.transform).sizeDelta = new Vector2(1080, 1920);
		gui.AddComponent<GUIInfoDisplayer>().canvas = gui.GetComponent<Canvas>();
		Label("Score", gui).gameObject.AddComponent<Score>();
		// TopScore starts with the text "Best ".
		Label("TopScore", gui, "Best ").gameObject.AddComponent<TopScore>();
		Label("Coins", gui).gameObject.AddComponent<CoinBoard>();
		GameObject hearts = Obj("Hearts", gui);
		// The empty-heart object starts inactive under the GUI, not under Hearts.
		hearts.AddComponent<HeartGUIHandling>().heartEmpty = Obj("HeartEmpty", gui, null, false);
		GameObject badges = Obj("Badges", gui);
		// Three badge objects, Badge0 to Badge2, are created inactive and handed over as one
		// array.
		badges.AddComponent<Apparition_Ecusson>().sprites = Enumerable.Range(0, 3).Select(i => Obj("Badge" + i, badges, null, false)).ToArray();

		GameObject layout = Obj("IGLayoutCanvas");
		layout.AddComponent<Canvas>();
		GameObject titlePanel = Obj("TitlePanel", layout);
		// The title panel starts open.
		titlePanel.AddComponent<PanelHandling>().isActive = true;
		GameObject titleBlock = Obj("TitleBlock", titlePanel);
		titleBlock.AddComponent<Animator>();
		TitleHandling title = titleBlock.AddComponent<TitleHandling>();
		title.title = Obj("Title", titleBlock);
		title.title.AddComponent<Image>();
		GameObject titleFilter = Obj("TitleFilter", titleBlock);
		// The title filter starts as transparent white.
		titleFilter.AddComponent<Image>().color = new Color(1, 1, 1, 0);
		titleFilter.AddComponent<Animator>();
		title.filter = titleFilter;
		GameObject filterCopy = Obj("FilterCopy", titleBlock);
		filterCopy.AddComponent<Image>();
		filterCopy.AddComponent<Set_Filter_Alpha>();
		// The tutorial arrow starts inactive, with its own Animator.
		title.tmp = Obj("FlecheTuto", layout, null, false);
		title.tmp.AddComponent<Animator>();
		title.tmp.AddComponent<FlecheTuto>();
		// The title's entry clip has played: it sets its animated field at its end.
		title.titleInPosition = true;
		GameObject hint = Obj("FirstTimeMessage", layout);
		// The first-time hint's child starts inactive.
		hint.AddComponent<MessageFirstTime>().tmp = Obj("Hint", hint, null, false);
		Obj("TutoLock", layout).AddComponent<TutoLockScript>();

		// Only MainMenu and PreGame start open. The in-game buttons, pause, shop and settings
		// start closed.
		PanelHandling mainMenu = Panel("MainMenu", layout, true);
		PanelHandling preGame = Panel("PreGame", layout, true);
		PanelHandling inGame = Panel("IGButtons", layout, false);
		PanelHandling pause = Panel("PausePanel", layout, false);
		PanelHandling shop = Panel("ShopPanel", layout, false);
		PanelHandling settings = Panel("SettingsPanel", layout, false);
		// Tagged "settings" so that it can be found by tag.
		settings.gameObject.tag = "settings";
		// The in-game buttons: star, magnet and flask with their counts.
		GameObject inGameContent = inGame.transform.GetChild(0).gameObject;
		GameObject starButton = Obj("StarButton", inGameContent);
		StarConsumableButton star = starButton.AddComponent<StarConsumableButton>();
		star.nbStar = Label("Count", starButton);
		// Each consumable button runs its script's Call, and its count label is a child "Count".
		starButton.AddComponent<Button>().onClick.AddListener(star.Call);
		GameObject magnetButton = Obj("MagnetButton", inGameContent);
		MagnetBehaviour magnetUse = magnetButton.AddComponent<MagnetBehaviour>();
		magnetUse.nbMagnet = Label("Count", magnetButton);
		magnetUse.audioElem = magnetButton.AddComponent<AudioSource>();
		magnetUse.audioElem.clip = Resources.Load<AudioClip>("SFX/magnet");
		magnetButton.AddComponent<Button>().onClick.AddListener(magnetUse.Call);
		GameObject flaskButton = Obj("FlaskButton", inGameContent);
		FlaskButton flask = flaskButton.AddComponent<FlaskButton>();
		// The flask button uses the hearts GUI and the shop panel. FlaskBoard shares its object
		// and writes to its own "Count" label.
		flask.heartSystem = hearts.GetComponent<HeartGUIHandling>();
		flask.shopPanel = shop;
		flaskButton.AddComponent<Button>().onClick.AddListener(flask.Call);
		FlaskBoard flaskBoard = flaskButton.AddComponent<FlaskBoard>();
		flaskBoard.text = Label("Count", flaskButton);

		// The shop: the stock and the coin prices of the consumables.
		GameObject shopContent = shop.transform.GetChild(0).gameObject;
		// The stock view has three labels, one each for flasks, stars and magnets.
		StockInformation stock = Obj("Stock", shopContent).AddComponent<StockInformation>();
		stock.flaskText = Label("Flasks", stock.gameObject);
		stock.starText = Label("Stars", stock.gameObject);
		stock.magnetText = Label("Magnets", stock.gameObject);
		// Each shop item sells 3 units: flasks for 300, magnets for 200 and stars for 250.
		GameObject buyFlask = Obj("BuyFlask", shopContent);
		BuyFlask flasks = buyFlask.AddComponent<BuyFlask>();
		(flasks.quantity, flasks.price) = (3, 300);
		buyFlask.AddComponent<Button>().onClick.AddListener(flasks.Call);
		GameObject buyMagnet = Obj("BuyMagnet", shopContent);
		BuyMagnet magnets = buyMagnet.AddComponent<BuyMagnet>();
		(magnets.quantity, magnets.price) = (3, 200);
		buyMagnet.AddComponent<Button>().onClick.AddListener(magnets.Call);
		GameObject buyStar = Obj("BuyStar", shopContent);
		BuyStar stars = buyStar.AddComponent<BuyStar>();
		(stars.quantity, stars.price) = (3, 250);
		buyStar.AddComponent<Button>().onClick.AddListener(stars.Call);

		// The store: heart bundles for the missing hearts, one more heart, coin packs, restore, and
		// the lock shown while a purchase is pending.
		PanelHandling lockPanel = Panel("LockPanel", layout, false);
		// LockWhilePurchase sits on the lock's Content child, and pan refers back to the outer
		// lock panel.
		lockPanel.transform.GetChild(0).gameObject.AddComponent<LockWhilePurchase>().pan = lockPanel;
		BuyAllHeartsButton bundles = Obj("HeartBundles", shopContent).AddComponent<BuyAllHeartsButton>();
		bundles.buttonList = new System.Collections.Generic.List<GameObject>();
		// Four bundles give 1 to 4 hearts. Each bundle is both a store button and an entry in
		// buttonList.
		for (int i = 1; i <= 4; i++)
		{
			BuyHeartBundleButton bundle = Obj("Bundle" + i, bundles.gameObject).AddComponent<BuyHeartBundleButton>();
			bundle.BundleNbOfHearts = i;
			StoreButton(bundle.gameObject, bundle.BuyHeart, lockPanel);
			bundles.buttonList.Add(bundle.gameObject);
		}
		GameObject buyHeart = Obj("BuyHeart", shopContent);
		StoreButton(buyHeart, buyHeart.AddComponent<BuyHeartButton>().BuyHeart, lockPanel);
		// The sold-out object starts inactive and is handed to ShopHandling on the shop content.
		GameObject soldOut = Obj("SoldOut", shopContent, null, false);
		soldOut.AddComponent<SoldOutFilter>();
		shopContent.AddComponent<ShopHandling>().SoldOutFilter = soldOut;
		ShopReceptacleDisplay receptacles = Obj("Receptacles", shopContent).AddComponent<ShopReceptacleDisplay>();
		// Five receptacle objects, Receptacle0 to Receptacle4, are created.
		receptacles.receptacleList = Enumerable.Range(0, 5).Select(i => Obj("Receptacle" + i, receptacles.gameObject)).ToList();
		// The coin packs use tiers 1 through 6, and each one is a store button.
		for (int i = 1; i <= 6; i++)
		{
			BuyCoinPack pack = Obj("CoinPack" + i, shopContent).AddComponent<BuyCoinPack>();
			pack.coinTier = i;
			StoreButton(pack.gameObject, pack.BuyCoins, lockPanel);
		}
		GameObject shopBack = Obj("ShopBack", shopContent);
		shopBack.AddComponent<Button>();
		// Its Rocket field is assigned further down, once the rocket row exists.
		BackButton shopBackScript = shopBack.AddComponent<BackButton>();
		GameObject restore = Obj("Restore", shopContent);
		restore.AddComponent<Button>();
		restore.AddComponent<RestoreButton>();
		GameObject firstPack = Obj("FirstPack", layout, "FirstPack");
		firstPack.AddComponent<Animator>();
		// The first-time pack is tagged "FirstPack", with buy and out buttons as children.
		firstPack.AddComponent<FirstTimePack>();
		GameObject packBuy = Obj("PackBuy", firstPack);
		packBuy.AddComponent<Button>();
		packBuy.AddComponent<FirstPackBuy>();
		GameObject packOut = Obj("PackOut", firstPack);
		packOut.AddComponent<Button>();
		packOut.AddComponent<FirstPackButtonOut>();

		PauseButton pauseButton = pause.gameObject.AddComponent<PauseButton>();
		pauseButton.title = title;
		pauseButton.panel = pause;
		GameObject pauseContent = pause.transform.GetChild(0).gameObject;
		// Both the "Pause" button and the hidden "Paused" button run PauseHandler.
		Obj("Pause", pauseContent).AddComponent<Button>().onClick.AddListener(pauseButton.PauseHandler);
		pauseButton.myButton = Obj("Paused", pauseContent, null, false).AddComponent<Button>();
		pauseButton.myButton.onClick.AddListener(pauseButton.PauseHandler);
		// The timer starts inactive and carries a Text with its script.
		pauseButton.timer = Obj("PauseTimer", pauseContent, null, false);
		pauseButton.timer.AddComponent<Text>();
		pauseButton.timer.AddComponent<Pause_Timer_text>();

		// The rocket row: the main button and the two others it opens.
		GameObject row = Obj("RocketRow", layout);
		// The main rocket starts active, and its Click area runs selection.
		Rocket_Buttons rocket = RocketButton<Rocket_Buttons>("RocketButton", row, true, notif, r => r.selection);
		// Each panel field receives a panel's Content child, reached through GetChild(0).
		rocket.ShopPanel = shop.transform.GetChild(0).gameObject;
		rocket.CharPanel = infos.Window.transform.GetChild(0).gameObject;
		rocket.SettPanel = settings.transform.GetChild(0).gameObject;
		// The default button starts inactive.
		rocket.button_default = Obj("Default", rocket.gameObject, null, false);
		rocket.speed = 0.05f;
		// The two other rockets start inactive, and their Click areas run Activate_notif.
		Other_Rocket_Buttons second = RocketButton<Other_Rocket_Buttons>("Rocket2", row, false, notif, r => r.Activate_notif);
		Other_Rocket_Buttons third = RocketButton<Other_Rocket_Buttons>("Rocket3", row, false, notif, r => r.Activate_notif);
		GameObject[] buttons = { rocket.gameObject, second.gameObject, third.gameObject };
		// The main rocket and both others receive this same array instance, so a change to one
		// element is seen by all three.
		rocket.Buttons = buttons;
		// The doors close on the launch; their clip ends on Activation_Rocket.Activate_Rocket.
		GameObject doors = Obj("RocketDoors", layout);
		Animator launch = doors.AddComponent<Animator>();
		Doors_Image doorsImage = doors.AddComponent<Doors_Image>();
		// Loads six sprites in the order porte1_g, porte1_d, porte2_g, porte2_d, porte3_g,
		// porte3_d. For example, i = 3 gives 3 / 2 + 1 = 2 and the odd suffix "_d".
		doorsImage.Doors_Sprites = Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("GFX/GUI/porte" + (i / 2 + 1) + (i % 2 == 0 ? "_g" : "_d"))).ToArray();
		Obj("DoorLeft", doors).AddComponent<SpriteRenderer>();
		Obj("DoorRight", doors).AddComponent<SpriteRenderer>();
		doors.AddComponent<Activation_Rocket>();
		GameObject rocketFilter = Obj("RocketFilter", layout, null, false);
		// The rocket filter starts inactive and shares the notification filter object.
		rocketFilter.AddComponent<Rocket_Filter>().notifFilter = notif.notifFilter;
		(rocket.script, rocket.launch, rocket.value, rocket.Scroll_panel) = (doorsImage, launch, 3, mainMenu);
		// Assigned here because the rocket has only just been created.
		shopBackScript.Rocket = rocket;
		// Rocket2 gets value 1 and Rocket3 gets value 2. Each receives new palier (400, 800) and
		// price (2500, 5000) arrays of its own, while both list the pair in Buttons_script and
		// point back to the main rocket.
		foreach (var (other, value) in new[] { (second, 1), (third, 2) })
		{
			other.value = value;
			other.palier = new[] { 400, 800 };
			other.price = new[] { 2500, 5000 };
			other.Buttons = buttons;
			(other.script, other.launch, other.Filter) = (doorsImage, launch, rocketFilter);
			other.Buttons_script = new[] { second, third };
			other.Button_script = rocket;
			other.speed = 0.05f;
			other.back_speed = 4;
		}

		GameObject activate = Obj("ActivateButton", layout);
		// The jump button receives the three interfaces, the title, the pause panel and both
		// rockets. Its rocket is Rocket2 only.
		JumpButton jump = activate.AddComponent<JumpButton>();
		jump.IGUserInterface = inGame.gameObject;
		jump.MainMenuInterface = mainMenu.gameObject;
		jump.PreIGUInterface = preGame.gameObject;
		jump.TitleInterface = title;
		jump.pausePanel = pause;
		jump.IGButton = inGame;
		jump.rocket = second;
		jump.button_rocket = rocket;

		PanelHandling gameOverPanel = Panel("GameOverPanel", layout, false);
		GameObject gameOver = Obj("GameOver", layout);
		gameOver.AddComponent<Animator>();
		// The game over receives the hero template, its panel, the title and the notifications.
		GameOverBehaviour over = gameOver.AddComponent<GameOverBehaviour>();
		over.heroTemplate = hero;
		over.panel = gameOverPanel;
		over.titleInterface = title;
		over.notif = notif;
		// The retry, ads and retry panels all go under the game-over panel's Content child.
		GameObject content = gameOverPanel.transform.GetChild(0).gameObject;
		Button retry = Obj("Retry", content).AddComponent<Button>();
		retry.onClick.AddListener(over.Retry);
		// The rewarded video for coins, offered again a minute after one is watched.
		PanelHandling pubPanel = Panel("PubPanel", content, true);
		// Within the ads screen, the offer button runs ShowRewardedAd. The "NoAd" object starts
		// inactive.
		GameObject adsScreen = Obj("Ads", pubPanel.transform.GetChild(0).gameObject);
		GameOverAds ads = adsScreen.AddComponent<GameOverAds>();
		ads.toSwitch = Obj("AdOffer", adsScreen);
		ads.toSwitch.AddComponent<Button>().onClick.AddListener(ads.ShowRewardedAd);
		GameObject earned = Obj("AdsEarned", adsScreen);
		earned.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/UF_cadeau_box_ouverture_piece");
		earned.AddComponent<GameOverAdsEarned>();
		ads.toAttachTo = Obj("CoinsHolder", earned);
		ads.toDisplayIfWrong = Obj("NoAd", adsScreen, null, false);
		PubPanelHandling pubHandling = pubPanel.gameObject.AddComponent<PubPanelHandling>();
		(pubHandling.panel, pubHandling.ads) = (pubPanel, ads);
		pubPanel.gameObject.AddComponent<AudioSource>();
		// The pub panel carries both PubPanelHandling and PubPanelBehaviour, and both use the same
		// GameOverAds.
		pubPanel.gameObject.AddComponent<PubPanelBehaviour>().adsScreen = ads;
		// From floor 25 the retry panel: a heart retry, or else a coin or an ad retry.
		PanelHandling retryPanel = Panel("RetryPanel", content, false);
		retryPanel.gameObject.AddComponent<AudioSource>();
		// The retry panel starts closed, and its behaviour is given the panel itself.
		retryPanel.gameObject.AddComponent<RetryPanelBehaviour>().panel = retryPanel;
		GameObject retries = retryPanel.transform.GetChild(0).gameObject;
		retries.AddComponent<RetryPanelHandling>();
		// No listener is added to this Button here.
		GameObject heartRetry = Obj("HeartRetry", retries);
		heartRetry.AddComponent<Button>();
		heartRetry.AddComponent<AudioSource>();
		heartRetry.AddComponent<GameOverHeartButton>();
		GameObject otherRetry = Obj("OtherRetry", retries);
		// RetryCoin sits on OtherRetry, and the CoinRetry child button runs its Call.
		Obj("CoinRetry", otherRetry).AddComponent<Button>().onClick.AddListener(otherRetry.AddComponent<RetryCoin>().Call);
		GameOverAdsRetry adRetry = otherRetry.AddComponent<GameOverAdsRetry>();
		// The ads filter starts inactive under the layout.
		adRetry.filterOff = Obj("AdsFilter", layout, null, false);
		Obj("AdRetry", otherRetry).AddComponent<Button>().onClick.AddListener(adRetry.Call);

		// Runs after everything above, since Settings looks up the screenshot object by its tag.
		Carousel(charaCanvas, infos, title, shop, layout);
		Settings(settings, mainMenu.transform.GetChild(0).gameObject, content, layout);
		// The main menu's Shop button toggles the shop panel's Content child.
		Obj("Shop", mainMenu.transform.GetChild(0).gameObject).AddComponent<Button>().onClick.AddListener(shop.switchChildActive);
		// The settings and the characters close as the shop does, bringing the rocket row back.
		foreach (var (back, panel) in new[] { ("SettingsBack", settings.transform.GetChild(0).gameObject), ("CharactersBack", block) })
		{
			// Each back button gets its BackButton script pointed at the main rocket.
			GameObject backButton = Obj(back, panel);
			backButton.AddComponent<Button>();
			backButton.AddComponent<BackButton>().Rocket = rocket;
		}
		GiftBox(mainMenu.transform.GetChild(0).gameObject, layout);
	}

	/// <summary>
	/// The character selection: five slots in a looping carousel, the name, info, world and price
	/// texts, the buy, lock and select buttons, the new-characters chip and the elevator screen.
	/// </summary>
	static void Carousel(GameObject canvas, Change_Character_Image infos, TitleHandling title, PanelHandling shop, GameObject layout)
	{
		// The parent of the canvas is CharaSelectBlock.
		GameObject block = canvas.transform.parent.gameObject;
		Obj("background", block).AddComponent<Image>();
		GameObject carousel = Obj("Carousel", canvas);
		GameObject scroll = Obj("ScrollPanel", carousel);
		scroll.AddComponent<RectTransform>();
		Obj("First_pos", scroll).AddComponent<RectTransform>();
		GameObject slots = Obj("Slots", scroll);
		CharacterSelector_2D_Crossy selector = canvas.AddComponent<CharacterSelector_2D_Crossy>();
		canvas.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/tick");
		selector.m_ScrollPanel = (RectTransform)scroll.transform;
		selector.m_Center = Obj("Center", carousel).AddComponent<RectTransform>();
		selector.m_Characters = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = Obj("Player" + i, slots);
			// Slots are spaced 1.3268 apart around the middle one. For example, i = 0 gives x
			// -2.6536, i = 2 gives 0 and i = 4 gives 2.6536.
			slot.AddComponent<RectTransform>().anchoredPosition = new Vector2(1.3268f * (i - 2), 0);
			GameObject wheels = Obj("Wheels", slot);
			// Slot i shows sprite hero(i+1), so hero1 through hero5.
			Obj("Hero", wheels).AddComponent<Image>().sprite = Resources.Load<Sprite>("GFX/Personnages/hero" + (i + 1));
			Obj("wheel", wheels).AddComponent<Image>();
			Obj("wheel_2", wheels).AddComponent<Image>();
			// Slot i gets id and image_id i + 1, plus the shop panel and the character tables.
			SelectableCharacter chara = slot.AddComponent<SelectableCharacter>();
			(chara.id, chara.image_id, chara.shopWindow, chara.Infos_Handler) = (i + 1, i + 1, shop, infos);
			slot.AddComponent<Scroll_loop>();
			selector.m_Characters[i] = slot;
		}
		for (int i = 0; i < 5; i++)
		{
			// The neighbours wrap around into a ring. Slot 0 has slot 4 on its left, and slot 4
			// has slot 0 on its right.
			Scroll_loop loop = selector.m_Characters[i].GetComponent<Scroll_loop>();
			loop.neigh_left = selector.m_Characters[(i + 4) % 5].GetComponent<Scroll_loop>();
			loop.neigh_right = selector.m_Characters[(i + 1) % 5].GetComponent<Scroll_loop>();
		}
		selector.m_CharacterNameText = Label("Name", canvas);
		selector.m_CharacterInfoText = Label("Info", canvas);
		selector.m_CharacterWorldTextBase = Label("WorldBase", canvas);
		selector.m_CharacterWorldText = Label("World", canvas);
		selector.titleInterface = title;
		// The lock and buy buttons start inactive, and the price label sits inside the buy button.
		selector.lockButton = Obj("Lock", canvas, null, false);
		selector.buyButton = Obj("BuyChara", canvas, null, false);
		selector.buttonPriceDisplay = Label("Price", selector.buyButton);
		BuyCharaButton buy = selector.buyButton.AddComponent<BuyCharaButton>();
		buy.charaSelect = selector;
		selector.buyButton.AddComponent<Button>().onClick.AddListener(buy.Call);
		Obj("Select", canvas).AddComponent<Button>().onClick.AddListener(selector.SelectCurrentCharacter);
		GameObject open = Obj("CharacterSelect", layout);
		open.AddComponent<Button>();
		open.AddComponent<CharacterSelectButton>();
		GameObject chip = Obj("NewCharaChip", open);
		NewCharaChip newChara = chip.AddComponent<NewCharaChip>();
		newChara.amount = Label("Amount", chip);
		chip.AddComponent<Button>().onClick.AddListener(newChara.OnClick);
		// CharaData starts with id 1.
		Obj("CharaData", canvas).AddComponent<CharaData>().id = 1;

		// The elevator: for its price a random character behind the doors; its panel lights up
		// while the coins are enough.
		GameObject elevatorContent = Obj("Elevator", canvas);
		// The elevator panel starts closed.
		PanelHandling elevator = Panel("ElevatorPanel", elevatorContent, false);
		elevator.gameObject.AddComponent<ElevatorPanelHandling>().panel = elevator;
		GameObject cabin = Obj("Cabin", elevatorContent);
		cabin.AddComponent<Animator>();
		GameObject doors = Obj("Doors", cabin);
		doors.AddComponent<ElevatorDoorHandling>().elevatorNeedle = Obj("Needle", cabin).AddComponent<Image>();
		PanelHandling got = Panel("GetCharacterPanel", canvas, false);
		// The call is the panel's picture: a tap on it reaches the panel's button, and there is
		// nothing to tap while the panel is hidden.
		Obj("ElevatorCall", elevator.transform.GetChild(0).gameObject).AddComponent<Image>();
		// The Button, audio and HeroGenerate go on the outer elevator panel object, not on its
		// Content child.
		GameObject call = elevator.gameObject;
		call.AddComponent<Button>();
		call.AddComponent<AudioSource>();
		HeroGenerate generate = call.AddComponent<HeroGenerate>();
		generate.lootedCharacter = Obj("Looted", cabin).AddComponent<Image>();
		(generate.doors, generate.getCharacterScreen) = (doors, got);
		GameObject gotScreen = Obj("GetCharacterScreen", got.transform.GetChild(0).gameObject);
		gotScreen.AddComponent<Animator>();
		gotScreen.AddComponent<AudioSource>();
		getCharacterBehaviour gotten = gotScreen.AddComponent<getCharacterBehaviour>();
		(gotten.data, gotten.title, gotten.charaSelect) = (generate, title, selector);
		gotten.CharacterGet = Obj("Character", gotScreen).AddComponent<Image>();
		gotten.CharacterName = Label("CharacterName", gotScreen);
		// The back button lives in the get-character panel's Content child.
		generate.BackButton = Obj("ElevatorBack", got.transform.GetChild(0).gameObject);
		// Listeners run in the order they are added: the panel toggles first, then the doors
		// close, then the animation resets.
		Button back = generate.BackButton.AddComponent<Button>();
		back.onClick.AddListener(got.switchChildActive);
		back.onClick.AddListener(doors.GetComponent<ElevatorDoorHandling>().CloseDoor);
		back.onClick.AddListener(gotten.resetAnim);
		// "Take" runs loadCharacter.
		Obj("Take", gotScreen).AddComponent<Button>().onClick.AddListener(gotten.loadCharacter);
	}

	/// <summary>
	/// The gift box on the main menu (its countdown, or the box once the time has come), the gift
	/// panel it opens with the box to tap, and the reward screen.
	/// </summary>
	static void GiftBox(GameObject menu, GameObject layout)
	{
		// The gift panel starts closed. Inside it, the box screen starts open and the reward panel
		// starts closed.
		PanelHandling giftPanel = Panel("GiftPanel", layout, false);
		GiftPanelBehaviour giftPanelScript = giftPanel.gameObject.AddComponent<GiftPanelBehaviour>();
		giftPanel.gameObject.AddComponent<Animator>();
		GameObject giftContent = giftPanel.transform.GetChild(0).gameObject;
		PanelHandling boxScreen = Panel("BoxScreen", giftContent, true);
		GameObject boxContent = boxScreen.transform.GetChild(0).gameObject;
		GiftBoxHandler handler = boxContent.AddComponent<GiftBoxHandler>();
		GameObject box = Obj("Box", boxContent);
		box.AddComponent<Animator>();
		box.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/UF_cadeau_box_ouverture");
		GiftOpenBehaviour open = box.AddComponent<GiftOpenBehaviour>();
		// A tap on the box runs GiftOpenBehaviour.Call.
		box.AddComponent<Button>().onClick.AddListener(open.Call);
		PanelHandling rewardPanel = Panel("RewardPanel", giftContent, false);
		getGiftHandler rewardHandler = rewardPanel.gameObject.AddComponent<getGiftHandler>();
		GameObject rewardContent = rewardPanel.transform.GetChild(0).gameObject;
		GameObject rewardScreen = Obj("RewardScreen", rewardContent);
		rewardScreen.AddComponent<AudioSource>();
		GetGiftScreenBehaviour reward = rewardScreen.AddComponent<GetGiftScreenBehaviour>();
		reward.anim = rewardScreen.AddComponent<Animator>();
		reward.amount = Label("Amount", rewardScreen);
		reward.gift = Obj("Gift", rewardScreen).AddComponent<Image>();
		reward.toMove = Obj("AmountHolder", rewardScreen);
		reward.toMove.AddComponent<RectTransform>();
		reward.toAttachTo = Obj("Coins", rewardScreen);
		(reward.BoxPanel, reward.GiftPanel) = (boxScreen, giftPanelScript);
		Obj("CoinBurst", rewardScreen).AddComponent<GetGiftAnimation>();
		(rewardHandler.panel, rewardHandler.toActivate) = (rewardPanel, reward);
		(open.BoxScreen, open.RewardScreen, open.handler) = (boxScreen, rewardHandler, handler);
		// The gift panel script holds the outer panel and both inner panels.
		giftPanelScript.panels = new[] { giftPanel, rewardPanel, boxScreen };

		GameObject giftBox = Obj("GiftBox", menu);
		giftBox.AddComponent<AudioSource>();
		GiftBoxBehaviour boxScript = giftBox.AddComponent<GiftBoxBehaviour>();
		boxScript.giftPanel = giftPanel;
		// At build time the box is hidden and the countdown panel is open.
		boxScript.giftbox = Panel("GiftBoxShown", giftBox, false);
		GameObject waiting = boxScript.giftbox.transform.GetChild(0).gameObject;
		boxScript.boxAnim = waiting.AddComponent<Animator>();
		boxScript.giftButton = waiting.AddComponent<Button>();
		// The waiting box's button toggles the gift panel's Content child.
		boxScript.giftButton.onClick.AddListener(giftPanel.switchChildActive);
		boxScript.timeText = Panel("GiftTime", giftBox, true);
		Label("Countdown", boxScript.timeText.transform.GetChild(0).gameObject).gameObject.AddComponent<GiftTimeDisplay>();
	}

	/// <summary>
	/// The settings (sound, credits, the Facebook button while a share is allowed), the ranking
	/// button, the share panel on the game over, the Facebook pay menu and the title event, off
	/// outside its season.
	/// </summary>
	static void Settings(PanelHandling settings, GameObject menu, GameObject gameOver, GameObject layout)
	{
		GameObject content = settings.transform.GetChild(0).gameObject;
		GameObject open = Obj("Settings", menu);
		open.AddComponent<Button>();
		SettingsButton button = open.AddComponent<SettingsButton>();
		button.FBButton = Obj("FBButton", content);
		button.FBButton.AddComponent<DisableFBButton>();
		// Mute starts active and Unmute starts inactive. Each one holds the other as otherButton.
		GameObject mute = Obj("Mute", content), unmute = Obj("Unmute", content, null, false);
		mute.AddComponent<Button>();
		mute.AddComponent<MuteButton>().otherButton = unmute;
		unmute.AddComponent<Button>();
		unmute.AddComponent<MuteButton>().otherButton = mute;
		SettingsBehaviour sound = content.AddComponent<SettingsBehaviour>();
		(sound.muteButton, sound.unmuteButton) = (mute, unmute);
		GameObject badge = Obj("FBBadge", content, null, false);
		content.AddComponent<FBNotif>().FBpopup = badge;
		// The badge deactivates itself when it is tapped.
		Desactivation hideBadge = badge.AddComponent<Desactivation>();
		hideBadge.obj = badge;
		badge.AddComponent<Button>().onClick.AddListener(hideBadge.Desactivate);
		PanelHandling credits = Panel("CreditsPanel", content, false);
		GameObject creditsButton = Obj("Credits", content);
		creditsButton.AddComponent<Button>();
		CreditsButton creditsScript = creditsButton.AddComponent<CreditsButton>();
		(creditsScript.other, creditsScript.FBButton) = (credits.gameObject, button.FBButton);
		GameObject back = Obj("BackSettings", content);
		Button backButton = back.AddComponent<Button>();
		// The settings back button toggles the credits panel, and further down it also gets the
		// share panel's BackButton.
		backButton.onClick.AddListener(credits.switchChildActive);
		back.AddComponent<BackButtonSettings>().FBButton = button.FBButton;

		GameObject share = Obj("SharePanel", gameOver);
		share.AddComponent<Animator>();
		ShareBehaviour shareScript = share.AddComponent<ShareBehaviour>();
		// Found by tag, so the object tagged "screenshot" from Game must already exist.
		shareScript.screen = GameObject.FindGameObjectWithTag("screenshot").GetComponent<SharePicture>();
		Obj("ShareOpen", share).AddComponent<Button>().onClick.AddListener(shareScript.BackButton);
		Obj("ShareText", share, null, false);
		// The share text and share button start inactive.
		Obj("Share", share, null, false).AddComponent<Button>().onClick.AddListener(shareScript.Share);
		backButton.onClick.AddListener(shareScript.BackButton);
		GameObject gameOverSound = Obj("GameOverSound", gameOver);
		gameOverSound.AddComponent<AudioSource>();
		gameOverSound.AddComponent<Play_sound_delayed>();

		GameObject ranking = Obj("Ranking", menu);
		// The ranking button runs Call on its own RankingButton.
		ranking.AddComponent<Button>().onClick.AddListener(ranking.AddComponent<RankingButton>().Call);
		Obj("FacebookPay", layout).AddComponent<Facebook.Unity.Example.Pay>();
		// The title event starts inactive and is given the two halloween sprites.
		GameObject titleEvent = Obj("TitleEvent", layout, null, false);
		Tittle_Event_Behaviours halloween = titleEvent.AddComponent<Tittle_Event_Behaviours>();
		(halloween.halloween_title, halloween.halloween_filter) = (Resources.Load<Sprite>("GFX/GUI/halloween_title"), Resources.Load<Sprite>("GFX/GUI/halloween_filter"));
	}

	/// <summary>A store button: it asks for the purchase and locks the shop until the answer.</summary>
	static void StoreButton(GameObject g, UnityEngine.Events.UnityAction buy, PanelHandling lockPanel)
	{
		// The lock panel toggles before the purchase listener runs, because listeners fire in the
		// order they are added.
		Button b = g.AddComponent<Button>();
		b.onClick.AddListener(lockPanel.switchChildActive);
		b.onClick.AddListener(buy);
	}

	/// <summary>A rocket of the row; its Click area, shown while it can be pressed, runs press.</summary>
	static T RocketButton<T>(string name, GameObject row, bool active, NotificationHandling notif, System.Func<T, UnityEngine.Events.UnityAction> press) where T : MonoBehaviour
	{
		// active decides whether the rocket starts shown; only the main rocket passes true.
		GameObject g = Obj(name, row, null, active);
		g.AddComponent<AudioSource>();
		GameObject image = Obj("Image", g);
		SpriteRenderer sprite = image.AddComponent<SpriteRenderer>();
		sprite.material = new Material { name = "Sprites-Default" };
		GameObject textsHolder = Obj("Texts", g);
		Set_Text_Alpha texts = textsHolder.AddComponent<Set_Text_Alpha>();
		texts.speed = 5;
		// Four labels are created. The first is used as price_text and the second as palier_text.
		texts.childs = Enumerable.Range(0, 4).Select(i => Label("Text" + i, textsHolder)).ToArray();
		texts.piece = Obj("Piece", textsHolder).AddComponent<SpriteRenderer>();
		T script = g.AddComponent<T>();
		// Fields are set by name through dynamic binding at run time. T must therefore have
		// ButtonImage, texts, notif, price_text, palier_text and click members, or the assignment
		// throws RuntimeBinderException.
		dynamic d = script;
		d.ButtonImage = sprite;
		d.texts = texts;
		d.notif = notif;
		d.price_text = texts.childs[0];
		d.palier_text = texts.childs[1];
		// The Click area starts inactive.
		GameObject click = Obj("Click", g, null, false);
		// press is called once here, and the listener it returns belongs to this instance of T.
		click.AddComponent<Button>().onClick.AddListener(press(script));
		d.click = click;
		return script;
	}
}
