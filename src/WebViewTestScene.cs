/*
 * Handles button clicks. Outside the Editor, the "ViewWebsite" button opens m_url through the
 * WebViewHandler singleton; in the Editor it only logs.
 */
using UnityEngine;

public class WebViewTestScene : MonoBehaviour
{
	public string m_url = "https://social.example/pages/sample-page";

	public void OnButtonClick(string buttonName)
	{
		if (buttonName == "ViewWebsite")
		{
			if(Application.isEditor == false)
			{
				// Use the iOS plugin:
				Singleton<WebViewHandler>.Instance.openURL(m_url);
			}
			else
			{
				Debug.Log("WebViewTestScene:: Cannot view WebView in Editor.");
			}
		}
	}

}
