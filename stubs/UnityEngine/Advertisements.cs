// Stand-in for Unity's ad service (UnityEngine.Advertisements), and the ad fill rule (ADS_NO_FILL) that every ad stand-in follows.
using System;

namespace UnityEngine.Advertisements
{
	public static class AdFill
	{
		// False when the environment variable ADS_NO_FILL (comma or space separated) names the network.
		public static bool Has(string network)
		{
			string none = (Environment.GetEnvironmentVariable("ADS_NO_FILL") ?? "").ToLowerInvariant();
			return Array.IndexOf(none.Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries), network) < 0;
		}

		public static void Print(string network, string text)
		{
			Console.WriteLine("[ads] " + network + ": " + text);
		}
	}

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string gameId, bool testMode) { }

		public static bool isReady()
		{
			return AdFill.Has("unityads");
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			AdFill.Print("unityads", "video shown (" + (zoneId ?? "default") + ")");
			Engine.NextFrame(() => options.resultCallback(ShowResult.Finished));
		}
	}
}
