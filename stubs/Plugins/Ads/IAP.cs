// Stand-in for the in-app billing plug-in (Google Play store): it lists products, finds no purchases and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct { }

	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased }

		public string productId;
		public GooglePurchaseState purchaseState;
	}

	public static class IAP
	{
		public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

		public static void init(string androidPublicKey) { }

		public static void requestProductData(string[] iosProductIds, string[] androidProductIds, Action<List<IAPProduct>> completion)
		{
			List<IAPProduct> products = new List<IAPProduct>();
			foreach (string id in androidProductIds)
				products.Add(new IAPProduct());
			Engine.NextFrame(() => completion(products));
		}

		public static void restoreCompletedTransactions(Action<string> completion)
		{
			// The completion is never called here, unlike the real plug-in, which reports restored
			// purchases through it.
			Console.WriteLine("[iap] restore: no purchases found");
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string> completion)
		{
			Engine.NextFrame(() => {
				Console.WriteLine("[iap] " + productId + ": not paid");
				completion(false, "not paid");
			});
		}
	}
}
