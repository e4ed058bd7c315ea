/*
 * Registers itself as the static instance and hooks Tapjoy events in Awake. Once Tapjoy connects,
 * it creates a video placement and starts loading content. ShowVideoAd shows the loaded video,
 * immediately requests the next one, and returns false when nothing is ready.
 */
using UnityEngine;
using TapjoyUnity;

public class TapJoyController : MonoBehaviour {
	public static TapJoyController instance;

	TJPlacement videoPlacement;

	#region Loading/Unloading
	void Awake ()
	{
		instance = this;

		TJPlacement.OnContentShow += OnContentShow;
		TJPlacement.OnContentDismiss += OnContentDismiss;
		
		Tapjoy.OnConnectSuccess += TapJoyConnected;
	}
	
	void TapJoyConnected()
	{
		videoPlacement = TJPlacement.CreatePlacement ("video");
		
		videoPlacement.RequestContent();
		print ("TapJoyConnected");
	}
	#endregion

	#region Custom Methods
	public bool ShowVideoAd()
	{
		if (videoPlacement != null && videoPlacement.IsContentReady()) {
			videoPlacement.ShowContent();
			videoPlacement.RequestContent();
			return true;
		}
		return false;
	}
	#endregion

	#region Callback Methods
	public void OnContentShow(TJPlacement placement)
	{

	}
	
	public void OnContentDismiss(TJPlacement placement)
	{
	
	}
	#endregion
}
