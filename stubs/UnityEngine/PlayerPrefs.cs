// Stand-in for Unity's PlayerPrefs (UnityEngine): a key/value store of ints and strings, written by Save() to
// "PlayerPrefs.json" in Application.persistentDataPath and read back from there on EngineLoop.Reset or first use.
// A key holds one value: setting it as one type drops a value of the other type.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";

		private sealed class Store
		{
			public SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
			public SortedDictionary<string, string> strings = new SortedDictionary<string, string>();
		}

		private static Store s_Store;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		private static Store Data
		{
			get
			{
				if (s_Store == null)
				{
					Load();
				}
				return s_Store;
			}
		}

		/// <summary>Reads the store from the persistent data folder (empty when there is no file yet).</summary>
		internal static void Load()
		{
			s_Store = new Store();
			string path = FilePath;
			if (!File.Exists(path))
			{
				return;
			}
			try
			{
				Store loaded = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
				if (loaded != null)
				{
					s_Store.ints = loaded.ints ?? s_Store.ints;
					s_Store.strings = loaded.strings ?? s_Store.strings;
				}
			}
			catch (JsonException e)
			{
				Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
			}
		}

		public static void Save()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonConvert.SerializeObject(Data, Formatting.Indented));
		}

		public static bool HasKey(string key)
		{
			return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Data.strings.Remove(key);
			Data.ints[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Data.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data.ints.Remove(key);
			Data.strings[key] = value ?? "";
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Data.strings.TryGetValue(key, out value) ? value : defaultValue;
		}
	}
}
