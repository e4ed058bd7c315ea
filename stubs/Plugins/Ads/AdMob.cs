// Stand-in for the AdMob ad plug-in: prints the interstitials and banners it shows; fill follows ADS_NO_FILL.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Prime31
{
	public static class AdMob
	{
		public static event Action<string> interstitialFailedEvent;

		static bool bannerShown;

		public static void showInterstitial(string unitId)
		{
			if (AdFill.Has("admob"))
				AdFill.Print("admob", "interstitial shown");
			else
				Engine.NextFrame(() => interstitialFailedEvent?.Invoke("no ad to show"));
		}

		public static void createBanner(string unitId)
		{
			if (!AdFill.Has("admob"))
				return;
			bannerShown = true;
			AdFill.Print("admob", "banner shown");
		}

		public static void destroyBanner()
		{
			if (bannerShown)
				AdFill.Print("admob", "banner hidden");
			bannerShown = false;
		}
	}
}
