// Stand-in for the Vungle video ad plug-in: prints the videos it plays; fill follows ADS_NO_FILL.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Vungle
{
	public static event Action onAdEndedEvent;

	public static void init(string androidAppId, string iosAppId) { }

	public static bool isAdvertAvailable()
	{
		return AdFill.Has("vungle");
	}

	public static void playAd(bool incentivized, string user)
	{
		AdFill.Print("vungle", "video shown");
		Engine.NextFrame(() => onAdEndedEvent?.Invoke());
	}
}
