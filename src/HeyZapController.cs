using UnityEngine;

/// <summary>
/// Wraps Heyzap. Interstitial failures advance the ad chain, and video ads are prefetched under the
/// "default" tag.
/// </summary>
public class HeyZapController : MonoBehaviour
{
	public static HeyZapController instance;
	
	private  bool fetched = false;

	private static HZVideoAd.AdDisplayListener videoListener;

	void Awake()
	{
		instance = this;
		HeyzapAds.start(PluginsConfiguration.HeyZapPublisherID, HeyzapAds.FLAG_NO_OPTIONS);


		HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag) {
			if (adState.Equals("show")) {
				// Notification that an ad has been shown to the user
			}
			
			if (adState.Equals("hide")) {
				// Notification that an ad has been hidden
			}
			
			if (adState.Equals("click")) {
				// Notification that an ad has been clicked on by a user
			}
			
			// Moves the current interstitial placement to its next network.
			if (adState.Equals("failed")) {
				// Notification that an ad has failed to be shown

				AdsController.instance.ShowNextAd("heyzap");
			}
			
			if (adState.Equals("available")) {
				// Notification that an ad is ready
				fetched = true;
			}
			
			if (adState.Equals("fetched_failed")) {
				// Notification that an ad was fetched but failed to load
				fetched = false;
			}
			
			if (adState.Equals("audio_starting")) {
				// Notification that some Android ads will autoplay audio before displaying themselves
			}
			
			if (adState.Equals("audio_finished")) {
			}
		};

		HZInterstitialAd.setDisplayListener(interstitialListener);



		// Video states are only logged. A missing video shows up as ShowVideo returning false.
		HZVideoAd.AdDisplayListener videoListener = delegate(string adState, string adTag) {
			if (adState.Equals("show")) {
				// Notification that an ad has been shown to the user
			}
			
			if (adState.Equals("hide")) {
				// Notification that an ad has been hidden
			}
			
			if (adState.Equals("click")) {
				// Notification that an ad has been clicked on by a user
			}
			
			if (adState.Equals("failed")) {
				// Notification that an ad has failed to be shown
			}
			
			if (adState.Equals("available")) {
				// Notification that an ad is ready
				Debug.Log("HeyZap: Video ad fetched");
			}
			
			if (adState.Equals("fetched_failed")) {
				// Notification that an ad was fetched but failed to load
				Debug.Log("HeyZap: Video ad fetching failed");	
			}
			
			if (adState.Equals("audio_starting")) {
				// Notification that some Android ads will autoplay audio before displaying themselves
			}
			
			if (adState.Equals("audio_finished")) {
			}
		};
				

		HZVideoAd.setDisplayListener(videoListener);
	}

	void Start()
	{
		HZVideoAd.fetch("default");
	}

	void Update()
	{

	}

	public void ShowAd()
	{
		// Shown without an availability check, so a failure arrives through the interstitial
		// listener.
		HZInterstitialAd.show("default");
	}

	public bool ShowVideo()
	{
		if(HZVideoAd.isAvailable("default"))
		{
			HZVideoAd.show("default");
			// Fetches the next video right after showing, so a later call can find one ready.
			HZVideoAd.fetch("default");
			return true;
		}
		return false;
	}
}
