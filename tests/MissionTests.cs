/*
 * Checks that a mission's HUD counts enemy deaths, completes the mission on the last one and ends
 * it when the player dies. Mission builds the shared scene and leaves the HUD and level controller
 * inactive. Enemy and Building add targets, and each test activates the level object only after
 * every target exists. It then plays frames, kills targets and reads the count text, panels,
 * balances and logged design events.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MissionTests {
	HudScript hud;
	HealthController player;

	// The mission scene without enemies: camera, sounds, player tank, HUD and level controller (left inactive).
	GameObject Mission () {
		// Fresh resets Selected_Level to 1, so the level number must be set after it; the 2 then
		// shows in events such as Mission2:Success.
		Scene.Fresh("LevelScene2");
		Constants.Selected_Level = 2;
		Tank3DMenuTutorialManager.SetTutorialLevelTrack(2);
		Scene.Stage();
		// Health 100: the 60 damage in the first test leaves 40, a bar fill of 0.4, and 100 damage
		// kills.
		player = Scene.Target("Player", "PlayerTank", Vector3.zero, 100);
		player.gameObject.SetActive(true);
		GameObject go = Scene.Make("HUD", null, typeof(HudScript), typeof(Tank3DLevelController));
		hud = go.GetComponent<HudScript>();
		hud.enemyCountText = Scene.Active("Count", go, typeof(TextMesh)).GetComponent<TextMesh>();
		hud.enemyBar = Scene.Active("EnemyBar", go, typeof(FillerBar)).GetComponent<FillerBar>();
		hud.healthBar = Scene.Active("HealthBar", go, typeof(FillerBar)).GetComponent<FillerBar>();
		hud.gameOverPanel = Scene.Make("GameOver", go);
		hud.missionCompletePanel = Scene.Make("Complete", go);
		// hudscript is not public, so it is set by reflection; if it were renamed, GetField would
		// return null and SetValue would throw.
		typeof(Tank3DLevelController).GetField("hudscript", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(go.GetComponent<Tank3DLevelController>(), hud);
		return go;
	}

	HealthController Enemy (string name, string tag, Vector3 position) {
		// Health 50, so a single 50 damage hit kills an enemy.
		HealthController hc = Scene.Target(name, tag, position, 50);
		hc.HealthBarSlider = Scene.Active(name + "Bar", null, typeof(UISlider));
		hc.gameObject.SetActive(true);
		return hc;
	}

	HealthController Building (float level) {
		// Buildings sit 40 units apart along forward; only the one whose TargetInLevel matches
		// Selected_Level 2 is expected to be counted, take the free bar and keep its tag.
		HealthController hc = Scene.Target("Building" + level, "Building", Vector3.forward * 40 * level, 30);
		hc.gameObject.AddComponent<Renderer>();
		TargetBuilding target = hc.gameObject.AddComponent<TargetBuilding>();
		target.TargetInLevel = level;
		target._Explosion = target._Smoke = Scene.Effect();
		hc.gameObject.SetActive(true);
		return hc;
	}

	[Fact]
	public void EachDeathMovesTheCountAndTheLastCompletesTheMission () {
		GameObject level = Mission();
		HealthController tank = Enemy("Tank", "EnemyTank", Vector3.forward * 30);
		HealthController sam = Enemy("SAM", "SAM", Vector3.right * 30);
		GameObject freeBar = Scene.Active("FreeBar", null, typeof(UISlider));
		HealthController target = Building(2), other = Building(1);
		Constants.CashReward = 500;
		Constants.Level_XP = 37;
		level.SetActive(true);
		Scene.Play(0.1f);
		// Three to kill: the tank, the SAM and building 2; building 1 is left out of the count.
		Assert.Equal("0/3", hud.enemyCountText.text);
		player.getHitWithDamage(60);
		Scene.Play(0.1f);
		Assert.Equal(0.4f, hud.healthBar.fill, 3);
		Assert.Same(freeBar, target.HealthBarSlider);
		Assert.Equal("Untagged", other.tag);
		Assert.NotNull(GameObject.Find("Arrow(Clone)"));

		tank.getHitWithDamage(50);
		Scene.Play(0.5f);
		Assert.Equal("1/3", hud.enemyCountText.text);
		sam.getHitWithDamage(50);
		target.getHitWithDamage(30);
		Scene.Play(0.5f);

		Assert.Equal("3/3", hud.enemyCountText.text);
		Assert.True(hud.missionCompletePanel.activeSelf);
		// Three kills at 700 each plus the 500 reward: 2600 cash.
		Assert.Equal(3 * 700 + 500, Constants.getPlayerCash());
		Assert.Equal(37, Constants.getPlayerXp());
		Assert.Contains("Design event: Mission2:TankDestroyed1", Scene.Log);
		Assert.Contains("Design event: Mission2:Success", Scene.Log);
		Assert.DoesNotContain("Error", Scene.Log);
	}

	[Fact]
	public void ThePlayersDeathEndsTheMission () {
		GameObject level = Mission();
		Enemy("Tank", "EnemyTank", Vector3.forward * 30);
		level.SetActive(true);
		Scene.Play(0.1f);
		player.getHitWithDamage(100);
		Scene.Play(0.5f);

		Assert.True(hud.gameOverPanel.activeSelf);
		Assert.False(hud.missionCompletePanel.activeSelf);
		Assert.Contains("Design event: Mission2:Fail", Scene.Log);
	}

	[Fact]
	public void AnEmptyMissionCountsTheTutorialsThreeTanks () {
		GameObject level = Mission();
		// The tutorial's tanks are untagged, yet the count reads 0/3, so it is expected to come
		// from the Tank1 to Tank3 fields rather than from tags.
		Tank3DGamePlayTutorial tutorial = Scene.Make("Tutorial", null, typeof(Tank3DGamePlayTutorial)).GetComponent<Tank3DGamePlayTutorial>();
		tutorial.Tank1 = Scene.Target("T1", "Untagged", Vector3.zero, 50);
		tutorial.Tank2 = Scene.Target("T2", "Untagged", Vector3.zero, 50);
		tutorial.Tank3 = Scene.Target("T3", "Untagged", Vector3.zero, 50);
		tutorial.gameObject.SetActive(true);
		level.SetActive(true);
		Scene.Play(0.1f);
		Assert.Equal("0/3", hud.enemyCountText.text);

		// No frames are played, so onDeath is expected to update the count at once.
		tutorial.Tank2.onDeath();
		Assert.Equal("1/3", hud.enemyCountText.text);
	}
}
