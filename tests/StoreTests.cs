/*
 * Checks the in-app store: offers credit currency only when the billing side has the item marked
 * paid and the receipt verifier accepts it. It also checks that panels slide on their tweens, that
 * back steps out in two presses and that each step is logged as a design event. Build starts from
 * a fresh scene with 5 gold and 7 cash, an active billing handler, and menu, store and shop
 * objects wired while inactive, then plays 6 frames. Events reads the logged event names in order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests {
	GameObject store;
	MainMenu menu;
	InAppScreenHandler screen;

	AnimateTweenUsingPositionArray Slide (string name) {
		// Each tween moves between x 1 and x 2 from an object created at the origin, so an x of 0
		// means it never moved.
		AnimateTweenUsingPositionArray a = Scene.Active(name, store, typeof(AnimateTweenUsingPositionArray)).GetComponent<AnimateTweenUsingPositionArray>();
		a.positions = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) };
		return a;
	}

	TextMesh Text (string name, GameObject parent) {
		return Scene.Active(name, parent, typeof(TextMesh)).GetComponent<TextMesh>();
	}

	IAPScreenManager Build () {
		Scene.Fresh();
		Constants.setPlayerCoins(5);
		Constants.setPlayerCash(7);
		Scene.Active("Billing", null, typeof(InAppHandler));
		GameObject menuObject = Scene.Make("Menu", null, typeof(MainMenu));
		menu = menuObject.GetComponent<MainMenu>();
		menu.goldText = menu.cashText = Text("Balance", menuObject);
		store = Scene.Make("Store", null, typeof(IAPScreenManager));
		IAPScreenManager m = store.GetComponent<IAPScreenManager>();
		m.CoinsPanel = Slide("CoinsPanel");
		m.CashPanel = Slide("CashPanel");
		m.CoinsButton = Slide("CoinsButton");
		m.CashButton = Slide("CashButton");
		m.IAPScreen = Slide("Screen");
		m.MenuScript = menu;
		GameObject shop = Scene.Make("Shop", null, typeof(InAppScreenHandler));
		screen = shop.GetComponent<InAppScreenHandler>();
		screen.coinCurrency = Text("Gold", shop);
		screen.cashCurrency = Text("Cash", shop);
		screen.CoinsPanel = Scene.Active("Coins", shop);
		screen.CashPanel = Scene.Active("Cash", shop);
		menuObject.SetActive(true);
		store.SetActive(true);
		shop.SetActive(true);
		Scene.Play(0.1f);
		return m;
	}

	static string[] Events () {
		// The capture stops at whitespace, so "Design event: Store:BuyGold15" yields
		// Store:BuyGold15.
		return Regex.Matches(Scene.Log, @"Design event: (\S+)").Select(e => e.Groups[1].Value).ToArray();
	}

	static float X (AnimateTweenUsingPositionArray a) {
		return a.transform.localPosition.x;
	}

	[Fact]
	public void OfferCreditsOnlyAPaidAndVerifiedPurchase () {
		IAPScreenManager m = Build();
		Assert.Single(Regex.Matches(Scene.Log, "queryInventorySucceededEvent"));
		Assert.Contains("Ad Status = False", Scene.Log);
		Assert.Equal("5", screen.coinCurrency.text);
		Assert.Equal("7", screen.cashCurrency.text);

		m.SendMessage("Offer1Selected");
		Assert.Equal(5, Constants.getPlayerCoins());
		Assert.False(PreferenceManager.AdsRemoved);

		// Offer7 sells Cash1: with it paid and the receipt accepted, cash goes from 7 to 7 + 3750
		// = 3757.
		GoogleIAB.markPaid(InAppHandler.InAppID_Cash1);
		PurchaseVerificationServer.AcceptsReceipts = true;
		m.SendMessage("Offer7Selected");
		Assert.Equal(3757, Constants.getPlayerCash());
		Assert.Equal("3757", screen.cashCurrency.text);
		Assert.Contains("consumePurchaseSucceededEvent: wtb0008", Scene.Log);
		Assert.True(PreferenceManager.AdsRemoved);
		Assert.Equal(new[] { "Store:BuyGold15", "Store:BuyGold15:Fail", "Store:BuyCash3750", "Store:BuyCash3750:Success" }, Events());
	}

	[Fact]
	public void PanelsSlideBackIsTwoStepAndTheFlowIsLoggedOnce () {
		IAPScreenManager m = Build();
		// Set as if the menu had opened the store; the first back is expected to keep it and the
		// second to clear it.
		menu.isIAPView = true;
		m.SendMessage("onGetCoins");
		// Sent twice, but Store:AddGold is expected to be logged only once.
		m.SendMessage("onGetCoins");
		Scene.Play(0.5f);
		// After 0.5 s the coins panel is expected to be still on its way to x 1.
		Assert.InRange(X(m.CoinsPanel), 0.1f, 0.9f);
		Scene.Play(1);
		Assert.Equal(new[] { 1f, 2f, 2f, 0f }, new[] { X(m.CoinsPanel), X(m.CoinsButton), X(m.CashButton), X(m.CashPanel) });

		m.SendMessage("onBACK");
		Scene.Play(1.5f);
		Assert.Equal(new[] { 2f, 1f, 1f, 2f, 0f }, new[] { X(m.CoinsPanel), X(m.CoinsButton), X(m.CashButton), X(m.CashPanel), X(m.IAPScreen) });
		Assert.True(menu.isIAPView);
		m.SendMessage("onBACK");
		Scene.Play(3);
		Assert.Equal(2f, X(m.IAPScreen));
		Assert.False(menu.isIAPView);

		m.SendMessage("onGetCash");
		m.SendMessage("onGetCoins");
		// The flow string carries over the backs: onGetCash appends :AddCash to the earlier
		// AddGold, and the last onGetCoins adds no event.
		Assert.Equal(new[] { "Store:AddGold", "Store:AddGold:AddCash" }, Events());
	}

	[Fact]
	public void EachPurchaseEndFiresOnlyItsOwnTapsHandlers () {
		IAPScreenManager m = Build();
		PurchaseVerificationServer.AcceptsReceipts = true;
		// Offers 1, 8 and 9 are tapped unpaid and fail; offers 2, 3 and 4 are marked paid before
		// their taps.
		m.SendMessage("Offer1Selected");
		GoogleIAB.markPaid(InAppHandler.InAppID_Coins2);
		m.SendMessage("Offer2Selected");
		GoogleIAB.markPaid(InAppHandler.InAppID_Coins3);
		m.SendMessage("Offer3Selected");
		m.SendMessage("Offer8Selected");
		PurchaseVerificationServer.AcceptsReceipts = false;
		GoogleIAB.markPaid(InAppHandler.InAppID_Cash1);
		// Paid but refused: cash stays at 7 and, by the expected list, no end event is logged for
		// this tap.
		m.SendMessage("Offer7Selected");
		Assert.Equal(7, Constants.getPlayerCash());
		m.SendMessage("Offer9Selected");
		GoogleIAB.markPaid(InAppHandler.InAppID_Coins4);
		m.SendMessage("Offer4Selected");
		// The refused purchase stays owned: tapped again, the inventory verifies it.
		PurchaseVerificationServer.AcceptsReceipts = true;
		m.SendMessage("Offer4Selected");

		// 5 starting gold plus 30, 80 and 165 from the verified coin packs: 280.
		Assert.Equal(280, Constants.getPlayerCoins());
		Assert.Equal(new[] { "Store:BuyGold15:Fail", "Store:BuyGold30:Success", "Store:BuyGold80:Success", "Store:BuyCash7500:Fail", "Store:BuyCash20000:Fail", "Store:BuyGold165:Success" },
			Events().Where(e => e.EndsWith(":Fail") || e.EndsWith(":Success")));
	}
}
