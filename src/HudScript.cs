/*
 * Drives the mission HUD: the kill count text and bar, the health bar, and the game-over and
 * mission-complete panels. Completing a level also adds Constants.CashReward and Level_XP to the
 * saved balances.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
	public TextMesh enemyCountText;
	public FillerBar enemyBar;
	public FillerBar healthBar;
	public GameObject gameOverPanel;
	public GameObject missionCompletePanel;

	public void UpdateEnemyCountAndBar (int eliminated, int total) {
		enemyCountText.text = eliminated + "/" + total;
		enemyBar.updateBar(enemyBar.maximum * eliminated / total);
	}

	public void updateHealthBar (float fraction) {
		healthBar.updateBar(healthBar.maximum * fraction);
	}

	public void gameOver () {
		gameOverPanel.SetActive(true);
	}

	public void lvlComplete () {
		missionCompletePanel.SetActive(true);
		ServerPreference.AddCash(Constants.CashReward);
		ServerPreference.AddXP(Constants.Level_XP);
	}
}
