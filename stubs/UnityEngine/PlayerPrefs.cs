// Plain stand-in for the Unity engine's PlayerPrefs, written for this project (no renderer, no real physics engine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// Kept in memory; when UNITY_PLAYERPREFS names a file, read from it on first use and written to it on
	// every change. The file has one line a key: i, f or s (the type), the key and the value, tab separated
	// and URL-escaped.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string File => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null)
					return prefs;
				prefs = new Dictionary<string, object>();
				if (!string.IsNullOrEmpty(File) && System.IO.File.Exists(File))
					foreach (string[] f in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(f => f.Length == 3)) {
						string v = Uri.UnescapeDataString(f[2]);
						prefs[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return prefs;
			}
		}

		internal static void Reset() { prefs = null; }

		public static void Save() {
			if (!string.IsNullOrEmpty(File))
				System.IO.File.WriteAllLines(File, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}
}
