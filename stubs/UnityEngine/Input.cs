// Plain stand-in for the Unity engine's Input (touches, tilt, keys), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>
	/// Carries only the finger, position and phase, while Unity's Touch also has deltaPosition,
	/// tapCount and more.
	/// </summary>
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static List<Touch> list = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return list.Count; } }
		public static Touch[] touches { get { return list.ToArray(); } }

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}
	}
}
