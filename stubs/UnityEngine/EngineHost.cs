// Stand-in for the Unity engine's player: the host API with which the start program and the tests run frames, load scenes, set folders and read the log.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Drives the engine stand-in. One call of <see cref="RunFrame"/> is one frame of the player loop:
	/// the additive scene loads asked for since the last frame (through <see cref="SceneLoader"/>),
	/// Start of every behaviour that is active and enabled and has not started, FixedUpdate and Update,
	/// the coroutines waiting on null, a number, WaitForSeconds, a WWW, an AsyncOperation or another
	/// coroutine, the due Invokes, LateUpdate, the coroutines waiting on WaitForEndOfFrame, and last the
	/// destroys asked for during the frame. Awake and OnEnable are sent at once when a component is
	/// added to an active object or its object becomes active; OnDisable when it becomes inactive or
	/// disabled; OnDestroy when it is destroyed. An exception thrown in a message, coroutine or invoke
	/// is logged and the frame goes on.
	/// </summary>
	public static class EngineHost
	{
		static string dataRoot;
		static string resourcesRoot;

		/// <summary>
		/// The simulated length of one frame in seconds (default 1/30). Each frame advances
		/// Time.time by FrameStep * Time.timeScale and Time.realtimeSinceStartup by FrameStep.
		/// </summary>
		public static float FrameStep { get; set; } = 1f / 30f;

		/// <summary>
		/// Called with the scene name by Application.LoadLevelAdditiveAsync, at the start of the
		/// frame after the call. The host creates that scene's objects in it and returns true; false
		/// (or no loader) logs an error. The returned AsyncOperation is done once the loader ran.
		/// </summary>
		public static Func<string, bool> SceneLoader { get; set; }

		/// <summary>
		/// Receives every log line: Debug.Log text as is, LogWarning prefixed "Warning: ", LogError
		/// "Error: ", LogException "Exception: ". Default: Console.WriteLine; null drops the log.
		/// Called under a lock, possibly from any thread.
		/// </summary>
		public static Action<string> LogSink { get; set; } = Console.WriteLine;

		/// <summary>
		/// The folder that holds PlayerPrefs.json and the Application folders: persistentDataPath
		/// = DataRoot/persistent, temporaryCachePath = DataRoot/cache, dataPath = DataRoot/data,
		/// streamingAssetsPath = DataRoot/data/StreamingAssets (created on first use). Default: a
		/// new folder per process, Path.GetTempPath()/unity-standin/run-&lt;process id&gt;-&lt;start time&gt;.
		/// </summary>
		public static string DataRoot {
			get {
				if (dataRoot == null) {
					dataRoot = Path.Combine(Path.GetTempPath(), "unity-standin", "run-" + Environment.ProcessId + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
				}
				return dataRoot;
			}
			set {
				dataRoot = value;
				PlayerPrefs.ClearCache();
			}
		}

		/// <summary>
		/// The folder Resources.Load reads. Default: the nearest "001_Zenrilin/Resources" found by
		/// walking up from AppContext.BaseDirectory, then from the current directory; null when there
		/// is none (every load then returns null).
		/// </summary>
		public static string ResourcesRoot {
			get {
				if (resourcesRoot == null) {
					resourcesRoot = FindUp(AppContext.BaseDirectory) ?? FindUp(Directory.GetCurrentDirectory());
				}
				return resourcesRoot;
			}
			set {
				resourcesRoot = value;
				Resources.ClearCache();
			}
		}

		static string FindUp(string start)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
				string candidate = Path.Combine(dir.FullName, "001_Zenrilin", "Resources");
				if (Directory.Exists(candidate)) {
					return candidate;
				}
			}
			return null;
		}

		/// <summary>Set by Application.Quit; cleared by <see cref="Reset"/>.</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>Runs one frame (see the class summary for its phases).</summary>
		public static void RunFrame()
		{
			Engine.RunFrame();
		}

		/// <summary>Runs n frames.</summary>
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) {
				Engine.RunFrame();
			}
		}

		/// <summary>
		/// Checks the condition, then runs frames one by one, checking after each, until it holds or
		/// maxFrames frames have run. Returns whether it holds.
		/// </summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			if (condition()) {
				return true;
			}
			for (int i = 0; i < maxFrames; i++) {
				Engine.RunFrame();
				if (condition()) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sends OnApplicationPause(paused) (or a parameterless OnApplicationPause) to every behaviour
		/// of an active object.
		/// </summary>
		public static void SendApplicationPause(bool paused)
		{
			Engine.SendToActive("OnApplicationPause", paused);
		}

		/// <summary>Sends OnGUI once to every active and enabled behaviour. GUI calls draw nothing.</summary>
		public static void RunOnGUI()
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray()) {
				if (!mb.isDestroyed && mb.enabledState) {
					Engine.Send(mb, "OnGUI");
				}
			}
		}

		/// <summary>
		/// Creates a prefab: a GameObject outside the scene. It and what is added under it get no
		/// messages and are not found by Find; Object.Instantiate makes a live copy.
		/// </summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name, false);
			go.isTemplate = true;
			return go;
		}

		/// <summary>
		/// Destroys every object without sending messages (so that a destroyed object compares equal to
		/// null) and clears the engine's state: coroutines, invokes, pending destroys and scene loads,
		/// the clock (Time.time, frameCount, timeScale = 1), the PlayerPrefs cache (re-read from
		/// DataRoot on next use), the loaded resources, and QuitRequested. FrameStep, SceneLoader,
		/// LogSink, DataRoot and ResourcesRoot are kept.
		/// </summary>
		public static void Reset()
		{
			Engine.Reset();
			QuitRequested = false;
		}
	}
}
