// Stand-in for UnityEngine.SceneManagement: loading a scene runs the builder that the host registered (EngineHost.RegisterScene).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// At the end of the current frame: destroys every root object not under DontDestroyOnLoad, then builds the scene
		/// (EngineHost.ActiveSceneName becomes its name).
		/// </summary>
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
	}
}
