using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour {
	public static UnityAdsController instance;
	#region Loading/Unloading
	void Awake ()
	{
		instance = this;
		if (Advertisement.isSupported) { // If the running platform is supported
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(PluginsConfiguration.UnityAdsGameIDAndroid, false); // Initialize with the given game id
		} else {
			Debug.Log("Platform not supported");
		}
	}
	void Start () {
	}
	void Update () {
	
	}
	#endregion

	#region custom methods
	public bool ShowVideoAd () {
		if (Advertisement.isReady()) { // Check if the ad content is ready
			ShowOptions showOptions = new ShowOptions(); // Set options for showing the ad
			showOptions.pause = true;
			showOptions.resultCallback = result => {
				Debug.Log(result.ToString());
				if (result.ToString() == "Failed") { // Failed if media cannot be played
				} else if (result.ToString() == "Skipped") { // Skipped is received for incomplete playback
				} else if (result.ToString() == "Finished") { // Finished is received when the whole video has been played
				}
			};
			Advertisement.Show(null, showOptions);
			return true;
		}
		return false;
	}
	#endregion
}
