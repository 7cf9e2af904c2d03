// Stand-in for UnityEngine.SocialPlatforms: not Unity's code. Only the namespace is imported;
// Social.ReportScore lives in UnityEngine.cs.
namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard { }
}
