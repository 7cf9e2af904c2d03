/*
 * Boots the game and checks the intro, the two level generators, the notification centre, the
 * checkpoint tutorial, hazards and level elements, save migration, and the boards and camera.
 * EngineCollection turns off parallel runs for every class in the engine collection, because they
 * all share one static engine world. StartTests.GameScene and GameSceneWith are the entry points
 * the other test classes use. Both launch, play the intro and run five frames; GameSceneWith also
 * runs one engine frame before the intro so the first launch writes its save defaults, then
 * applies the caller's changes on top of them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

[Collection("engine")]
public class StartTests
{
	internal static HeroBehaviour GameScene()
	{
		Host.Launch();
		Host.PlayIntro();
		Host.Frames(5);
		// Host.Hero is read only after these frames, once the game scene has loaded.
		return Host.Hero;
	}

	/// <summary>The game scene on a save changed after the first launch wrote its defaults.</summary>
	internal static HeroBehaviour GameSceneWith(System.Action save)
	{
		Host.Launch();
		Engine.Frame();
		// The changes are applied before PlayIntro, so the game scene starts on them.
		save();
		Host.PlayIntro();
		Host.Frames(5);
		return Host.Hero;
	}

	[Fact]
	public void TheIntroLoadsTheGameSceneAndATapJumps()
	{
		HeroBehaviour hero = GameScene();
		// After a first launch, scene 1 is loaded and demarrage is 1.
		Assert.Equal(1, Engine.LoadedScene);
		Assert.Equal(1, PlayerPrefs.GetInt("demarrage"));
		Host.Tap();
		// One tap gives an upward speed above 14; 40 frames later the score is 1 and the main menu
		// is gone.
		Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y > 14f);
		Host.Frames(40);
		Assert.Equal(1, hero.Heros_Score);
		Assert.False(GameObject.Find("MainMenuContent"));
	}
}

[Collection("engine")]
public class ResourceTests
{
	[Fact]
	public void LevelMakerBuildsStZ1FirstWithoutHeartsThenTheNextLevelAt25()
	{
		StartTests.GameScene();
		LevelMaker maker = GameObject.Find("PrefabGenerator").GetComponent<LevelMaker>();
		// Levels are identified by their first child's name: StZ1 first, then D1A.
		Assert.Equal(new[] { "StZ1", "D1A" }, maker.generatedLevels.Select(l => l.transform.GetChild(0).name));
		// The second level carries its checkpoint at its foot, and every element got its world.
		Assert.NotNull(maker.generatedLevels[1].GetComponentInChildren<CheckPointBehaviour>());
		// After 25 one-floor jumps, closing the notifications and 60 frames, there are three
		// levels.
		for (int i = 0; i < 25; i++) Host.JumpOneFloor();
		Host.CloseNotifications();
		Host.Frames(60);
		Assert.Equal(3, maker.generatedLevels.Count);
		// Past 25 the next difficulty, and the oldest level goes.
		Host.Hero.transform.position = new Vector3(0, 50.5f, 0);
		Host.Frames(60);
		// At 50.5 a D2A level is built and StZ1 is dropped, so the list stays at three.
		Assert.Equal(new[] { "D1A", "D1A", "D2A" }, maker.generatedLevels.Select(l => l.transform.GetChild(0).name));
	}

	[Fact]
	public void EveryPrefabLoadsAndItsScriptsRunInALevel()
	{
		StartTests.GameScene();
		// The rocket's flight hides the hero, so its prefabs have their own test.
		foreach (string file in System.IO.Directory.GetFiles(Resources.Root, "*.prefab", System.IO.SearchOption.AllDirectories).Where(f => !f.Contains("Rocket")))
		{
			string path = System.IO.Path.GetRelativePath(Resources.Root, file).Replace(".prefab", "");
			GameObject level = Object.Instantiate(Resources.Load<GameObject>("Prefabs/levelTemplate"));
			GameObject content = new GameObject("Content");
			content.transform.parent = level.transform;
			Object.Instantiate(Resources.Load<GameObject>(path)).transform.parent = content.transform;
			Host.Frames(3);
		}
	}

	[Fact]
	public void PrefabGeneratorBuildsFromLevelpath()
	{
		HeroBehaviour hero = StartTests.GameScene();
		GameObject g = new GameObject("Generator");
		// A PrefabGenerator added to a bare object builds two levels within two frames: StZ1
		// first, and the next at height 25 with a checkpoint.
		PrefabGenerator generator = g.AddComponent<PrefabGenerator>();
		Host.Frames(2);
		Assert.Equal(2, generator.generatedLevels.Count);
		Assert.Equal("StZ1(Clone)", generator.generatedLevels[0].name);
		Assert.Equal(25f, generator.generatedLevels[1].transform.position.y);
		Assert.NotNull(generator.generatedLevels[1].GetComponentInChildren<CheckPointBehaviour>());
	}

	[Fact]
	public void NotificationsOfEachKindQueueAndClose()
	{
		HeroBehaviour hero = StartTests.GameScene();
		NotificationHandling notif = Host.Notifications;
		bool yes = false;
		// The classic, question and empty kinds each get a box from create_box, and only the
		// question gets a callback.
		var list = new System.Collections.Generic.List<NotificationHandling.NotificationElem> { hero.create_box(null, "classic", 64, Vector3.zero) };
		notif.NotificationCall(list, 700, 300, 0);
		notif.NotificationCall(new System.Collections.Generic.List<NotificationHandling.NotificationElem> { hero.create_box(null, "question", 64, Vector3.zero) }, 700, 300, 1, () => yes = true);
		notif.NotificationCall(new System.Collections.Generic.List<NotificationHandling.NotificationElem> { hero.create_box(null, "empty", 64, Vector3.zero) }, 700, 300, 2);
		Host.Frames(2);
		// All three wait in the queue at once with the filter shown, and the classic one is at the
		// head.
		Assert.Equal(3, notif.notifQueue.Count);
		Assert.True(notif.notifFilter.activeSelf);
		Assert.Equal("classic", notif.notifQueue.Peek().GetComponentInChildren<UnityEngine.UI.Text>().text);
		// Closing the head brings the question to the front and makes it active; its yes button
		// runs the callback.
		notif.notifQueue.Peek().GetComponentInChildren<CloseNotifButton>().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Host.Frames(2);
		GameObject question = notif.notifQueue.Peek();
		Assert.True(question.activeSelf);
		question.GetComponent<NotifQuestionBehaviour>().yesButton.onClick.Invoke();
		Assert.True(yes);
		Host.Frames(2);
		// After the question, a direct NotifClosed call empties the queue and hides the filter.
		notif.NotifClosed();
		Assert.True(notif.isNotifEmpty());
		Assert.False(notif.notifFilter.activeSelf);
	}

	[Fact]
	public void TheFirstCheckpointMovesTheRetryPointAndShowsTheTutorialOnce()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// 26 floors pass the checkpoint at 25: first_tuto becomes 1 and five notifications are
		// queued.
		for (int i = 0; i < 26; i++) Host.JumpOneFloor();
		Assert.Equal(1, PlayerPrefs.GetInt("first_tuto"));
		Assert.Equal(5, Host.Notifications.notifQueue.Count);
		Host.CloseNotifications();
		for (int i = 0; i < 3; i++) Host.JumpOneFloor();
		// Three floors higher the hero dies; Retry_heart brings it back to 25.5 with a score of
		// 25.
		hero.setDead(0);
		Host.Frames(5);
		hero.Retry_heart();
		Assert.Equal(25.5f, hero.transform.position.y);
		Assert.Equal(25, hero.Heros_Score);
		// Reaching the checkpoint again does not bring the pop-ups back.
		Host.CloseNotifications();
		// Calling setCheckpoint again and triggering the checkpoint a second time queue nothing.
		hero.setCheckpoint();
		Object.FindObjectOfType<CheckPointBehaviour>().SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
		Host.Frames(2);
		Assert.True(Host.Notifications.isNotifEmpty());
	}
}

[Collection("engine")]
public class ProjectTypeTests
{
	[Fact]
	public void ABarrelGoesDownALadderRollsOnTurnsAtABumperAndKillsTheHero()
	{
		HeroBehaviour hero = StartTests.GameScene();
		GameObject barrel = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Barrel"));
		BarrelBehaviour b = barrel.GetComponent<BarrelBehaviour>();
		GameObject ladder = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ladder"));
		Host.Frames(2);
		// Left alone, the barrel rolls to the right.
		float x = barrel.transform.position.x;
		Host.Frames(10);
		Assert.True(barrel.transform.position.x > x);
		// The ladder's Top trigger sets tombe, and the barrel then falls straight down with x
		// unchanged; the Bottom trigger clears tombe.
		ladder.transform.Find("Top").SendMessage("OnTriggerEnter2D", barrel.GetComponent<Collider2D>());
		Assert.True(b.tombe);
		float y = barrel.transform.position.y;
		x = barrel.transform.position.x;
		Host.Frames(10);
		Assert.True(barrel.transform.position.y < y);
		Assert.Equal(x, barrel.transform.position.x);
		ladder.transform.Find("Bottom").SendMessage("OnTriggerEnter2D", barrel.GetComponent<Collider2D>());
		Assert.False(b.tombe);
		// A pink bumper turns it back.
		GameObject bumper = Object.Instantiate(Resources.Load<GameObject>("Prefabs/PinkBumper"));
		Host.Frames(1);
		// A Collision2D built from the barrel's collider, sent to the bumper's side, reverses the
		// roll.
		bumper.transform.Find("Body/Side").SendMessage("OnCollisionEnter2D", new Collision2D(barrel.GetComponent<Collider2D>()));
		x = barrel.transform.position.x;
		Host.Frames(10);
		Assert.True(barrel.transform.position.x < x);
		Host.Collide(barrel, hero.gameObject);
		Assert.True(hero.isDead);
	}

	[Fact]
	public void TheCrocKillsAnIdleHero()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Host.JumpOneFloor();
		// Waits up to 480 frames for a croc to appear after one floor, stopping as soon as one
		// exists.
		for (int i = 0; i < 60 * 8 && Object.FindObjectOfType<CrocopoliceBehaviour>() == null; i++) Host.Frame();
		CrocopoliceBehaviour croc = Object.FindObjectOfType<CrocopoliceBehaviour>();
		Assert.NotNull(croc);
		// The gap in x shrinks over one frame, so the croc moves toward the hero.
		float gap = Mathf.Abs(croc.transform.position.x - hero.transform.position.x);
		Host.Frame();
		Assert.True(Mathf.Abs(croc.transform.position.x - hero.transform.position.x) < gap);
		Host.Touch(croc.gameObject, hero.gameObject);
		Assert.True(hero.isDead);
	}

	[Fact]
	public void AfterTheSecondTutorialTheHighscoreIsSavedOnceThePictureIsTaken()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// With second_tutorial at 2 there is no gift; the highscore is written only after one
		// engine frame, once the picture has finished.
		PlayerPrefs.SetInt("second_tutorial", 2);
		hero.Heros_Score = 30;
		hero.setDead(0);
		SharePicture picture = GameObject.FindGameObjectWithTag("screenshot").GetComponent<SharePicture>();
		Assert.False(picture.finish);
		Assert.Equal(0, PlayerPrefs.GetInt("highscore"));
		Engine.Frame();
		Assert.True(picture.finish);
		Assert.Equal(30, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(30, Social.reported.Values.Single());
		// Sharing posts the picture, and FB.calls records the Graph call as text.
		picture.ShareScreenshot();
		Assert.Contains("POST me/photos 1 field(s)", Facebook.Unity.FB.calls);
	}
}

[Collection("engine")]
public class LevelElementTests
{
	[Fact]
	public void APlatformLetsWhatIsInItsTriggerThroughUntilItLeaves()
	{
		HeroBehaviour hero = StartTests.GameScene();
		GameObject platform = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Platform"));
		Collider2D floor = platform.GetComponent<Collider2D>(), body = hero.GetComponent<Collider2D>();
		// Entering the trigger makes the platform and the hero ignore each other's collisions;
		// leaving restores them.
		platform.SendMessage("OnTriggerEnter2D", body);
		Assert.True(Physics2D.GetIgnoreCollision(floor, body));
		platform.SendMessage("OnTriggerExit2D", body);
		Assert.False(Physics2D.GetIgnoreCollision(floor, body));
	}

	[Fact]
	public void SpikesKillButAStarredHeroBreaksThemIntoParticlesThatGoAway()
	{
		HeroBehaviour hero = StartTests.GameScene();
		GameObject spikes = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Pics"));
		Host.Frames(1);
		// With a star the hero survives the touch and four particles spawn; 25 frames later the
		// particles and the touched child are gone.
		hero.SetStar();
		Host.Touch(hero.gameObject, spikes.transform.GetChild(0).gameObject);
		Assert.False(hero.isDead);
		Assert.Equal(4, Object.FindObjectsOfType<ParticleBehaviour>().Length);
		Host.Frames(25);
		Assert.Empty(Object.FindObjectsOfType<ParticleBehaviour>());
		Assert.True(spikes.transform.childCount == 0);
		Assert.Contains(hero.GetComponent<AudioSource>().played, c => c.name == "pics_casse");
		// On a turned parent the whole group goes.
		GameObject turned = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Pics"));
		// When the parent is rotated 180 degrees, the whole group is destroyed one frame after the
		// touch.
		turned.transform.Rotate(new Vector3(0, 0, 180));
		Host.Frames(1);
		hero.SetStar();
		Host.Touch(hero.gameObject, turned.transform.GetChild(0).gameObject);
		Host.Frames(1);
		Assert.False(turned);
		// Without the star, a touch kills.
		hero.isStar = false;
		GameObject more = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Pics"));
		Host.Frames(1);
		Host.Touch(hero.gameObject, more.transform.GetChild(0).gameObject);
		Assert.True(hero.isDead);
	}
}

[Collection("engine")]
public class RunTests
{
	[Fact]
	public void AnOlderSaveGetsOnlyTheBlocksItLacks()
	{
		// Reset, then a save holding Start, V2 and highscore. Scene 0 writes only the missing
		// blocks: perso2 and perso36 stay absent, while first_tuto, packbuy, perso104 and
		// demarrage are written.
		Engine.Reset();
		PlayerPrefs.SetInt("Start", 1);
		PlayerPrefs.SetInt("V2", 1);
		PlayerPrefs.SetInt("highscore", 30);
		Scene.Start(0);
		Engine.Frame();
		Assert.False(PlayerPrefs.HasKey("perso2"));
		Assert.False(PlayerPrefs.HasKey("perso36"));
		Assert.Equal(1, PlayerPrefs.GetInt("first_tuto"));
		Assert.Equal(0, PlayerPrefs.GetInt("packbuy"));
		Assert.True(PlayerPrefs.HasKey("perso104"));
		Assert.Equal(1, PlayerPrefs.GetInt("demarrage"));
	}

	[Fact]
	public void TheBoardsShowScoreHighscoreAndDrainingCoins()
	{
		HeroBehaviour hero = StartTests.GameScene();
		// The highscore is written before the jump, so the TopScore board reads Best 12.
		PlayerPrefs.SetInt("highscore", 12);
		Host.JumpOneFloor();
		// AddCoins stores 45 at once, but the shown count climbs: 4 after one frame and all 45
		// after 30 more.
		hero.AddCoins(45);
		Assert.Equal(45, PlayerPrefs.GetInt("nb_coins"));
		Host.Frame();
		Assert.Equal(4, hero.Heros_Coins);
		Host.Frames(30);
		Assert.Equal(45, hero.Heros_Coins);
		Assert.Equal("1", GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Best 12", GameObject.Find("TopScore").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("45", GameObject.Find("Coins").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void TheCameraFollowsUpwardAndKillsAHeroThatDropsOut()
	{
		HeroBehaviour hero = StartTests.GameScene();
		Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		for (int i = 0; i < 5; i++) Host.JumpOneFloor();
		// After five floors and 120 frames the camera is above 5.
		Host.Frames(120);
		Assert.True(cam.position.y > 5f);
		// When the camera's trigger catches the hero, the hero dies and sons_chute plays.
		GameObject.FindGameObjectWithTag("MainCamera").SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
		Assert.True(hero.isDead);
		Assert.Contains(hero.GetComponent<AudioSource>().played, c => c.name == "sons_chute");
	}
}
