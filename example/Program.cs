// The start: plays one short session of the game on a fresh install, doing the host's part, and
// prints what the game did.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each step below reads what the steps before it left behind, so the calls must keep this
	/// order. For example, the lookup by the tag "levelgenerator" needs the object that Scene.Game
	/// creates with that tag to exist already.
	/// </summary>
	public static void Main()
	{
		Host.Launch();
		Engine.Frame();
		// PlayerPrefs.GetInt returns 0 for a key that was never written, so a missing save value
		// prints as 0 rather than failing.
		Say("first-launch save written: Start=" + PlayerPrefs.GetInt("Start") + " V5=" + PlayerPrefs.GetInt("V5") + " demarrage=" + PlayerPrefs.GetInt("demarrage"));
		Host.PlayIntro();
		Say("intro over: the intro loaded scene " + Engine.LoadedScene + "; movie played: " + Handheld.played);
		Host.Frames(5);
		LevelMaker levels = GameObject.FindGameObjectWithTag("levelgenerator").GetComponent<LevelMaker>();
		Say("levels built: " + string.Join(", ", levels.generatedLevels.ConvertAll(l => l.transform.GetChild(0).name)));
		HeroBehaviour hero = Host.Hero;
		// Both bounds start at 0, so the printed range always includes x 0, even if the hero never
		// reaches it.
		float left = 0, right = 0;
		for (int floor = 1; floor <= 27; floor++)
		{
			Host.JumpOneFloor();
			(left, right) = (Mathf.Min(left, hero.transform.position.x), Mathf.Max(right, hero.transform.position.x));
			// Prints only on floors 1, 2, 5, 10, 15, 20 and 25. For example, floor 7 fails both
			// tests, since 7 > 2 and 7 % 5 = 2.
			if (floor <= 2 || floor % 5 == 0) Say("tap: the hero jumped and climbed to floor " + hero.Heros_Score + " (y " + hero.transform.position.y + ")");
			if (!Host.Notifications.isNotifEmpty())
			{
				Say("checkpoint reached: " + Host.Notifications.notifQueue.Count + " tutorial pop-ups; the player closes them");
				Host.CloseNotifications();
			}
		}
		Say("the side bumpers kept the running hero inside the tower: x from " + left + " to " + right);
		Host.Frames(120);
		Say("score " + hero.Heros_Score + ", levels now: " + string.Join(", ", levels.generatedLevels.ConvertAll(l => l.transform.GetChild(0).name + " at y " + l.transform.position.y)));
		// FindObjectOfType gives null when no PicsBehaviour exists, and then the spike step is
		// skipped.
		PicsBehaviour spike = UnityEngine.Object.FindObjectOfType<PicsBehaviour>();
		if (spike != null)
		{
			Host.Touch(hero.gameObject, spike.gameObject);
			Say("a spike killed the hero: dead=" + hero.isDead + ", highscore saved " + PlayerPrefs.GetInt("highscore"));
		}
		Host.Frames(10);
		if (!Host.Notifications.isNotifEmpty())
		{
			Say("the second tutorial's gift pop-up is shown; the player closes it");
			Host.CloseNotifications();
		}
		Host.Frames(60);
		// GameObject.Find sees only active objects. The name is the Content child that Scene.Panel
		// adds under "GameOverPanel", so this tests whether that child is active.
		GameObject panel = GameObject.Find("GameOverPanelContent");
		Say("game-over panel open: " + (panel != null));
		// The "HeartRetry" object has to be active at this point, because GameObject.Find returns
		// null for an inactive object.
		GameObject.Find("HeartRetry").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Host.Frames(10);
		Say("heart retry: the hero is back at its checkpoint, y " + hero.transform.position.y + ", score " + hero.Heros_Score + ", alive=" + !hero.isDead);
		GameObject warp = Host.ClimbToWarp();
		Say("climbed on to floor " + hero.Heros_Score + " at x " + hero.transform.position.x + ", still inside the tower, beside a warp at " + warp.transform.position);
		Host.Touch(hero.gameObject, warp);
		Host.Frames(10);
		// The label "warping" is printed with the hero body's Rigidbody2D.isKinematic flag.
		Say("the warp took the hero to its exit: now at " + hero.transform.position + ", warping=" + hero.GetComponent<Rigidbody2D>().isKinematic);
	}

	/// <summary>
	/// Every report line goes to the console with "&gt; " in front.
	/// </summary>
	static void Say(string line) { Console.WriteLine("> " + line); }
}
