// Stand-in for the Unity engine's Application: the data folders (under the host's data root on this machine), the platform, the network state, URLs, quitting and additive scene loads through the host's scene loader.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		static string Folder(string name)
		{
			string path = Path.Combine(EngineHost.DataRoot, name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string persistentDataPath {
			get { return Folder("persistent"); }
		}

		public static string temporaryCachePath {
			get { return Folder("cache"); }
		}

		public static string dataPath {
			get { return Folder("data"); }
		}

		public static string streamingAssetsPath {
			get { return Folder(Path.Combine("data", "StreamingAssets")); }
		}

		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static NetworkReachability internetReachability {
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static int targetFrameRate { get; set; } = -1;

		// There is no browser here: the URL is logged.
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}

		// The host's scene loader is called with the name at the start of the next frame; the
		// operation is done after it has run.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			op.sceneName = levelName;
			Engine.pendingLoads.Add(op);
			return op;
		}
	}
}
