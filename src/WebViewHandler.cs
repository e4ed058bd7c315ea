/*
 * Opens a URL with Application.OpenURL, except in the Editor, where it only logs a message.
 */
using UnityEngine;

public class WebViewHandler : Singleton<WebViewHandler>
{
	public void openURL(string url)
	{
		if(Application.isEditor == true)
		{
			Debug.Log("WebViewHandler:: Cannot open WebView in Editor.");
			return;
		}
		Application.OpenURL(url);
	}

}
