// Stand-in for the replay-sharing service: supported, and prints what it does.
using UnityEngine;

public static class Everyplay {
	public static bool IsSupported() {
		return true;
	}

	public static bool IsRecordingSupported() {
		return true;
	}

	public static void PauseRecording() {
		Debug.Log("[replay] recording paused");
	}

	public static void ResumeRecording() {
		Debug.Log("[replay] recording resumed");
	}

	public static void ShowSharingModal() {
		Debug.Log("[replay] sharing dialog shown");
	}

	public static void Show() {
		Debug.Log("[replay] replays shown");
	}
}
