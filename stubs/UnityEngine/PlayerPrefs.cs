// Stand-in for the Unity engine's PlayerPrefs: typed key/value pairs kept in PlayerPrefs.json under the host's data root, written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath {
			get { return Path.Combine(EngineHost.DataRoot, "PlayerPrefs.json"); }
		}

		internal static void ClearCache()
		{
			values = null;
		}

		static Dictionary<string, object> Values {
			get {
				string path = FilePath;
				if (values == null || loadedFrom != path) {
					values = new Dictionary<string, object>();
					loadedFrom = path;
					if (File.Exists(path)) {
						foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(path))) {
							switch (pair.Value.Type) {
							case JTokenType.Integer:
								values[pair.Key] = pair.Value.Value<int>();
								break;
							case JTokenType.Float:
								values[pair.Key] = pair.Value.Value<float>();
								break;
							default:
								values[pair.Key] = pair.Value.Value<string>();
								break;
							}
						}
					}
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			if (Values.TryGetValue(key, out value) && value is T) {
				return (T)value;
			}
			return defaultValue;
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each change is written to the file at once, where Unity keeps changes in memory
			// until Save is called or the application quits.
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return Get(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) {
				Save();
			}
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}
}
