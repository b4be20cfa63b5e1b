// Stand-in for the Unity engine's Resources, TextAsset, ScriptableObject and AssetBundle: assets read from the host's Resources folder, script objects created by type name, bundles that hold nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	// Resources.Load("A/B") reads ResourcesRoot/A/B.<ext>: .txt .json .bytes .csv .xml give a
	// TextAsset, .prefab a prefab GameObject named B, .png .jpg .jpeg a Texture2D (or a Sprite of it),
	// .anim an AnimationClip, .mat a Material, .asset a ScriptableObject of the type named on its
	// first line. An asset is loaded once and handed out again on later loads.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void ClearCache()
		{
			loaded.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string file in Candidates(path)) {
				Object asset = LoadFile(file, systemTypeInstance);
				if (asset != null) {
					return asset;
				}
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		// The assets of the files directly in the folder at path, and of the files named by path.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string root = EngineHost.ResourcesRoot;
			if (root != null) {
				string dir = Path.Combine(root, path);
				if (Directory.Exists(dir)) {
					string[] files = Directory.GetFiles(dir);
					Array.Sort(files, StringComparer.Ordinal);
					foreach (string file in files) {
						T asset = LoadFile(file, typeof(T)) as T;
						if (asset != null) {
							found.Add(asset);
						}
					}
				}
			}
			foreach (string file in Candidates(path)) {
				T asset = LoadFile(file, typeof(T)) as T;
				if (asset != null) {
					found.Add(asset);
				}
			}
			return found.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.progress = 1f;
			op.isDone = true;
			return op;
		}

		static List<string> Candidates(string path)
		{
			List<string> files = new List<string>();
			string root = EngineHost.ResourcesRoot;
			if (root == null || string.IsNullOrEmpty(path)) {
				return files;
			}
			string full = Path.Combine(root, path);
			string dir = Path.GetDirectoryName(full);
			string stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) {
				return files;
			}
			string[] all = Directory.GetFiles(dir);
			Array.Sort(all, StringComparer.Ordinal);
			foreach (string file in all) {
				if (Path.GetFileNameWithoutExtension(file) == stem && Path.GetExtension(file) != ".meta") {
					files.Add(file);
				}
			}
			return files;
		}

		static Object LoadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string key = file + "|" + (type == typeof(Sprite) ? "sprite" : "");
			Object asset;
			if (!loaded.TryGetValue(key, out asset)) {
				asset = Read(file, ext, type == typeof(Sprite));
				if (asset == null) {
					return null;
				}
				asset.name = Path.GetFileNameWithoutExtension(file);
				loaded[key] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string file, string ext, bool sprite)
		{
			switch (ext) {
			case ".txt":
			case ".json":
			case ".bytes":
			case ".csv":
			case ".xml":
				return new TextAsset(File.ReadAllBytes(file));
			case ".prefab":
				return EngineHost.CreatePrefab(Path.GetFileNameWithoutExtension(file));
			case ".png":
			case ".jpg":
			case ".jpeg":
				Texture2D texture = Texture2D.FromImage(File.ReadAllBytes(file));
				if (sprite) {
					return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				}
				return texture;
			case ".anim":
				return new AnimationClip();
			case ".mat":
				return new Material((Shader)null);
			case ".asset":
				string[] lines = File.ReadAllLines(file);
				Type type = lines.Length == 0 ? null : ScriptableObject.FindType(lines[0].Trim());
				return type == null ? null : ScriptableObject.CreateInstance(type);
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset()
		{
			data = new byte[0];
		}

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public byte[] bytes {
			get { return data; }
		}

		// The bytes as UTF-8, without a byte order mark.
		public string text {
			get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class ScriptableObject : Object
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// A ScriptableObject type of any loaded assembly, by full name or by name.
		internal static Type FindType(string className)
		{
			lock (types) {
				Type found;
				if (types.TryGetValue(className, out found)) {
					return found;
				}
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
					found = assembly.GetType(className);
					if (found != null && !typeof(ScriptableObject).IsAssignableFrom(found)) {
						found = null;
					}
					if (found == null) {
						Type[] all;
						try {
							all = assembly.GetTypes();
						} catch (ReflectionTypeLoadException e) {
							all = e.Types;
						}
						foreach (Type t in all) {
							if (t != null && t.Name == className && typeof(ScriptableObject).IsAssignableFrom(t)) {
								found = t;
								break;
							}
						}
					}
					if (found != null) {
						break;
					}
				}
				if (found != null) {
					types[className] = found;
				}
				return found;
			}
		}

		public static ScriptableObject CreateInstance(string className)
		{
			Type type = FindType(className);
			if (type == null) {
				Debug.LogWarning("Instance of " + className + " couldn't be created because there is no script with that name.");
				return null;
			}
			return CreateInstance(type);
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			foreach (string message in new string[] { "Awake", "OnEnable" }) {
				MethodInfo m = Engine.FindMessage(type, message, 0);
				if (m != null) {
					try {
						m.Invoke(instance, null);
					} catch (TargetInvocationException e) {
						Engine.LogException(e);
					}
				}
			}
			return instance;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}

	// A bundle built from a bundle body of the server stand-in, {"Assets":[{"Name":...,"Type":...}]}:
	// one blank asset of each name, a Sprite (on a blank texture) where the Type says so, else a
	// Texture2D. Unload drops them.
	public class AssetBundle : Object
	{
		List<Object> assets = new List<Object>();

		// null when the bytes are not a bundle body.
		internal static AssetBundle FromBody(byte[] body)
		{
			try {
				AssetBundle bundle = new AssetBundle();
				foreach (Newtonsoft.Json.Linq.JToken entry in Newtonsoft.Json.Linq.JObject.Parse(Encoding.UTF8.GetString(body))["Assets"]) {
					Texture2D texture = new Texture2D(1, 1);
					texture.name = (string)entry["Name"];
					bundle.assets.Add((string)entry["Type"] == "Sprite" ? Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)) : (Object)texture);
				}
				return bundle;
			} catch (Exception) {
				return null;
			}
		}

		public Object LoadAsset(string name)
		{
			return assets.Find(x => x.name == name);
		}

		public Object[] LoadAllAssets()
		{
			return assets.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			assets.Clear();
		}
	}
}
