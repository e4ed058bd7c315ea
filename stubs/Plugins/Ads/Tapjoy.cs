// Stand-in for the Tapjoy ad SDK: connects by itself, prints the placements it shows; fill follows ADS_NO_FILL.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		// The SDK connects on its own: each handler hears of it on the next frame.
		public static event Action OnConnectSuccess
		{
			add { Engine.NextFrame(value); }
			remove { }
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;

		string name;
		bool ready;

		public static TJPlacement CreatePlacement(string name)
		{
			return new TJPlacement { name = name };
		}

		public void RequestContent()
		{
			ready = true;
		}

		public bool IsContentReady()
		{
			return ready && AdFill.Has("tapjoy");
		}

		public void ShowContent()
		{
			ready = false;
			AdFill.Print("tapjoy", name + " shown");
			Engine.NextFrame(() => {
				OnContentShow?.Invoke(this);
				OnContentDismiss?.Invoke(this);
			});
		}
	}
}
