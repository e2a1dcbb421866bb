// Stand-in for Unity's scene loading: the load happens at the end of the frame, through the scene
// builder that the start code registered under that name (Engine.LoadScene).
namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.RequestScene(sceneName);
			return new AsyncOperation();
		}
	}
}
