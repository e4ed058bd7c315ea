/*
 * Opens an app's store page on the device, given its id.
 */
using UnityEngine;

public class AppstoreHandler : Singleton<AppstoreHandler>
{
	public void openAppInStore(string appID)
	{
		Application.OpenURL("market://details?id=" + appID);
	}
}
