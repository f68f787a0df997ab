/*
 * Checks the menu's first-launch welcome, the turret lesson's left-then-right order, text wrapping
 * and, in HintTests, the air-strike and mines hints. Each test builds inactive objects, assigns
 * their fields, activates them and plays frames. Turn drives the joystick through
 * Input.mousePosition and the left mouse key.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	[Fact]
	public void TheFirstLaunchWelcomeOpensTheMissionsAndTypesItsHint () {
		Scene.Fresh();
		// Set true first, so the later false shows the welcome cleared it.
		Constants.IsBackAllowed = true;
		MainMenu menu = MissionSelectTests.Menu();
		// Built inactive; the welcome is expected to show it.
		menu.missionScreen = Scene.Make("Missions", menu.gameObject);
		Tank3DBeforePlayTutorial welcome = Scene.Make("Welcome", null, typeof(Tank3DBeforePlayTutorial)).GetComponent<Tank3DBeforePlayTutorial>();
		welcome.PlayEnforcer = Scene.Make("Enforcer", welcome.gameObject).transform;
		TextMesh hint = Scene.Active("Hint", welcome.PlayEnforcer.gameObject, typeof(TextMesh)).GetComponent<TextMesh>();
		GameObject tutorials = Scene.Make("Tutorials", null, typeof(Tank3DMenuTutorialManager));
		tutorials.GetComponent<Tank3DMenuTutorialManager>().PrePlayTutorial = welcome;
		// Activated only after PrePlayTutorial is assigned; the welcome's effects are expected
		// within the next 6 frames.
		tutorials.SetActive(true);
		Scene.Play(0.1f);

		Assert.True(menu.missionScreen.activeSelf);
		Assert.False(Constants.IsBackAllowed);
		Assert.Contains("Design event: Welcome", Scene.Log);
		welcome.SendMessage("OnPlayPressed");
		// 2.5 s, 150 frames, gives the hint time to finish typing.
		Scene.Play(2.5f);
		Assert.Equal("Lets get familiar\nwith what we have!", hint.text);
		welcome.SendMessage("OnToGamePlayPressed");
		Assert.False(welcome.PlayEnforcer.gameObject.activeSelf);
		Assert.Contains("Design event: Welcome:Play:Battle", Scene.Log);
	}

	[Fact]
	public void TheTurretLessonTakesLeftThenRight () {
		Scene.Fresh("LevelScene1");
		Scene.Stage();
		// The tank stays inactive: the joystick only reads its turret and sets it idle.
		GameObject tank = Scene.Make("Tank", null, typeof(TankController));
		tank.GetComponent<TankController>().TankTurret = Scene.Active("Turret", tank);
		GameObject pad = Scene.Make("Joystick", null, typeof(CNJoystick), typeof(SingleJoyStickController), typeof(Tank3DTurretRotationMonitor));
		SingleJoyStickController stick = pad.GetComponent<SingleJoyStickController>();
		stick.joystick = pad.GetComponent<CNJoystick>();
		stick.Tank = tank.GetComponent<TankController>();
		stick.TankBody = tank;
		pad.SetActive(true);
		string done = "";
		// The static callbacks append to a local string, recording the order they fire in.
		Tank3DTurretRotationMonitor.OnLeftDone = () => done += "L";
		Tank3DTurretRotationMonitor.OnRightDone = () => done += "R";

		// A right turn first fires nothing: left must be done before right counts.
		Turn(100);
		Assert.Equal("", done);
		Turn(-100);
		Assert.Equal("L", done);
		Turn(100);
		Assert.Equal("LR", done);
		// The callbacks are static, so they are cleared to keep them from outliving this test in
		// the shared engine state.
		Tank3DTurretRotationMonitor.OnLeftDone = Tank3DTurretRotationMonitor.OnRightDone = null;
	}

	// Drags the joystick fully sideways for 1.5 s: 22.5 degrees of turret.
	static void Turn (float dx) {
		// Press at (200, 200) for one frame, then move by dx while held for 90 frames, then
		// release for one frame.
		Input.mousePosition = new Vector3(200, 200, 0);
		Input.SetKey(KeyCode.Mouse0, true);
		Scene.Play(1 / 60f);
		Input.mousePosition = new Vector3(200 + dx, 200, 0);
		Scene.Play(1.5f);
		Input.SetKey(KeyCode.Mouse0, false);
		Scene.Play(1 / 60f);
	}

	[Fact]
	public void TextWrapsAtSpacesToTheWidth () {
		Scene.Fresh();
		// Width 5: "ab cd" fits in 5 characters, so the break falls at the second space.
		Assert.Equal("ab cd\nef", Constants.ResolveTextSize("ab cd ef", 5));
		// A word longer than the width, "abcdefg" at 4, stays whole on its own line.
		Assert.Equal("abcdefg\nhi", Constants.ResolveTextSize("abcdefg hi", 4));
		Assert.Equal("one line", Constants.ResolveTextSize("one line", 24));
	}
}

/// <summary>
/// One component serves both hints, told apart by the aircraftTutorial or MinesTutorial flag.
/// </summary>
public class HintTests {
	[Fact]
	public void AirStrikeHintHidesControlsUntilEnabledAndMinesHintHidesItself () {
		Scene.Fresh("LevelScene1");
		GameObject[] controls = new GameObject[6];
		AirAndMinesTutorial[] hints = new AirAndMinesTutorial[2];
		for (int i = 0; i < 2; i++) {
			hints[i] = Scene.Make("Hint" + i, null, typeof(AirAndMinesTutorial)).GetComponent<AirAndMinesTutorial>();
			hints[i].TutorialText = Scene.Active("Text", hints[i].gameObject, typeof(TextMesh)).GetComponent<TextMesh>();
			hints[i].TutorialPanel = Scene.Active("Panel", hints[i].gameObject).transform;
			hints[i].path = Scene.Active("Path", null);
		}
		for (int i = 0; i < 6; i++)
			controls[i] = Scene.Active("Control" + i, null);
		AirAndMinesTutorial air = hints[0], mines = hints[1];
		air.aircraftTutorial = mines.MinesTutorial = true;
		// Controls 0 to 4 fill the air hint's button fields; control 5 only supplies ButtonFire.
		air.Fire = controls[0]; air.Zoom = controls[1]; air.Pause = controls[2]; air.Joystick = controls[3]; air.Gun = controls[4];
		air.ButtonFire = controls[5].transform;
		air.gameObject.SetActive(true);
		mines.gameObject.SetActive(true);
		Scene.Play(3);

		Assert.False(controls[0].activeSelf || controls[3].activeSelf);
		Assert.StartsWith("You can also call for\nhelp", air.TutorialText.text);
		air.enableButtons();
		// enableButtons shows fire and joystick again but leaves the ButtonFire object hidden.
		Assert.True(controls[0].activeSelf && controls[3].activeSelf && !controls[5].activeSelf);
		Assert.True(mines.TutorialPanel.gameObject.activeSelf && air.TutorialPanel.gameObject.activeSelf);
		Scene.Play(1.1f);
		// The air panel closes within 1.1 s of enableButtons; the mines panel needs 6 s more.
		Assert.False(air.TutorialPanel.gameObject.activeSelf);
		Scene.Play(6);
		Assert.False(mines.TutorialPanel.gameObject.activeSelf);

		Scene.Fresh("LevelScene1");
		// Set after Fresh, which clears saved preferences, to mark the mines hint as played.
		PlayerPrefs.SetInt("MinesTutorialPlayed", 1);
		GameObject played = Scene.Make("Hint", null, typeof(AirAndMinesTutorial));
		played.GetComponent<AirAndMinesTutorial>().TutorialText = Scene.Active("Text", played, typeof(TextMesh)).GetComponent<TextMesh>();
		played.GetComponent<AirAndMinesTutorial>().MinesTutorial = true;
		GameObject path = played.GetComponent<AirAndMinesTutorial>().path = Scene.Active("Path", null);
		played.SetActive(true);
		Scene.Play(0.1f);
		// Already played: the hint and its path are expected to switch themselves off.
		Assert.False(played.activeSelf || path.activeSelf);
	}
}
