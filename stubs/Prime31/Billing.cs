// Stand-in for the Prime31 Google Play billing plug-in (not its code), written from how the game's
// scripts call it. It answers a frame later, as the device would, and unpaid: a purchase fails and
// the inventory holds nothing bought. Only a test may set GoogleIAB.testPaid to have it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		// For tests only, nothing else sets it: while true, a purchase is paid (purchaseSucceededEvent
		// with the product in state Purchased), and the product is then owned until consumed.
		public static bool testPaid = false;

		public static void init(string publicKey)
		{
			Debug.Log("GoogleIAB.init");
			PluginDevice.Later(GoogleIABManager.billingSupported);
		}

		// Answers with the products bought and not consumed (none unless a test paid).
		public static void queryInventory(string[] skus)
		{
			Debug.Log("GoogleIAB.queryInventory " + string.Join(", ", skus));
			PluginDevice.Later(delegate
			{
				List<GooglePurchase> purchases = new List<GooglePurchase>();
				foreach (string sku in PluginDevice.Get().owned)
				{
					purchases.Add(new GooglePurchase(sku));
				}
				GoogleIABManager.queryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
			});
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("GoogleIAB.purchaseProduct " + sku);
			bool paid = testPaid;
			PluginDevice.Later(delegate
			{
				List<string> owned = PluginDevice.Get().owned;
				if (!paid)
				{
					GoogleIABManager.purchaseFailed("Purchase of " + sku + " was not completed");
				}
				else if (owned.Contains(sku))
				{
					GoogleIABManager.purchaseFailed("Item already owned: " + sku);
				}
				else
				{
					owned.Add(sku);
					GoogleIABManager.purchaseSucceeded(new GooglePurchase(sku));
				}
			});
		}

		public static void consumeProduct(string sku)
		{
			Debug.Log("GoogleIAB.consumeProduct " + sku);
			PluginDevice.Later(delegate
			{
				if (PluginDevice.Get().owned.Remove(sku))
				{
					GoogleIABManager.consumePurchaseSucceeded(new GooglePurchase(sku));
				}
				else
				{
					GoogleIABManager.consumePurchaseFailed("Item not owned: " + sku);
				}
			});
		}

		public static void consumeProducts(string[] skus)
		{
			foreach (string sku in skus)
			{
				consumeProduct(sku);
			}
		}
	}

#pragma warning disable 67
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported() { PluginDevice.Raise(billingSupportedEvent); }
		internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { PluginDevice.Raise(queryInventorySucceededEvent, purchases, skus); }
		internal static void purchaseSucceeded(GooglePurchase purchase) { PluginDevice.Raise(purchaseSucceededEvent, purchase); }
		internal static void purchaseFailed(string error) { PluginDevice.Raise(purchaseFailedEvent, error); }
		internal static void consumePurchaseSucceeded(GooglePurchase purchase) { PluginDevice.Raise(consumePurchaseSucceededEvent, purchase); }
		internal static void consumePurchaseFailed(string error) { PluginDevice.Raise(consumePurchaseFailedEvent, error); }
	}
#pragma warning restore 67

	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Canceled,
			Refunded
		}

		public string productId;
		public GooglePurchaseState purchaseState;

		internal GooglePurchase(string productId)
		{
			this.productId = productId;
			purchaseState = GooglePurchaseState.Purchased;
		}

		public override string ToString()
		{
			return "GooglePurchase " + productId + " " + purchaseState;
		}
	}

	public class GoogleSkuInfo
	{
	}
}
