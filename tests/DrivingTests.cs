/*
 * Driving tests build the player's tank with Player and steer it through faked keys, mouse drags
 * and wheel readings. They let time pass with Scene.Play and check wheel torques, turret yaw,
 * shots and recovery from being stranded. Player and Enemy are shared with the combat tests.
 * Torques checks every wheel under the tank, taking the three left wheels as the left track and
 * all others as the right.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DrivingTests {
	// The mission's player tank (six wheels, turret with rocket and gun), camera, sounds and level controller.
	internal static TankController Player () {
		Scene.Stage();
		Scene.Active("Follow", null, typeof(SmoothFollow));
		GameObject p = Scene.Target("Player", "PlayerTank", Vector3.zero, 100).gameObject;
		p.AddComponent<Rigidbody>();
		TankController t = p.AddComponent<TankController>();
		p.AddComponent<KeyBoardController>().Tank = t;
		WheelCollider[] w = new WheelCollider[6];
		for (int i = 0; i < 6; i++)
			w[i] = Scene.Active("Wheel", p, typeof(WheelCollider)).GetComponent<WheelCollider>();
		t.leftFront = w[0]; t.leftMiddle = w[1]; t.leftBack = w[2];
		t.rightFront = w[3]; t.rightMiddle = w[4]; t.rightBack = w[5];
		// Both tracks share one chain renderer and one tire list.
		t.leftChain = t.rightChain = Scene.Active("Chain", p, typeof(Renderer));
		t.leftTires = t.rightTires = new[] { Scene.Active("Tire", p) };
		t.TankTurret = Scene.Active("Turret", p, typeof(RocketController), typeof(GunController));
		t.TankTurret.transform.localPosition = Vector3.up;
		t.rocketController = t.TankTurret.GetComponent<RocketController>();
		t.gunController = t.TankTurret.GetComponent<GunController>();
		GameObject hud = Scene.Active("HUD", null, typeof(HudScript), typeof(TextMesh), typeof(FillerBar));
		HudScript h = hud.GetComponent<HudScript>();
		h.enemyCountText = hud.GetComponent<TextMesh>();
		h.enemyBar = h.healthBar = hud.GetComponent<FillerBar>();
		h.gameOverPanel = h.missionCompletePanel = Scene.Make("Panel", hud);
		GameObject level = Scene.Make("Level", null, typeof(Tank3DLevelController));
		// hudscript is reached only with NonPublic binding flags, so reflection hands this HUD to
		// the level controller.
		typeof(Tank3DLevelController).GetField("hudscript", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(level.GetComponent<Tank3DLevelController>(), h);
		p.SetActive(true);
		level.SetActive(true);
		return t;
	}

	internal static HealthController Enemy (string name, float z, float health) {
		HealthController e = Scene.Target(name, "EnemyTank", new Vector3(0, 0, z), health);
		e.HealthBarSlider = Scene.Active(name + "Bar", null, typeof(UISlider));
		e.gameObject.AddComponent<NavMeshAgent>();
		e.gameObject.SetActive(true);
		return e;
	}

	static void Torques (TankController t, float left, float right) {
		foreach (WheelCollider w in t.GetComponentsInChildren<WheelCollider>())
			Assert.Equal(w == t.leftFront || w == t.leftMiddle || w == t.leftBack ? left : right, w.motorTorque, 3);
	}

	[Fact]
	public void KeysDriveTheTracksTurnTheTurretAndFire () {
		Scene.Fresh("LevelScene1");
		TankController t = Player();
		HealthController e = Enemy("Enemy", 30, 100);
		// Full forward gives 50 on every wheel. Once the middle wheels report 80 rpm, the test
		// expects half that, 25.
		Input.SetKey(KeyCode.UpArrow, true);
		Scene.Play(0.5f);
		Torques(t, 50, 50);
		t.leftMiddle.rpm = t.rightMiddle.rpm = 80;
		Scene.Play(0.1f);
		Torques(t, 25, 25);
		Assert.True(t.leftChain.renderer.material.mainTextureOffset.y < 0);
		Assert.NotEqual(0, t.leftTires[0].transform.localEulerAngles.x);
		Input.SetKey(KeyCode.UpArrow, false);
		Scene.Play(0.1f);
		Torques(t, 0, 0);

		// Space fires: the camera gets a shake component and the enemy ahead loses 10.
		Input.SetKey(KeyCode.Space, true);
		Scene.Play(0.1f);
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Assert.Equal(90, e.health);

		// Holding A for 0.5 s gives a yaw of 354, 6 degrees left. D for 0.25 s turns back 3 to
		// 357, so either way the turret turns 12 degrees a second.
		Input.SetKey(KeyCode.A, true);
		Scene.Play(0.5f);
		Assert.Equal(354, t.TankTurret.transform.eulerAngles.y, 3);
		Input.SetKey(KeyCode.A, false);
		Input.SetKey(KeyCode.D, true);
		Scene.Play(0.25f);
		Assert.Equal(357, t.TankTurret.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TurnsMirrorWhileReversingAndAStrandedTankIsSetUpright () {
		Scene.Fresh("LevelScene1");
		TankController t = Player();
		Enemy("Enemy", 90, 100);
		// Middle wheels at -5 rpm mean rolling backwards. A left turn is then expected as 60 on
		// the left and -69.3 on the right, and the signs flip once the right middle wheel reads 0.
		t.leftMiddle.rpm = t.rightMiddle.rpm = -5;
		Input.SetKey(KeyCode.LeftArrow, true);
		Scene.Play(0.2f);
		Torques(t, 60, -69.3f);
		t.rightMiddle.rpm = 0;
		Scene.Play(0.2f);
		Torques(t, -60, 69.3f);
		Input.SetKey(KeyCode.LeftArrow, false);

		// The tank is stranded and tilted. One brief ground contact at 3 s restarts the wait: 4.9
		// s after that contact ends it is still down, and by 5.1 s it is lifted to y 1, upright
		// and facing +x.
		foreach (WheelCollider w in t.GetComponentsInChildren<WheelCollider>())
			w.isGrounded = false;
		t.transform.rotation = Quaternion.Euler(30, 90, 10);
		Scene.Play(3);
		t.leftBack.isGrounded = true;
		Scene.Play(0.1f);
		t.leftBack.isGrounded = false;
		Scene.Play(4.9f);
		Assert.Equal(0, t.transform.position.y);
		Scene.Play(0.2f);
		Assert.Equal(1, t.transform.position.y, 3);
		Assert.Equal(1, t.transform.up.y, 3);
		Assert.Equal(1, t.transform.forward.x, 3);
	}

	[Fact]
	public void JoystickDrivesTowardTheTurretAndTurnsIt () {
		Scene.Fresh("LevelScene1");
		TankController t = Player();
		Enemy("Enemy", 90, 100);
		GameObject pad = Scene.Make("Pad", null, typeof(CNJoystick), typeof(SingleJoyStickController));
		SingleJoyStickController c = pad.GetComponent<SingleJoyStickController>();
		c.joystick = pad.GetComponent<CNJoystick>();
		c.Tank = t;
		c.TankBody = t.gameObject;
		pad.SetActive(true);
		float turned = 0;
		// The static turn event sums every turret turn. It is cleared at the end, since a static
		// handler would outlive this test.
		SingleJoyStickController.OnTurnTurretRight = a => turned += a;
		AudioSource move = Object.FindObjectOfType<Tank3DSoundManager>().TankMove;
		// Dragging 50 up from the touch point gives 50 torque and the move sound, 50 down gives
		// -100/3, and 50 right turns the turret 3 degrees.
		Drag(0, 0);
		Drag(0, 50);
		Torques(t, 50, 50);
		Assert.True(move.isPlaying);
		Drag(0, -50);
		Torques(t, -100f / 3, -100f / 3);
		Drag(50, 0);
		float yaw = t.TankTurret.transform.eulerAngles.y;
		Assert.Equal(3, yaw, 3);
		Assert.Equal(yaw, turned, 3);

		// Lifting the finger stops the tracks and the move sound but leaves the turret where it
		// was.
		Input.SetKey(KeyCode.Mouse0, false);
		Scene.Play(0.2f);
		Torques(t, 0, 0);
		Assert.False(move.isPlaying);
		Assert.Equal(yaw, t.TankTurret.transform.eulerAngles.y, 3);
		// With HaltMovement set, dragging no longer drives the tracks.
		Tank3DGamePlayTutorial.HaltMovement = true;
		Drag(0, 0);
		Drag(0, 50);
		Torques(t, 0, 0);
		SingleJoyStickController.OnTurnTurretRight = null;
	}

	// Holds the finger on the pad, dragged from where it was put down.
	static void Drag (float x, float y) {
		Input.SetKey(KeyCode.Mouse0, true);
		// The touch point is (100, 100), x and y are offsets from it, and each call lasts 0.4 s of
		// play.
		Input.mousePosition = new Vector3(100 + x, 100 + y, 0);
		Scene.Play(0.4f);
	}
}
