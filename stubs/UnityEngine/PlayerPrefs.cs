// Stand-in for Unity's PlayerPrefs (not the real engine): values kept in memory, written to PlayerPrefs.txt in Folder on Save and read from there at first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		const string FILE_NAME = "PlayerPrefs.txt";

		static string folder = AppContext.BaseDirectory;
		static Dictionary<string, object> values;

		// Host hook: the folder of the saved prefs file. Setting it drops the values in memory, so they are read from the new folder.
		public static string Folder {
			get { return folder; }
			set {
				folder = value;
				values = null;
			}
		}

		static string FilePath {
			get { return Path.Combine(folder, FILE_NAME); }
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null)
					values = Load();
				return values;
			}
		}

		// Lines of key, type and value, separated by tabs.
		static Dictionary<string, object> Load() {
			Dictionary<string, object> loaded = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return loaded;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] parts = line.Split('\t', 3);
				if (parts[1] == "int")
					loaded[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else
					loaded[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
			return loaded;
		}

		public static void Save() {
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values) {
				string type = pair.Value is int ? "int" : "float";
				text.Append(pair.Key).Append('\t').Append(type).Append('\t').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath, text.ToString());
		}

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value;
		}
	}
}
