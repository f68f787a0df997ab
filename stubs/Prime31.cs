// Stand-in for Prime31's Google Play billing plugin: a billing service that answers unpaid unless a test marks a product paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Prime31 {
	public class GooglePurchase {
		public string productId, originalJson, signature;
		public override string ToString () { return productId; }
	}

	public class GoogleSkuInfo {
		public string productId;
		public override string ToString () { return productId; }
	}

	/// <summary>
	/// Each event here fires synchronously inside the call, while the plugin raises its events
	/// later from the Android side.
	/// </summary>
	public static class GoogleIAB {
		static List<string> paid = new List<string>();
		static List<GooglePurchase> owned = new List<GooglePurchase>();

		/// <summary>
		/// The key is ignored and billing is always reported as supported. The plugin checks
		/// billing on the device and can raise billingNotSupportedEvent instead.
		/// </summary>
		public static void init (string key) {
			GoogleIABManager.billingSupported();
		}

		public static void queryInventory (string[] skus) {
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus) infos.Add(new GoogleSkuInfo { productId = sku });
			// The inventory lists every purchase still owned; the skus only ask for their details.
			GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(owned), infos);
		}

		public static void purchaseProduct (string sku) {
			if (owned.Exists(p => p.productId == sku)) {
				GoogleIABManager.purchaseFailed("Item Already Owned", 7);
				return;
			}
			// Each markPaid pays for one purchase.
			if (!paid.Remove(sku)) {
				GoogleIABManager.purchaseFailed("User canceled", 1);
				return;
			}
			// The receipt JSON holds only productId and the signature is plain text, unlike Google
			// Play's signed purchase data.
			GooglePurchase purchase = new GooglePurchase { productId = sku, originalJson = JsonSerializer.Serialize(new { productId = sku }), signature = "signature:" + sku };
			owned.Add(purchase);
			GoogleIABManager.purchaseCompleteAwaitingVerification(purchase.originalJson, purchase.signature);
		}

		public static void consumeProduct (string sku) {
			GooglePurchase purchase = owned.Find(p => p.productId == sku);
			if (purchase == null) {
				GoogleIABManager.consumePurchaseFailed("Item not owned: " + sku);
				return;
			}
			owned.Remove(purchase);
			GoogleIABManager.consumePurchaseSucceeded(purchase);
		}

		// Test-only: the user pays for the next purchase of sku.
		public static void markPaid (string sku) { paid.Add(sku); }

		// Test-only: no payments pending, nothing owned.
		public static void reset () {
			paid.Clear();
			owned.Clear();
		}
	}

	public static class GoogleIABManager {
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported () { billingSupportedEvent?.Invoke(); }
		internal static void queryInventorySucceeded (List<GooglePurchase> owned, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(owned, skus); }
		internal static void purchaseCompleteAwaitingVerification (string purchaseData, string signature) { purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature); }
		internal static void purchaseFailed (string error, int code) { purchaseFailedEvent?.Invoke(error, code); }
		internal static void consumePurchaseSucceeded (GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
		internal static void consumePurchaseFailed (string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class Utils {
		public static void logObject (object obj) {
			if (obj is IEnumerable items && !(obj is string)) {
				foreach (object item in items) Debug.Log(item);
			} else {
				Debug.Log(obj);
			}
		}
	}
}
