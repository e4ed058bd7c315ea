// Plain stand-in for the Unity engine's small services (log, audio, leaderboards, attributes), written for this project (no renderer, no real physics engine).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
	}

	public static class Resources {
		public static void UnloadUnusedAssets() => GC.Collect();
	}

	public static class SystemInfo {
		public static string operatingSystem => "Android OS 6.0.1 / API-23 (MMB29M/3275491)";
	}

	// Stand-in for the platform's leaderboard service: keeps the best score of each board.
	public static class Social {
		internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (!boards.TryGetValue(board, out long best) || score > best)
				boards[board] = score;
			callback?.Invoke(true);
		}

		public static void ShowLeaderboardUI() {
			if (boards.Count == 0)
				Console.WriteLine("[leaderboard] no scores");
			foreach (var b in boards)
				Console.WriteLine("[leaderboard] " + b.Key + ": " + b.Value);
		}
	}

	// Plays no sound: keeps whether it is playing.
	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	internal static class EngineServices {
		internal static void Reset() {
			PlayerPrefs.Reset();
			Social.boards.Clear();
			Shader.cache.Clear();
			LayerMask.names.Clear();
			Physics.touching.Clear();
		}
	}
}
