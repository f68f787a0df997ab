/*
 * Checks pending upgrades: ItemUpgradeManager keeps a backup, sums each upgrade's costs, charges
 * them when balances allow and otherwise keeps them pending until Reset restores the backup. Panel
 * builds the upgrade panel, whose start-up settles a pending upgrade; Upgrade repeats the upgrade
 * screen's steps.
 */
using System.Reflection;
using ServerConstants;
using UnityEngine;
using Xunit;

public class UpgradeTests {
	NewStoreScript store;
	AnimateTweenUsingPositionArray wait;

	ItemUpgradePanel Panel () {
		GameObject go = Scene.Make("Upgrade", null, typeof(ItemUpgradePanel), typeof(NewStoreScript));
		store = go.GetComponent<NewStoreScript>();
		foreach (FieldInfo field in typeof(NewStoreScript).GetFields())
			field.SetValue(store, Scene.Active(field.Name, go, typeof(TextMesh)).GetComponent<TextMesh>());
		wait = Scene.Active("Wait", go, typeof(AnimateTweenUsingPositionArray)).GetComponent<AnimateTweenUsingPositionArray>();
		wait.positions = new[] { Vector3.up, Vector3.right };
		ItemUpgradePanel panel = go.GetComponent<ItemUpgradePanel>();
		panel.WaitScreen = wait;
		panel.store = store;
		go.SetActive(true);
		// One second lets the wait tween reach its second position, Vector3.right.
		Scene.Play(1);
		return panel;
	}

	// What the upgrade screen does: back up, raise gun 1's damage a level, add the costs.
	static void Upgrade (float damage, int cash, int gold) {
		// Called on every upgrade, yet Reset after two upgrades restores damage 10, not 12, so
		// only the first backup in a pending round counts.
		ItemUpgradeManager.LoadBackup();
		PreferenceManager.setAirGunDamage(0, damage);
		PreferenceManager.setAirGunDamageLevel(0, PreferenceManager.getAirGunDamageLevel(0) + 1);
		ItemUpgradeManager.itemUpgraded(cash, gold);
	}

	static void Balances (int gold, int cash) {
		Constants.setPlayerCoins(gold);
		Constants.setPlayerCash(cash);
	}

	void AssertStore (string damage, string level, string gold, string cash) {
		Assert.Equal(new[] { damage, level, gold, cash }, new[] { store.damageText.text, store.damageLevelText.text, store.goldText.text, store.cashText.text });
	}

	[Fact]
	public void PanelStartPaysThePendingUpgrade () {
		Scene.Fresh();
		Balances(50, 500);
		Upgrade(12, 300, 40);
		Panel();
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
		// Charged from 50 gold and 500 cash: 50 - 40 = 10 and 500 - 300 = 200.
		AssertStore("12", "1", "10", "200");
		Assert.Equal(Vector3.right, wait.transform.localPosition);
		Assert.True(Tank3DMenuTutorialManager.IsPostPlayTutorialDone());
	}

	[Fact]
	public void ShortBalanceRestoresAndRefundsThenRetryAndReset () {
		Scene.Fresh();
		Balances(30, 500);
		Upgrade(12, 300, 40);
		ItemUpgradePanel panel = Panel();
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
		// Gold 30 is short of 40: damage and level return to 10 and 0, and the balances become 30
		// + 40 = 70 and 500 + 300 = 800.
		AssertStore("10", "0", "70", "800");

		Upgrade(13, 300, 40);
		panel.Retry();
		// Retry charges the new round: 70 - 40 = 30 and 800 - 300 = 500.
		AssertStore("13", "1", "30", "500");

		Upgrade(14, 100, 10);
		// Reset restores the backup taken at damage 13 and adds the costs back: 30 + 10 = 40 and
		// 500 + 100 = 600.
		panel.Reset();
		Assert.Equal("13", store.damageText.text);
		Assert.Equal(40, Constants.getPlayerCoins());
		Assert.Equal(600, Constants.getPlayerCash());
	}

	[Fact]
	public void PendingRoundBacksUpOnceAddsCostsAndChargesNothingWhenShort () {
		Scene.Fresh();
		Upgrade(12, 100, 10);
		Upgrade(14, 200, 20);
		Assert.True(ItemUpgradeManager.getIsUpgradePending());
		Assert.Equal(300, ItemUpgradeManager.getCashDelta());
		Assert.Equal(30, ItemUpgradeManager.getGoldDelta());

		ResponceStatusCodes code = ResponceStatusCodes.Success;
		Balances(29, 300);
		// The callback records the status; 29 gold is one short of the 30 owed, and nothing is
		// charged.
		ItemUpgradeManager.UpgradeItems(null, (c, m) => code = c);
		Assert.Equal(ResponceStatusCodes.StoreNotEnoughGold, code);
		Assert.Equal(29, Constants.getPlayerCoins());
		Balances(30, 299);
		ItemUpgradeManager.UpgradeItems(null, (c, m) => code = c);
		Assert.Equal(ResponceStatusCodes.StoreNotEnoughCash, code);
		Assert.Equal(30, Constants.getPlayerCoins());
		Assert.Equal(299, Constants.getPlayerCash());
		Assert.True(ItemUpgradeManager.getIsUpgradePending());

		// Reset adds the pending costs to the balances: 30 + 30 = 60 and 299 + 300 = 599.
		ItemUpgradeManager.Reset();
		Assert.Equal(10, PreferenceManager.getAirGunDamage(0));
		Assert.Equal(0, PreferenceManager.getAirGunDamageLevel(0));
		Assert.Equal(60, Constants.getPlayerCoins());
		Assert.Equal(599, Constants.getPlayerCash());
		Assert.False(ItemUpgradeManager.getIsUpgradePending());
		Assert.Equal(0, ItemUpgradeManager.getGoldDelta());
	}
}
