/*
 * Holds the game's shared static state: the selected level, the reward, message and XP set for the
 * running mission, kill counts, and accessors for the saved coins, cash and XP. The currency
 * properties read and write PlayerPrefs on every access, so nothing is cached and a change shows
 * at once.
 */
using UnityEngine;

public static class Constants {
	public static string IAPEventFlowString = "Store";
	public static bool CashSelected;
	public static int Selected_Level = 1;
	public static int LatestLevelNo;
	public static GameObject recentLevelOBJ;
	public static int CashReward;
	public static string Level_Message;
	public static int Level_XP;
	public static bool CurrentLevelRequiresSniper;
	public static int CURRENT_EPISODE = 1;
	public static bool IsBackAllowed;
	public static int kill_count_copter, kill_count_tank, kill_count_soldier;

	public static int currentCoin {
		get { return getPlayerCoins(); }
		set { setPlayerCoins(value); }
	}

	public static int currentCash {
		get { return getPlayerCash(); }
		set { setPlayerCash(value); }
	}

	public static int getPlayerCoins () {
		return PlayerPrefs.GetInt("PlayerCoins", 0);
	}

	public static void setPlayerCoins (int coins) {
		PlayerPrefs.SetInt("PlayerCoins", coins);
	}

	public static int getPlayerCash () {
		return PlayerPrefs.GetInt("PlayerCash", 0);
	}

	public static void setPlayerCash (int cash) {
		PlayerPrefs.SetInt("PlayerCash", cash);
	}

	public static int getPlayerXp () {
		return PlayerPrefs.GetInt("PlayerXp", 0);
	}

	public static void setPlayerXp (int xp) {
		PlayerPrefs.SetInt("PlayerXp", xp);
	}

	// TextMesh does not wrap, so lines are broken at spaces to at most width characters.
	public static string ResolveTextSize (string text, int width) {
		string result = "", line = "";
		foreach (string word in text.Split(' ')) {
			// A word longer than width still goes whole onto its own line. With width 6, "ab cd
			// efgh" gives "ab cd\nefgh".
			if (line.Length > 0 && line.Length + 1 + word.Length > width) {
				result += line + "\n";
				line = word;
			} else {
				line = line.Length > 0 ? line + " " + word : word;
			}
		}
		return result + line;
	}
}
