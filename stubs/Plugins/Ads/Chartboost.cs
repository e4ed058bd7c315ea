// Stand-in for the Chartboost ad plug-in: prints what it shows; fill follows ADS_NO_FILL.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

#pragma warning disable CS0067
namespace Prime31
{
	public static class Chartboost
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;
		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFailToCacheMoreAppsEvent;
		public static event Action<string, string> didFinishMoreAppsEvent;
		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;
		public static event Action<string, string> didFinishRewardedVideoEvent;
		public static event Action<int> didCompleteRewardedVideoEvent;

		static HashSet<string> cachedVideos = new HashSet<string>();

		/// <summary>
		/// Does nothing here, whereas the real plug-in starts the Chartboost SDK with these ids and
		/// signatures.
		/// </summary>
		public static void init(string androidAppId, string androidAppSignature, string iosAppId, string iosAppSignature) { }

		public static void showInterstitial(string location)
		{
			if (AdFill.Has("chartboost"))
				AdFill.Print("chartboost", "interstitial shown (" + location + ")");
			else
				Engine.NextFrame(() => didFailToCacheInterstitialEvent?.Invoke(location, "no ad to show"));
		}

		public static void cacheRewardedVideo(string location)
		{
			if (AdFill.Has("chartboost")) {
				cachedVideos.Add(location);
				Engine.NextFrame(() => didCacheRewardedVideoEvent?.Invoke(location));
			}
			else
				Engine.NextFrame(() => didFailToLoadRewardedVideoEvent?.Invoke(location, "no ad to show"));
		}

		public static bool hasCachedRewardedVideo(string location)
		{
			return AdFill.Has("chartboost") && cachedVideos.Contains(location);
		}

		/// <summary>
		/// Raises no event here, unlike the real plug-in, which reports the watched video through
		/// didCompleteRewardedVideoEvent.
		/// </summary>
		public static void showRewardedVideo(string location)
		{
			cachedVideos.Remove(location);
			AdFill.Print("chartboost", "rewarded video shown (" + location + ")");
		}
	}
}
