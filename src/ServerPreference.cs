// Gold is the player's coins; every grant, charge and refund moves Constants' saved balances.
public static class ServerPreference {

	public static int GetGold () {
		return Constants.getPlayerCoins();
	}

	public static int GetCash () {
		return Constants.getPlayerCash();
	}

	public static void AddGold (int gold) {
		Constants.setPlayerCoins(Constants.getPlayerCoins() + gold);
	}

	public static void AddCash (int cash) {
		Constants.setPlayerCash(Constants.getPlayerCash() + cash);
	}

	public static void AddXP (int xp) {
		Constants.setPlayerXp(Constants.getPlayerXp() + xp);
	}
}
