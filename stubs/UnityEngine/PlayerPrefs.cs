// Plain stand-in for the Unity engine's PlayerPrefs, written for this project (no renderer, no real physics engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// Kept in memory; when UNITY_PLAYERPREFS names a file, read from it on first use and written to it on
	// every change. The file has one line a key: the key and the value, tab separated.
	public static class PlayerPrefs {
		static Dictionary<string, int> prefs;
		static string File => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");

		static Dictionary<string, int> Prefs {
			get {
				if (prefs != null)
					return prefs;
				prefs = new Dictionary<string, int>();
				if (!string.IsNullOrEmpty(File) && System.IO.File.Exists(File))
					foreach (string[] f in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(f => f.Length == 2))
						prefs[f[0]] = int.Parse(f[1]);
				return prefs;
			}
		}

		internal static void Reset() { prefs = null; }

		public static void Save() {
			if (!string.IsNullOrEmpty(File))
				System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
	}
}
