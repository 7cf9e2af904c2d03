// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): not Unity's code. No video
// plays: Show answers at once with Finished, unless a test set the ad not ready or another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Stand-in only: whether an ad is ready, and the result the next Show gives.</summary>
		public static bool ready = true;
		public static ShowResult nextResult = ShowResult.Finished;

		public static bool IsReady(string placementId) { return ready; }
		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ready ? nextResult : ShowResult.Failed);
		}
		internal static void Reset() { ready = true; nextResult = ShowResult.Finished; }
	}
}
