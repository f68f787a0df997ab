using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes on the engine stand-in as a scene file would (objects built inactive, fields set,
/// then activated), plays frames at 60 a second and reads what the game logged.
/// </summary>
static class Scene {
	static StringWriter log;

	/// <summary>
	/// A fresh scene on a fresh install: no saved preferences, nothing paid or accepted, billing not
	/// yet initialised, the game's shared values back to their first ones.
	/// </summary>
	public static void Fresh (string levelName = "MainMenu") {
		Host.NewScene(levelName);
		log = new StringWriter();
		Console.SetOut(log);
		Prime31.GoogleIAB.reset();
		PurchaseVerificationServer.AcceptsReceipts = false;
		typeof(InAppHandler).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		InAppHandler.areAdsDisabled = false;
		Constants.Selected_Level = 1;
		Constants.IAPEventFlowString = "Store";
		Constants.CashReward = Constants.Level_XP = 0;
		Tank3DGamePlayTutorial.HaltMovement = Tank3DGamePlayTutorial.HaltRotation = Tank3DGamePlayTutorial.HaltLeftRotation = false;
	}

	public static string Log { get { return log.ToString(); } }

	public static void Play (float seconds) {
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			Host.Frame(1f / 60);
	}

	/// <summary>
	/// An inactive object with the components, under parent when one is given.
	/// </summary>
	public static GameObject Make (string name, GameObject parent, params Type[] components) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type type in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		return go;
	}

	public static GameObject Active (string name, GameObject parent, params Type[] components) {
		GameObject go = Make(name, parent, components);
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// A prefab: an active object kept under an inactive holder, so it does not run itself while
	/// its instances (Instantiate copies the object, not the holder) do.
	/// </summary>
	public static GameObject Prefab (string name, params Type[] components) {
		return Active(name, Make("Prefabs", null), components);
	}

	/// <summary>
	/// A blank effect prefab.
	/// </summary>
	public static GameObject Effect () {
		return Prefab("Effect");
	}

	/// <summary>
	/// What a mission scene always holds: the main camera with its effects and the sound manager
	/// with a source for each sound.
	/// </summary>
	public static Tank3DSoundManager Stage () {
		GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraEffects));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 5, -10);
		camera.SetActive(true);
		GameObject sounds = Make("Sounds", null, typeof(Tank3DSoundManager));
		Tank3DSoundManager manager = sounds.GetComponent<Tank3DSoundManager>();
		foreach (FieldInfo field in typeof(Tank3DSoundManager).GetFields())
			if (field.FieldType == typeof(AudioSource))
				field.SetValue(manager, sounds.AddComponent<AudioSource>());
		sounds.SetActive(true);
		return manager;
	}

	/// <summary>
	/// An inactive object with a HealthController (blank effects), a BoxCollider and the tag.
	/// </summary>
	public static HealthController Target (string name, string tag, Vector3 position, float health) {
		GameObject go = Make(name, null, typeof(HealthController), typeof(BoxCollider));
		go.tag = tag;
		go.transform.position = position;
		go.GetComponent<BoxCollider>().size = new Vector3(4, 3, 6);
		HealthController hc = go.GetComponent<HealthController>();
		hc.health = health;
		hc.explosionParticle = hc.SmokeEffect1 = hc.SmokeEffect2 = Effect();
		hc.toBlackenOnDeath = new Renderer[0];
		hc.ObjectsToDisable = new GameObject[0];
		if (tag == "EnemyTank")
			Active("AIController", go, typeof(AIController));
		return hc;
	}
}
