/*
 * Wraps AdMob interstitials and banners with ids from PluginsConfiguration. A failed interstitial
 * is logged and passed on to AdsController.ShowNextAd under the name "admob".
 */
using UnityEngine;
using Prime31;

public class AdMobController : SingletonBehaviour<AdMobController> {
	#region Loading/Unloading
	void OnEnable ()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled controller off
		// the event.
		AdMob.interstitialFailedEvent += OnInterstitialFailed;
	}

	void OnDisable ()
	{
		AdMob.interstitialFailedEvent -= OnInterstitialFailed;
	}
	#endregion

	#region Custom Methods
	public void ShowAd()
	{
		AdMob.showInterstitial(PluginsConfiguration.adMobAndroidInterstitialId);
	}

	public void ShowBanner()
	{
		AdMob.createBanner(PluginsConfiguration.adMobAndroidUnitId);
	}

	public void HideBanner()
	{
		AdMob.destroyBanner();
	}
	#endregion

	#region Callback Methods
	void OnInterstitialFailed(string error)
	{
		Debug.Log("AdMob: interstitial failed: " + error);
		AdsController.instance.ShowNextAd("admob");
	}
	#endregion
}
