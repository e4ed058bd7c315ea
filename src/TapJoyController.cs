using UnityEngine;
using TapjoyUnity;

public class TapJoyController : MonoBehaviour {
	public static TapJoyController instance;

	TJPlacement p;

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
		p = TJPlacement.CreatePlacement ("video");
		
		p.RequestContent();
		print ("TapJoyConnected");
	}
	#endregion

	#region Custom Methods
	public bool ShowVideoAd()
	{
		if (p != null && p.IsContentReady()) {
			p.ShowContent();
			p.RequestContent();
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
