/*
 * Effect tests first check the sound manager's play and stop rules, including a delayed looping
 * sound, a missing source and sound switched off. They then switch on a set of small effect
 * scripts together and check each one after set amounts of play time, reading renderers,
 * positions, destinations and the scene log.
 */
using UnityEngine;
using Xunit;

public class EffectsTests {
	[Fact]
	public void SoundsPlayAndStopButNotWhenSoundIsOff () {
		Scene.Fresh();
		Tank3DSoundManager s = Scene.Stage();
		foreach (Tank3DSoundManager.Sound sound in new[] { Tank3DSoundManager.Sound.TurretFire, Tank3DSoundManager.Sound.TankFire,
				Tank3DSoundManager.Sound.HitExplosion, Tank3DSoundManager.Sound.TankMove, Tank3DSoundManager.Sound.GunFire }) {
			// Each enum name matches a public AudioSource field, so reflection fetches the source
			// to check.
			AudioSource source = (AudioSource)typeof(Tank3DSoundManager).GetField(sound.ToString()).GetValue(s);
			s.Play(sound);
			Assert.True(source.isPlaying);
			s.Stop(sound);
			Assert.False(source.isPlaying);
		}
		s.Play(Tank3DSoundManager.Sound.Purchase);
		Assert.True(s.Purchase.isPlaying);

		// Garage is delayed: not playing at 0.4 s, playing by 0.6 s. Stop does not end it for
		// good; it is expected back between 2.8 and 3 s later.
		s.Play(Tank3DSoundManager.Sound.Garage);
		Scene.Play(0.4f);
		Assert.False(s.Garage.isPlaying);
		Scene.Play(0.2f);
		Assert.True(s.Garage.isPlaying);
		s.Stop(Tank3DSoundManager.Sound.Garage);
		Scene.Play(2.8f);
		Assert.False(s.Garage.isPlaying);
		Scene.Play(0.2f);
		Assert.True(s.Garage.isPlaying);

		// With its source null, playing GunFire is expected to log a null-reference message rather
		// than throw. With SoundStatus 0, nothing plays.
		s.GunFire = null;
		s.Play(Tank3DSoundManager.Sound.GunFire);
		Assert.Contains("Object reference", Scene.Log);
		PlayerPrefs.SetInt("SoundStatus", 0);
		s.Play(Tank3DSoundManager.Sound.TankFire);
		Assert.False(s.TankFire.isPlaying);
	}

	[Fact]
	public void EffectsBlinkDropScrollTweenSpurtExpireAndMove () {
		Scene.Fresh("LevelScene13");
		Scene.Stage();
		// Level 13 is expected to pick mud spurts, not snow.
		Constants.Selected_Level = 13;
		TanksEffects spurts = Scene.Make("Spurts", null, typeof(TanksEffects)).GetComponent<TanksEffects>();
		spurts.snowSpurt = new[] { Scene.Make("Snow", null) };
		spurts.MudSpurt = new[] { Scene.Make("Mud", null) };
		GameObject disc = Scene.Make("Disc", null, typeof(Renderer), typeof(BlinkScript));
		disc.GetComponent<BlinkScript>().BlinkTime = 0.5f;
		disc.transform.position = new Vector3(3, 2, 3);
		MenuTankTrackScript menuTank = Scene.Make("MenuTank", null, typeof(MenuTankTrackScript)).GetComponent<MenuTankTrackScript>();
		menuTank.leftChain = menuTank.rightChain = Scene.Active("Chain", null, typeof(Renderer));
		menuTank.started = true;
		GameObject spark = Scene.Make("Spark", null, typeof(VictorySparkAnim));
		GameObject slide = Scene.Make("Slide", null, typeof(UIAnim));
		slide.GetComponent<UIAnim>().Units = 10;
		slide.GetComponent<UIAnim>()._Time = 1;
		GameObject shortLived = Scene.Make("ShortLived", null, typeof(DestroyScript));
		GameObject npc = Scene.Make("NPC", null, typeof(NavMeshAgent), typeof(MyNPCScript));
		// The wall is centred at z 20 and is 2 deep, so its near face is at 20 - 2 / 2 = 19, and
		// the NPC is expected to head to (0, 5, 19).
		Scene.Active("Wall", null, typeof(BoxCollider)).transform.position = new Vector3(0, 5, 20);
		GameObject.Find("Wall").GetComponent<BoxCollider>().size = new Vector3(10, 10, 2);
		foreach (GameObject go in new[] { spurts.gameObject, disc, menuTank.gameObject, spark, slide, shortLived, npc })
			go.SetActive(true);
		// The menu tank starts 7 up when switched on. By 0.6 s it is down at 0 and its chain has
		// scrolled 0.6, one unit a second.
		Assert.Equal(7, menuTank.transform.position.y);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.SetKey(KeyCode.Mouse0, true);
		// At 0.6 s the 0.5 s blink has hidden the disc and put it at WarningDiscHeight. By 1.1 s
		// it shows again and the short-lived object is gone.
		Scene.Play(0.6f);
		Assert.True(spurts.MudSpurt[0].activeSelf && !spurts.snowSpurt[0].activeSelf);
		Assert.False(disc.renderer.enabled);
		Assert.Equal(BlinkScript.WarningDiscHeight, disc.transform.position.y);
		Assert.Equal(0, menuTank.transform.position.y);
		Assert.Equal(0.6f, menuTank.leftChain.renderer.material.mainTextureOffset.y, 2);
		Assert.Equal(new Vector3(0, 5, 19), npc.GetComponent<NavMeshAgent>().destination);
		Assert.NotNull(shortLived);
		Scene.Play(0.5f);
		Assert.True(disc.renderer.enabled);
		Assert.True(shortLived == null);
		Scene.Play(2);
		// By 3.1 s the spark has moved to x -400 and the slide sits strictly inside its 10 units.
		Assert.Equal(-400, spark.transform.localPosition.x, 3);
		Assert.InRange(slide.transform.localPosition.x, 0.01f, 9.99f);

		// The pooled helpers start the particles and sound, and DestroyAPS is expected to switch
		// the object off rather than remove it.
		GameObject pooled = Scene.Active("Pooled", null, typeof(ParticleSystem), typeof(AudioSource));
		pooled.PlayEffect(10);
		pooled.PlaySound();
		pooled.DestroyAPS();
		Assert.True(pooled.GetComponent<ParticleSystem>().isPlaying && pooled.GetComponent<AudioSource>().isPlaying);
		Assert.False(pooled.activeSelf);
	}
}
