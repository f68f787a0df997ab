/*
 * Checks that tanks unlock by the saved XP level and that the test panel's grants reach the
 * balances and menu texts. XP_LEVEL is written after Fresh, which clears saved preferences; at
 * level 4, tank 3 unlocks and tank 4 does not.
 */
using UnityEngine;
using Xunit;

public class UnlockAndTestPanelTests {
	[Fact]
	public void TanksUnlockByXpLevel () {
		Scene.Fresh();
		ItemLockUnlockDetail garage = Scene.Active("Garage", null, typeof(ItemLockUnlockDetail)).GetComponent<ItemLockUnlockDetail>();
		Assert.True(garage.IsTankUnlocked(1));
		Assert.False(garage.IsTankUnlocked(2));
		PlayerPrefs.SetInt("XP_LEVEL", 4);
		Assert.True(garage.IsTankUnlocked(3));
		Assert.False(garage.IsTankUnlocked(4));
	}

	[Fact]
	public void TheTestPanelGrantsAndRefreshesTheMenu () {
		Scene.Fresh();
		MainMenu menu = MissionSelectTests.Menu();
		GameObject panel = Scene.Active("TestPanel", menu.gameObject, typeof(TestPanel));
		Scene.Play(0.1f);
		foreach (string grant in new[] { "AddXP", "AddGold", "AddSilver" })
			panel.SendMessage(grant);

		Assert.Equal(100, Constants.getPlayerXp());
		Assert.Equal("1000", menu.goldText.text);
		Assert.Equal("10000", menu.cashText.text);
	}
}
