// Stand-in for UnityEngine.SceneManagement: not Unity's code. LoadScene takes effect at the end
// of the frame: the objects not kept are destroyed, then the host builds the scene (Engine.BuildScene).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
	}
}
