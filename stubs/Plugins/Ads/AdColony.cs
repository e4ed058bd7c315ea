// Stand-in for the AdColony video ad SDK: prints the videos it shows; fill follows ADS_NO_FILL.
using UnityEngine.Advertisements;

public enum ADCVideoZoneType { }

public static class AdColony
{
	public static void Configure(string appVersion, string appId, string zoneId) { }

	public static bool IsVideoAvailable(string zoneId)
	{
		return AdFill.Has("adcolony");
	}

	public static void ShowVideoAd(string zoneId)
	{
		AdFill.Print("adcolony", "video shown (" + zoneId + ")");
	}
}
