// The example host: it does what Unity's player would, building the menu and a mission scene as their
// scene files would (objects built inactive, fields set, then activated) and playing frames at 60 a
// second. It reads one command a line: a mission number presses that button; up, down, left, right,
// a, d and space hold that key for one second. The game's classes do all the work.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Static fields carry state between commands: hud stays null until a mission is built, and Report
/// uses that to choose what to print.
/// </summary>
class Program {
	static HudScript hud;
	/// <summary>
	/// This is the parent of the mission buttons, each named by its level number, so a typed "2" is
	/// found by name. It is null until BuildMenu runs.
	/// </summary>
	static Transform buttons;
	/// <summary>
	/// The keys are lower-case because each command is trimmed and lowered before the lookup.
	/// </summary>
	static Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> {
		{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow },
		{ "right", KeyCode.RightArrow }, { "a", KeyCode.A }, { "d", KeyCode.D }, { "space", KeyCode.Space } };

	static void Main () {
		Host.NewScene("MainMenu");
		BuildMenu();
		// One second of frames lets the new menu run before the first command is read.
		for (int i = 0; i < 60; i++)
			Host.Frame(1f / 60);
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim().ToLower();
			if (keys.ContainsKey(line)) {
				// Sixty frames of 1/60 s hold the key for one second. The extra frame after
				// release lets scripts see the key let go.
				Input.SetKey(keys[line], true);
				for (int i = 0; i < 60; i++)
					Host.Frame(1f / 60);
				Input.SetKey(keys[line], false);
				Host.Frame(1f / 60);
			} else if (buttons != null && buttons.FindChild(line) != null) {
				// A button counts as locked while its SerialCurrent child is inactive. A locked
				// press prints a note and skips the report.
				if (!buttons.FindChild(line).FindChild("SerialCurrent").gameObject.activeSelf) {
					Console.WriteLine("> mission " + line + " is locked");
					continue;
				}
				buttons.FindChild(line).SendMessage("OnSerialHuntPressed");
				// Only a press that loaded a LevelScene level builds a mission, for
				// Constants.Selected_Level. Six frames then let its objects start.
				if (Application.loadedLevelName.StartsWith("LevelScene")) {
					BuildMission(Constants.Selected_Level);
					for (int i = 0; i < 6; i++)
						Host.Frame(1f / 60);
				}
			} else {
				Console.WriteLine("> unknown command '" + line + "': a mission button (1, 2, 3) in the menu, or up, down, left, right, a, d, space");
				continue;
			}
			// This is reached after a key command or an unlocked button press. Unknown commands
			// continue past it.
			Report();
		}
	}

	static void Report () {
		if (hud == null) {
			Console.WriteLine("> scene " + Application.loadedLevelName);
			return;
		}
		// Health is the bar's fill as a floored percentage: a fill of 0.755 prints 75%.
		Console.WriteLine("> eliminated " + hud.enemyCountText.text + ", health " + Mathf.Floor(hud.healthBar.fill * 100) + "%");
		// The end panels are built inactive, so an active panel marks the end of the mission.
		if (hud.missionCompletePanel.activeSelf)
			Console.WriteLine("> MISSION COMPLETE");
		if (hud.gameOverPanel.activeSelf)
			Console.WriteLine("> MISSION OVER");
	}

	/// <summary>
	/// Objects are made inactive, as a scene file would hold them, so no component starts before
	/// the caller has set its fields and activated it.
	/// </summary>
	static GameObject Make (string name, Transform parent, params Type[] components) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		foreach (Type type in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		return go;
	}

	static void BuildMenu () {
		GameObject menu = Make("MainMenu", null, typeof(MainMenu));
		MainMenu mainMenu = menu.GetComponent<MainMenu>();
		mainMenu.goldText = Make("Gold", menu.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		mainMenu.cashText = Make("Cash", menu.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		mainMenu.missionScreen = Make("Missions", menu.transform);
		GameObject list = Make("MissionButtons", mainMenu.missionScreen.transform, typeof(LevelButtonsInitializer));
		buttons = list.transform;
		for (int level = 1; level <= 3; level++) {
			LevelButtonController button = Make("" + level, list.transform, typeof(LevelButtonController)).GetComponent<LevelButtonController>();
			button.level = level;
			// Mission 1 needs exactly the current XP, so it is always reachable. Mission 2 needs
			// 200 XP and mission 3 needs 300.
			button.unlockXP = level == 1 ? Constants.getPlayerXp() : level * 100;
			button.reward = level * 500;
			foreach (string state in new[] { "SerialCurrent", "SerialNew", "SerialOld" })
				Make(state, button.transform, typeof(tk2dButton), typeof(tk2dSprite)).SetActive(true);
			button.gameObject.SetActive(true);
		}
		// Children are activated before their parents and the menu object last, so every field is
		// set when MainMenu starts.
		list.SetActive(true);
		mainMenu.missionScreen.SetActive(true);
		mainMenu.goldText.gameObject.SetActive(true);
		mainMenu.cashText.gameObject.SetActive(true);
		menu.SetActive(true);
	}

	static void BuildMission (int level) {
		// The Effect object is never activated. It stands in for every explosion and smoke object
		// below.
		GameObject effect = Make("Effect", null);
		GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraEffects));
		// The tag lets Camera.main find this camera.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 5, -10);
		Make("SmoothFollow", null, typeof(SmoothFollow)).SetActive(true);
		GameObject sounds = Make("Sounds", null, typeof(Tank3DSoundManager));
		Tank3DSoundManager soundManager = sounds.GetComponent<Tank3DSoundManager>();
		// Each public AudioSource field gets its own new AudioSource on the Sounds object, so
		// AudioSource fields added later are filled too.
		foreach (FieldInfo field in typeof(Tank3DSoundManager).GetFields())
			if (field.FieldType == typeof(AudioSource))
				field.SetValue(soundManager, sounds.AddComponent<AudioSource>());

		GameObject player = Make("PlayerTank", null, typeof(Rigidbody), typeof(BoxCollider), typeof(HealthController), typeof(TankController), typeof(KeyBoardController));
		player.tag = "PlayerTank";
		player.GetComponent<BoxCollider>().size = new Vector3(4, 3, 6);
		Health(player, effect);
		TankController tank = player.GetComponent<TankController>();
		// Six wheels: indices 0-2 are the left side from front to back, and 3-5 the right side.
		WheelCollider[] wheels = new WheelCollider[6];
		for (int i = 0; i < 6; i++) {
			wheels[i] = Make("Wheel" + i, player.transform, typeof(WheelCollider)).GetComponent<WheelCollider>();
			wheels[i].gameObject.SetActive(true);
		}
		tank.leftFront = wheels[0]; tank.leftMiddle = wheels[1]; tank.leftBack = wheels[2];
		tank.rightFront = wheels[3]; tank.rightMiddle = wheels[4]; tank.rightBack = wheels[5];
		// Both sides share one empty array, so loops over the tires do nothing.
		tank.rightTires = tank.leftTires = new GameObject[0];
		tank.TankTurret = Make("Turret", player.transform, typeof(BoxCollider), typeof(RocketController), typeof(GunController));
		// The turret carries both weapon controllers. Shots start one unit above the tank's origin
		// and run along the turret's forward.
		tank.TankTurret.transform.localPosition = new Vector3(0, 1, 0);
		tank.rocketController = tank.TankTurret.GetComponent<RocketController>();
		tank.gunController = tank.TankTurret.GetComponent<GunController>();
		tank.TankTurret.SetActive(true);
		player.GetComponent<KeyBoardController>().Tank = tank;

		GameObject enemySlider = Make("EnemyHealth", null, typeof(UISlider));
		GameObject enemy = Make("EnemyTank", null, typeof(HealthController), typeof(NavMeshAgent), typeof(BoxCollider));
		enemy.tag = "EnemyTank";
		// The enemy starts 30 units straight ahead along z.
		enemy.transform.position = new Vector3(0, 0, 30);
		enemy.GetComponent<BoxCollider>().size = new Vector3(4, 3, 6);
		Health(enemy, effect).HealthBarSlider = enemySlider;
		Make("AIController", enemy.transform, typeof(AIController)).SetActive(true);

		GameObject buildingSlider = Make("BuildingHealth", null, typeof(UISlider));
		GameObject building = Make("Building", null, typeof(TargetBuilding), typeof(HealthController), typeof(BoxCollider), typeof(Renderer));
		building.tag = "Building";
		// Rotating (0,0,40) by -24 degrees about y puts the building at about (-16.3, 0, 36.5): 40
		// units away, off the straight-ahead line.
		building.transform.position = Quaternion.Euler(0, -24, 0) * new Vector3(0, 0, 40);
		building.GetComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		Health(building, effect).health = 30;
		TargetBuilding target = building.GetComponent<TargetBuilding>();
		target.TargetInLevel = level;
		target._Explosion = target._Smoke = effect;

		GameObject hudObject = Make("HUD", null, typeof(HudScript));
		hud = hudObject.GetComponent<HudScript>();
		hud.enemyCountText = Make("EnemyCount", hudObject.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		hud.enemyBar = Make("EnemyBar", hudObject.transform, typeof(FillerBar)).GetComponent<FillerBar>();
		hud.healthBar = Make("HealthBar", hudObject.transform, typeof(FillerBar)).GetComponent<FillerBar>();
		hud.gameOverPanel = Make("GameOver", hudObject.transform);
		hud.missionCompletePanel = Make("MissionComplete", hudObject.transform);
		foreach (Component part in new Component[] { hud.enemyCountText, hud.enemyBar, hud.healthBar })
			part.gameObject.SetActive(true);
		GameObject levelController = Make("LevelController", null, typeof(Tank3DLevelController));
		// hudscript is private, so it is set by reflection. If the field is renamed, GetField
		// gives null and SetValue throws.
		typeof(Tank3DLevelController).GetField("hudscript", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(levelController.GetComponent<Tank3DLevelController>(), hud);

		// Everything is activated at the end, with the level controller last, once all fields are
		// wired. Effect is not in the list, so it stays inactive.
		foreach (GameObject go in new[] { camera, sounds, player, enemySlider, enemy, buildingSlider, building, hudObject, levelController })
			go.SetActive(true);
	}

	/// <summary>
	/// Points every effect slot at the shared effect object and empties the death lists, so death
	/// handling finds nothing to blacken or disable. The return value lets callers set more fields
	/// on the same line.
	/// </summary>
	static HealthController Health (GameObject go, GameObject effect) {
		HealthController health = go.GetComponent<HealthController>();
		health.explosionParticle = health.SmokeEffect1 = health.SmokeEffect2 = effect;
		health.toBlackenOnDeath = new Renderer[0];
		health.ObjectsToDisable = new GameObject[0];
		return health;
	}
}
