// Stand-in for Google Play Games (namespace GooglePlayGames): not Google's code. The leaderboard
// is not shown; the board asked for is remembered.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Instance { get { return instance; } }
		/// <summary>The board last shown (stand-in only).</summary>
		public string shownLeaderboard;
		public void ShowLeaderboardUI(string leaderboardId) { shownLeaderboard = leaderboardId; }
		internal static void Reset() { instance = new PlayGamesPlatform(); }
	}
}
