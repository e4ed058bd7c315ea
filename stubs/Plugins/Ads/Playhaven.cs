// Stand-in for the PlayHaven ad SDK: prints the app-open reports and the content it shows; fill follows ADS_NO_FILL.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

#pragma warning disable CS0067
public static class Playhaven
{
	/// <summary>
	/// Ignores both keys here, whereas the real SDK is set up with them.
	/// </summary>
	public static void init(string token, string secret) { }

	public static void requestAppOpen()
	{
		AdFill.Print("playhaven", "app open reported");
	}

	public static void sendContentRequest(string placement, bool showsOverlay, bool animated)
	{
		if (AdFill.Has("playhaven"))
			AdFill.Print("playhaven", placement + " shown");
		else
			Engine.NextFrame(() => PlayhavenManager.RequestFailed(placement, "no content"));
	}
}

public static class PlayhavenManager
{
	public static event Action<string, string> contentRequestFailedEvent;
	public static event Action<string> openRequestFailedEvent;
	public static event Action<string, string> contentDismissedEvent;

	internal static void RequestFailed(string placement, string error)
	{
		contentRequestFailedEvent?.Invoke(placement, error);
	}
}
