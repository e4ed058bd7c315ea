// Stand-in for NGUI's text input: typed text arrives as OnInput and goes into its label ('\b' erases).
using UnityEngine;

public class UIInput : MonoBehaviour {
	public UILabel label;

	void OnInput(string input) {
		foreach (char c in input) {
			if (c == '\b') {
				if (label.text.Length > 0) label.text = label.text.Substring(0, label.text.Length - 1);
			}
			else label.text += c;
		}
	}
}
