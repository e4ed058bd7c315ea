// Stand-in for the Heyzap ad SDK: prints what it shows and tells the listeners; fill follows ADS_NO_FILL.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	/// <summary>
	/// Does nothing here, whereas the real SDK starts itself with the publisher id and options.
	/// </summary>
	public static void start(string publisherId, int options) { }
}

public static class HZInterstitialAd
{
	public delegate void AdDisplayListener(string adState, string adTag);

	static AdDisplayListener listener;

	public static void setDisplayListener(AdDisplayListener displayListener)
	{
		listener = displayListener;
	}

	public static void show(string tag)
	{
		if (AdFill.Has("heyzap")) {
			AdFill.Print("heyzap", "interstitial shown (" + tag + ")");
			Tell("show", tag);
			Tell("hide", tag);
		}
		else
			Tell("failed", tag);
	}

	static void Tell(string state, string tag)
	{
		Engine.NextFrame(() => listener?.Invoke(state, tag));
	}
}

public static class HZVideoAd
{
	public delegate void AdDisplayListener(string adState, string adTag);

	static AdDisplayListener listener;
	static HashSet<string> fetched = new HashSet<string>();

	public static void setDisplayListener(AdDisplayListener displayListener)
	{
		listener = displayListener;
	}

	public static void fetch(string tag)
	{
		if (AdFill.Has("heyzap")) {
			fetched.Add(tag);
			Tell("available", tag);
		}
		else
			Tell("fetched_failed", tag);
	}

	public static bool isAvailable(string tag)
	{
		return AdFill.Has("heyzap") && fetched.Contains(tag);
	}

	public static void show(string tag)
	{
		fetched.Remove(tag);
		AdFill.Print("heyzap", "video shown (" + tag + ")");
		Tell("show", tag);
		Tell("hide", tag);
	}

	static void Tell(string state, string tag)
	{
		Engine.NextFrame(() => listener?.Invoke(state, tag));
	}
}
