// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement); Engine.cs loads the
// scenes that the host registered.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.SceneName };
		}
	}
}
