/*
 * Configures AdColony on Awake from PluginsConfiguration and publishes itself as instance.
 * ShowVideoAd plays the zone's video only when one is available and returns whether it did.
 */
using UnityEngine;

public class AdColonyController : MonoBehaviour {
	public static AdColonyController instance;

	#region Loading/Unloading
	void Awake ()
	{
		instance = this;
		AdColony.Configure(PluginsConfiguration.adColonyAppVersion, PluginsConfiguration.adColonyAndroidAppId, PluginsConfiguration.adColonyAndroidZoneId);
	}
	#endregion

	#region Custom Methods
	public bool ShowVideoAd()
	{
		if (AdColony.IsVideoAvailable(PluginsConfiguration.adColonyAndroidZoneId)) {
			AdColony.ShowVideoAd(PluginsConfiguration.adColonyAndroidZoneId);
			return true;
		}
		return false;
	}
	#endregion
}
