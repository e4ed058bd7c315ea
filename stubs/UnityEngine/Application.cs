// Plain stand-in for the Unity engine's Application (scene loading, the device's browser), written for this project.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(int index)
		{
			// An unregistered level throws here, whereas Unity only logs an error and loads
			// nothing.
			if (!Engine.scenes.ContainsKey(index)) {
				throw new ArgumentException("Level " + index + " is not registered");
			}
			Engine.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			foreach (var scene in Engine.scenes) {
				if (scene.Value.Item1 == name) {
					LoadLevel(scene.Key);
					return;
				}
			}
			throw new ArgumentException("Level '" + name + "' is not registered");
		}

		public static void LoadLevelAsync(int index)
		{
			LoadLevel(index);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}
}
