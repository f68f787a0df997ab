/*
 * Combat tests build small LevelScene1 setups with Scene and the DrivingTests helpers. They deal
 * damage through shots, hits, mine triggers, air strikes and a SAM site. Then they let play time
 * pass with Scene.Play and check health, money, sounds, log lines and spawned or removed objects.
 * Each test starts with Scene.Fresh. Times given to successive Scene.Play calls add up, so a check
 * after several calls tests their sum.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests {
	/// <summary>
	/// A player-tagged target with 100 health at the given position, switched on so it takes part
	/// in play.
	/// </summary>
	static HealthController Player (Vector3 at) {
		HealthController p = Scene.Target("Player", "PlayerTank", at, 100);
		p.gameObject.SetActive(true);
		return p;
	}

	/// <summary>
	/// Counts live objects of that name anywhere in the scene, such as spawned "Boom(Clone)"
	/// explosions.
	/// </summary>
	static int Count (string name) {
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	[Fact]
	public void ShotsDamageWhatTheyMeetAndTheLastEnemyIsCheckedForAKillShot () {
		Scene.Fresh("LevelScene1");
		TankController t = DrivingTests.Player();
		HealthController e = DrivingTests.Enemy("Enemy", 30, 25);
		Tank3DSoundManager s = Object.FindObjectOfType<Tank3DSoundManager>();
		// The enemy sits 30 ahead with 25 health. A 15-damage gun burst leaves 10, which is not a
		// kill, so no KILLSHOT line is logged yet.
		t.gunController.damage = 15;
		Scene.Play(0.1f);
		t.fireGunBullets();
		Assert.Equal(10, e.health);
		Assert.True(s.GunFire.isPlaying);
		Assert.DoesNotContain("KILLSHOT", Scene.Log);
		// The rocket takes the last 10, and only then does KILLSHOT appear.
		t.fireRocket();
		Assert.Equal(0, e.health);
		Assert.Contains("KILLSHOT", Scene.Log);
		Assert.True(s.TankFire.isPlaying);

		// An enemy launcher of damage 5 fired at the player's transform takes the player from 100
		// to 95, and the player's tank-fire sound is expected to be silent.
		RocketController enemyGun = Scene.Active("EnemyGun", null, typeof(RocketController)).GetComponent<RocketController>();
		enemyGun.transform.position = new Vector3(10, 0, 30);
		enemyGun.damage = 5;
		t.FireRocket(enemyGun, t.transform);
		Assert.Equal(95, t.GetComponent<HealthController>().health);
		Assert.False(s.TankFire.isPlaying);
	}

	[Fact]
	public void AnEnemyLowOnHealthCallsHelpThenDiesOnceIntoAWreck () {
		Scene.Fresh("LevelScene1");
		Scene.Stage();
		HealthController p = Player(new Vector3(5, 0, 0));
		HealthController e = DrivingTests.Enemy("Enemy", 30, 100), helper = DrivingTests.Enemy("Helper", 40, 100);
		AIController ai = e.GetComponentInChildren<AIController>();
		// The helper shares batch id 2 and may answer calls, and the enemy calls for help below 30
		// health.
		ai.canCallForHelp = true;
		ai.minHealthForHelp = 30;
		ai.batchId = helper.GetComponentInChildren<AIController>().batchId = 2;
		helper.GetComponentInChildren<AIController>().canGoForHelp = true;
		e.killGoldValue = 5;
		e.explosionParticle = Scene.Active("Boom", null);
		e.gun = Scene.Active("Gun", e.gameObject);
		e.toBlackenOnDeath = new[] { e.gameObject.AddComponent<Renderer>() };
		e.deadColor = Color.black;
		e.gameObject.AddComponent<TankParticleEffectsController>()._ParticleSystem = e.gameObject.AddComponent<ParticleSystem>();
		int deaths = 0;
		e.onDeath += () => deaths++;
		Scene.Play(0.1f);
		// The health bar follows the tank on screen, 20 left of the tank's screen x.
		Assert.Equal(Camera.main.WorldToScreenPoint(e.transform.position).x - 20, e.HealthBarSlider.transform.localPosition.x, 3);

		// 80 of 100 leaves 20. The slider shows 20 / 100 = 0.2, the damage particles start, and
		// because 20 is under 30 the helper heads for the player's position.
		e.getHitWithDamage(80);
		Assert.Equal(0.2f, e.HealthBarSlider.GetComponent<UISlider>().value, 3);
		Assert.True(e.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(p.transform.position, helper.GetComponent<NavMeshAgent>().destination);
		// Kept so the bar's removal can be checked after the death.
		GameObject bar = e.HealthBarSlider;
		// This hit brings health to 0 and spawns exactly one explosion.
		e.getHitWithDamage(20);
		Assert.Equal(1, Count("Boom(Clone)"));
		Scene.Play(0.3f);
		// A further hit on the dead tank must not pay or fire onDeath again. The 5 coins of
		// killGoldValue and the single death stay as they were after the first kill.
		e.getHitWithDamage(20);
		Scene.Play(0.3f);
		Assert.Equal(0, e.health);
		Assert.Equal(700, Constants.currentCash);
		Assert.Equal(5, Constants.currentCoin);
		Assert.Equal(1, deaths);
		// After death the wreck loses its tag, health bar, AI child and navigation agent, turns
		// deadColor black, and its gun gets a Rigidbody.
		Assert.Equal("Untagged", e.tag);
		Assert.True(bar == null && e.transform.FindChild("AIController") == null && e.GetComponent<NavMeshAgent>() == null);
		Assert.Equal(Color.black, e.renderer.material.color);
		Assert.NotNull(e.gun.GetComponent<Rigidbody>());
		// Within 5 more seconds the wreck itself is gone.
		Scene.Play(5);
		Assert.True(e == null);
	}

	[Fact]
	public void SmokeStartsAtThreeQuartersAndHalfAndThePlayersDeathPaysNothing () {
		Scene.Fresh("LevelScene1");
		Scene.Stage();
		HealthController e = DrivingTests.Enemy("Enemy", 30, 100), p = Player(Vector3.zero);
		e.SmokeEffect1 = Scene.Active("Smoke1", null);
		e.SmokeEffect2 = Scene.Active("Smoke2", null);
		int deaths = 0;
		p.onDeath += () => deaths++;
		Scene.Play(0.1f);
		// With 100 health, 24 damage leaves 76, still above three quarters, so there is no smoke
		// yet. One more point makes 75 and starts the first smoke under the enemy.
		e.getHitWithDamage(24);
		Assert.Null(e.smoke1);
		e.getHitWithDamage(1);
		Assert.Equal(e.transform, e.smoke1.transform.parent);
		Assert.Null(e.smoke2);
		// 25 more reaches 50, half health, for the second smoke.
		e.getHitWithDamage(25);
		Assert.Equal(e.transform, e.smoke2.transform.parent);
		// By 4.1 s the first smoke has switched itself off. The killing 50 damage turns off the
		// second.
		Scene.Play(4.1f);
		Assert.False(e.smoke1.activeSelf);
		e.getHitWithDamage(50);
		Assert.False(e.smoke2.activeSelf);

		// The player's death is counted once, and the cash check expects the same 700 as the
		// enemy-kill tests.
		p.getHitWithDamage(100);
		Scene.Play(0.3f);
		Assert.Equal(1, deaths);
		Assert.Equal(700, Constants.currentCash);
	}

	[Fact]
	public void AnAirStrikeHitsTheThreeNearestTanksOnceAndLeaves () {
		Scene.Fresh("LevelScene1");
		// Sound is off, so the jets' audio is expected to stay silent.
		PlayerPrefs.SetInt("SoundStatus", 0);
		TankController t = DrivingTests.Player();
		HealthController[] e = new HealthController[4];
		// Enemies sit at z 60, 50, 40 and 30, each carrying its own strike effect. The player is
		// at the origin, so e[3] is nearest.
		for (int i = 0; i < 4; i++) {
			e[i] = DrivingTests.Enemy("Enemy" + i, 60 - 10 * i, 100);
			GameObject strike = Scene.Make("Strike", e[i].gameObject, typeof(AirCraftExplosion));
			strike.GetComponent<AirCraftExplosion>().explosionPrefab = Scene.Make("Fire", strike);
			strike.SetActive(true);
		}
		Scene.Play(0.1f);
		t.fireAircraft();
		AirStrikeJet[] jets = Object.FindObjectsOfType<AirStrikeJet>();
		// The three jets are expected, in the order found, to target the nearest three tanks,
		// nearest first. e[0], the farthest, is left out.
		Assert.Equal(new[] { e[3].gameObject, e[2].gameObject, e[1].gameObject }, jets.Select(j => j.targetShip));
		Scene.Play(3);
		// Each struck tank loses 40 of its 100, once, and the untouched tank keeps 100.
		Assert.Equal(new float[] { 100, 60, 60, 60 }, e.Select(h => h.health));
		Assert.False(jets[0].GetComponent<AudioSource>().isPlaying);
		// By 12 s in total the jets have left and been destroyed.
		Scene.Play(9);
		Assert.True(jets.All(j => j == null));
	}

	[Fact]
	public void TheCinematicWrecksTanksOnCueAndHandsOverAt18Seconds () {
		Scene.Fresh("LevelScene1");
		GameObject show = Scene.Make("Cinematic", null, typeof(Cinematics));
		Cinematics c = show.GetComponent<Cinematics>();
		// One object serves as the cinematic, its spawn point and its holder. The camera and radar
		// start off so the handover can be seen.
		c.instantiatePoint = c.CinematicsObject = show;
		c.TankCamera = Scene.Active("TankCamera", null, typeof(Camera));
		c.TankCamera.GetComponent<Camera>().enabled = false;
		c.Radar = Scene.Active("Radar", null, typeof(Radar));
		c.Radar.GetComponent<Radar>().enabled = false;
		c.Tanks = new GameObject[3];
		// Tanks at z 30, 40 and 50 are due to be wrecked after 2, 4 and 6 seconds.
		for (int i = 0; i < 3; i++) {
			GameObject tank = c.Tanks[i] = Scene.Make("Tank", null, typeof(NavMeshAgent), typeof(Renderer), typeof(DestroyTankCinematics));
			tank.transform.position = new Vector3(0, 0, 30 + 10 * i);
			Scene.Active("AIController", tank);
			DestroyTankCinematics d = tank.GetComponent<DestroyTankCinematics>();
			d.destroyAfterTime = 2 + 2 * i;
			d.toBlackenOnDeath = new[] { tank.renderer };
			d.deadColor = Color.black;
			d.SmokeEffect = Scene.Effect();
			tank.SetActive(true);
		}
		GameObject driver = Scene.Make("Driver", null, typeof(NavMeshAgent), typeof(AudioSource), typeof(MoveTowardsTarget));
		driver.GetComponent<MoveTowardsTarget>().Target = c.Tanks[0];
		driver.GetComponent<MoveTowardsTarget>().audios = driver.GetComponent<AudioSource>();
		driver.SetActive(true);
		show.SetActive(true);
		// At 1.1 s the three cinematic jets exist but are silent, and the driver heads for the
		// first tank with its engine sound on.
		Scene.Play(1.1f);
		AirStrikeJet[] jets = Object.FindObjectsOfType<AirStrikeJet>();
		Assert.Equal(3, jets.Count(j => j.isCinematics));
		Assert.False(jets[0].GetComponent<AudioSource>().isPlaying);
		Assert.Equal(c.Tanks[0].transform.position, driver.GetComponent<NavMeshAgent>().destination);
		Assert.True(driver.GetComponent<AudioSource>().isPlaying);
		// At 2.1 s only the first tank (due at 2) has lost its AI child and turned black. The
		// second (due at 4) still has its AI.
		Scene.Play(1);
		Assert.True(c.Tanks[0].transform.FindChild("AIController") == null);
		Assert.Equal(Color.black, c.Tanks[0].renderer.material.color);
		Assert.NotNull(c.Tanks[1].transform.FindChild("AIController"));
		// At 6.2 s the jet sound has started and the third tank (due at 6) is black.
		Scene.Play(4.1f);
		Assert.True(jets[0].GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Color.black, c.Tanks[2].renderer.material.color);
		// At 18.2 s the player's camera and radar are back on and the cinematic is switched off.
		Scene.Play(12);
		Assert.True(c.TankCamera.GetComponent<Camera>().enabled && c.Radar.GetComponent<Radar>().enabled);
		Assert.False(show.activeSelf);
	}

	[Fact]
	public void ASamSiteFiresAtThePlayerInTurnWhileInItsZoneAndStopsAfterItsShotWhenDestroyed () {
		Scene.Fresh("LevelScene1");
		Scene.Stage();
		// The player is 20 from the SAM at the origin. Its two cannons start disabled and are
		// expected to be enabled in turn; each fires every second and marks the target with a
		// warning disc.
		HealthController p = Player(new Vector3(0, 0, 20));
		HealthController sam = Scene.Target("SAM", "SAM", Vector3.zero, 50);
		sam.HealthBarSlider = Scene.Active("SamBar", null, typeof(UISlider));
		sam.gameObject.AddComponent<Tank3DSAMController>();
		GameObject rocket = Scene.Make("Rocket", null, typeof(RocketScript));
		rocket.GetComponent<RocketScript>().enabled = false;
		rocket.SetActive(true);
		GameObject disc = Scene.Make("Disc", null, typeof(Renderer), typeof(BlinkScript));
		disc.GetComponent<BlinkScript>().BlinkTime = 5;
		Tank3DSAMCannon[] c = new Tank3DSAMCannon[2];
		for (int i = 0; i < 2; i++) {
			c[i] = Scene.Make("Cannon", sam.gameObject, typeof(Tank3DSAMCannon)).GetComponent<Tank3DSAMCannon>();
			c[i].enabled = false;
			c[i].BulletPrefab = rocket;
			c[i].FireEffect = Scene.Effect();
			c[i].ShootHeight = 10;
			c[i].LaunchSpeed = c[i].StrikeSpeed = 20;
			c[i].TimeBetweenFire = 1;
			c[i].WarningDisc = disc.transform;
			c[i].Barrel = Scene.Active("Barrel", c[i].gameObject);
			c[i].gameObject.SetActive(true);
		}
		sam.gameObject.SetActive(true);
		Scene.Play(0.1f);
		// Entering the trigger starts the attack. By 0.7 s the first cannon fires and its disc
		// sits under the player at WarningDiscHeight, but nothing has hit yet.
		sam.SendMessage("OnTriggerEnter", p.collider);
		Scene.Play(0.7f);
		Assert.True(c[0].IsFiring && disc.activeSelf);
		Assert.Equal(new Vector3(0, BlinkScript.WarningDiscHeight, 20), disc.transform.position);
		Assert.Equal(100, p.health);
		// By 1.7 s the shot has landed for 20 and the disc is hidden. By 2.9 s the second cannon
		// has taken over and the first is disabled.
		Scene.Play(1);
		Assert.Equal(80, p.health);
		Assert.False(c[0].IsFiring || disc.activeSelf);
		Scene.Play(1.2f);
		Assert.True(c[1].enabled && c[1].IsFiring && !c[0].enabled);

		// Leaving the zone stops new shots, but the second cannon's shot in flight still lands, so
		// health ends at 60 and both cannons are off.
		sam.SendMessage("OnTriggerExit", p.collider);
		Scene.Play(10);
		Assert.Equal(60, p.health);
		Assert.False(c[0].enabled || c[1].enabled || c[1].IsFiring);
		sam.SendMessage("OnTriggerEnter", p.collider);
		Scene.Play(0.7f);
		Assert.True(c[0].IsFiring);

		// Destroying the SAM disables its controller and collider and hides the idle cannon. The
		// firing cannon stays until its shot lands (health 40), then hides.
		sam.getHitWithDamage(50);
		Scene.Play(0.3f);
		Assert.False(sam.GetComponent<Tank3DSAMController>().enabled || sam.collider.enabled);
		Assert.True(c[0].gameObject.activeSelf);
		Assert.False(c[1].gameObject.activeSelf);
		Scene.Play(2);
		Assert.Equal(40, p.health);
		Assert.False(c[0].gameObject.activeSelf);
	}

	[Fact]
	public void AMineHurtsOnlyThePlayerByTheLevelAndOnce () {
		Scene.Fresh("LevelScene1");
		Scene.Stage();
		// At level 1 the mine is expected to take 10/3, about 3.333.
		Constants.Selected_Level = 1;
		HealthController p = Player(new Vector3(3, 0, 3)), e = DrivingTests.Enemy("Enemy", 30, 100);
		GameObject mine = Scene.Make("Mine", null, typeof(BoxCollider), typeof(LandMine));
		mine.GetComponent<LandMine>().Explosion = Scene.Active("Boom", null);
		mine.SetActive(true);
		Scene.Play(0.1f);
		// An enemy rolling over the mine takes nothing and leaves it armed.
		mine.SendMessage("OnTriggerEnter", e.collider);
		Assert.Equal(100, e.health);
		Assert.True(mine.collider.enabled);
		// The player sets it off. The collider is then disabled so the mine cannot go off twice,
		// and the explosion appears at the player.
		mine.SendMessage("OnTriggerEnter", p.collider);
		Assert.Equal(100 - 10 / 3f, p.health, 3);
		Assert.False(mine.collider.enabled);
		Assert.Equal(p.transform.position, GameObject.Find("Boom(Clone)").transform.position);
	}

	[Fact]
	public void ADestroyedBuildingExplodesThriceThenBlackensAndSmokes () {
		Scene.Fresh("LevelScene1");
		Scene.Stage();
		HealthController b = Scene.Target("Building", "Building", new Vector3(0, 0, 40), 30);
		TargetBuilding target = b.gameObject.AddComponent<TargetBuilding>();
		b.gameObject.AddComponent<Renderer>();
		target._Explosion = Scene.Active("Boom", null);
		target._Smoke = Scene.Active("Smoke", null);
		b.gameObject.SetActive(true);
		int deaths = 0;
		b.onDeath += () => deaths++;
		Scene.Play(0.1f);
		// The building dies once from 30 damage. The first blast is offset by (2, 2, 2) from its
		// position (0, 0, 40).
		b.getHitWithDamage(30);
		Assert.Equal(1, deaths);
		Assert.Equal(700, Constants.currentCash);
		Assert.Equal(new Vector3(2, 2, 42), GameObject.Find("Boom(Clone)").transform.position);
		// A second blast follows after about a second and a third a second later. Only after one
		// more second does the building turn black, with smoke at height 1.5.
		Scene.Play(1.05f);
		Assert.Equal(2, Count("Boom(Clone)"));
		Scene.Play(1);
		Assert.Equal(3, Count("Boom(Clone)"));
		Assert.NotEqual(Color.black, b.renderer.material.color);
		Scene.Play(1);
		Assert.Equal(Color.black, b.renderer.material.color);
		Assert.Equal(1.5f, GameObject.Find("Smoke(Clone)").transform.position.y, 3);
	}
}
