// Stand-in for the game's purchase-verification server (not rebuilt): it refuses every receipt unless a test sets AcceptsReceipts.
using System;
using System.Text.Json;

public static class PurchaseVerificationServer {
	public static bool AcceptsReceipts;

	public static void Verify (string purchaseData, string signature, Action<bool, string> onAnswer) {
		if (!AcceptsReceipts) {
			onAnswer(false, null);
			return;
		}
		using JsonDocument receipt = JsonDocument.Parse(purchaseData);
		onAnswer(true, receipt.RootElement.GetProperty("productId").GetString());
	}
}
