using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the tests do on screen as a player would: press a button, read the pop-up on top, answer yes, reach the game over.</summary>
static class Ui
{
	/// <summary>A tap on what is shown under this name reaches the nearest button at or above it, as Unity's events do.</summary>
	public static void Press(string name) { GameObject.Find(name).GetComponentInParent<Button>().onClick.Invoke(); }

	public static string Shown() { return string.Join(" ", Host.Notifications.notifQueue.Peek().GetComponentsInChildren<Text>().Select(t => t.text)); }

	/// <summary>The hero dies, the player closes what pops up, and the game-over panel opens.</summary>
	public static void GameOver(HeroBehaviour hero) { hero.setDead(0); Host.CloseNotifications(); Host.Frames(40); }

	/// <summary>The game over's Retry, then the filter's clip turns it opaque and the scene reloads.</summary>
	public static void FullRetry()
	{
		Press("Retry");
		Host.Frames(2);
		GameObject.Find("TitleFilter").GetComponent<Image>().color = Color.white;
		Host.Frames(3);
	}

	public static void Yes() { Host.Frames(2); Host.Notifications.notifQueue.Peek().GetComponent<NotifQuestionBehaviour>().yesButton.onClick.Invoke(); Host.Frames(2); }
}
