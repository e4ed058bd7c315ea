/*
 * Handles a named UI button click. For "ViewApp" outside the Editor, it asks AppstoreHandler to
 * open the store page for the Android bundle ID; in the Editor it only logs.
 */
using UnityEngine;

public class AppstoreTestScene : MonoBehaviour
{
    public string m_appID_IOS = "YOUR_ITUNES_APP_ID";
    //change it with your applicationID number in apple store..

    public string m_appID_Android = "YOUR_ANDROID_BUNDLE_ID";

    public void OnButtonClick(string buttonName)
    {
        if (buttonName == "ViewApp")
        {
            if (!Application.isEditor)
            {
                    AppstoreHandler.Instance.openAppInStore(m_appID_Android);
            }else{
				Debug.Log ("AppstoreTestScene:: Cannot view app in Editor.");
			}
        }
    }
}
