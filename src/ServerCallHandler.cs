/*
 * Turns the verification server's yes-or-no answer on a purchase receipt into a status code and
 * message for the callback. Logging goes to Unity's console.
 */
using System;
using UnityEngine;
using ServerConstants;

public static class ServerCallHandler {

	public static void VerifyInappPurchase (MonoBehaviour caller, string purchaseData, string signature, Action<ResponceStatusCodes, string, string> callback) {
		PurchaseVerificationServer.Verify(purchaseData, signature, (bool accepted, string sku) => {
			if (accepted)
				callback(ResponceStatusCodes.Success, "Purchase verified", sku);
			else
				callback(ResponceStatusCodes.FailToupdate, "Purchase refused", sku);
		});
	}

	public static void PrintMessageInLog (string message) {
		Debug.Log(message);
	}
}
