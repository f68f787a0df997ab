/*
 * The mission select test builds a main menu and three level buttons under a
 * LevelButtonsInitializer and sets the player's XP. It checks each button's lock state, look and
 * entry animation, then presses level 2 and checks the stored level, the raised event, the scene
 * loaded and the analytics line logged.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionSelectTests {
	/// <summary>
	/// A main menu with gold and cash text, switched on.
	/// </summary>
	internal static MainMenu Menu () {
		MainMenu menu = Scene.Make("MainMenu", null, typeof(MainMenu)).GetComponent<MainMenu>();
		menu.goldText = Scene.Active("Gold", menu.gameObject, typeof(TextMesh)).GetComponent<TextMesh>();
		menu.cashText = Scene.Active("Cash", menu.gameObject, typeof(TextMesh)).GetComponent<TextMesh>();
		menu.gameObject.SetActive(true);
		return menu;
	}

	[Fact]
	public void ButtonsFollowXpAndPressingAMissionStoresItAndLoadsItsScene () {
		Scene.Fresh();
		Constants.setPlayerXp(150);
		Menu();
		GameObject list = Scene.Make("Missions", null, typeof(LevelButtonsInitializer));
		LevelButtonController[] buttons = new LevelButtonController[3];
		for (int level = 1; level <= 3; level++) {
			GameObject button = Scene.Make("" + level, list, typeof(LevelButtonController));
			buttons[level - 1] = button.GetComponent<LevelButtonController>();
			buttons[level - 1].level = level;
			// With 150 XP, the unlock thresholds of 0, 100 and 200 leave only level 3 locked.
			buttons[level - 1].unlockXP = (level - 1) * 100;
			foreach (string state in new[] { "SerialCurrent", "SerialNew", "SerialOld" })
				Scene.Active(state, button, typeof(tk2dButton), typeof(tk2dSprite));
			button.SetActive(true);
		}
		list.SetActive(true);
		Scene.Play(0.1f);

		Assert.Equal(new[] { 31, 37, 38 }, Array.ConvertAll(buttons, b => b.kp));
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(buttons, b => b.isLocked));
		Assert.True(buttons[2].lockedState.activeSelf && !buttons[2].currentState.activeSelf);
		// Level 2, the highest unlocked, is the current one. It starts hidden, and by 0.6 s it
		// shows while still below full scale.
		Assert.Equal("current-level-bg-pressed", buttons[1].currentState.GetComponent<tk2dButton>().buttonUpSprite);
		Assert.False(buttons[1].gameObject.activeSelf);
		Scene.Play(0.5f);
		Assert.True(buttons[1].gameObject.activeSelf);
		Assert.True(buttons[1].transform.localScale.x < 1);

		bool level2 = false;
		Action raised = () => level2 = true;
		LevelButtonsInitializer.OnLevel2Selected += raised;
		buttons[1].SendMessage("OnSerialHuntPressed");
		// The handler is removed right after the press so the static event does not keep it.
		LevelButtonsInitializer.OnLevel2Selected -= raised;

		Assert.True(level2);
		Assert.Equal(2, Constants.Selected_Level);
		Assert.Equal(2, LMC.currentLevelData.levelNumber);
		Assert.Equal(2, Tank3DMenuTutorialManager.GetTutorialLevelTrack());
		Assert.Equal("LevelScene2", Application.loadedLevelName);
		Assert.Contains("Design event: MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen:Mission2", Scene.Log);
	}
}
