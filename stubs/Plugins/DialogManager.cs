// Stand-in for the native dialog plug-in: prints the dialog; the device's buttons arrive as the messages OnYes and OnNo.
using System;
using UnityEngine;

public class DialogManager : MonoBehaviour {
	static DialogManager instance;

	string yesLabel = "Yes";
	string noLabel = "No";
	Action<bool> callback;

	public static DialogManager Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject("DialogManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DialogManager>();
			}
			return instance;
		}
	}

	public void SetLabel(string yes, string no, string close) {
		yesLabel = yes;
		noLabel = no;
	}

	public void ShowSelectDialog(string title, string message, Action<bool> callback) {
		this.callback = callback;
		// Only logs here; the real plug-in opens a native dialog and calls back on a press.
		Debug.Log("[dialog] " + title + ": " + message + " [" + yesLabel + "] [" + noLabel + "]");
	}

	public void OnYes() {
		Answer(true);
	}

	public void OnNo() {
		Answer(false);
	}

	void Answer(bool result) {
		Action<bool> answer = callback;
		callback = null;
		if (answer != null) answer(result);
	}
}
