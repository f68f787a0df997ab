// Stand-in for Unity 4's static services: time, screen, input (a device: the host sets which keys
// and mouse buttons are held), the log, scene loading, saved preferences, prefab assets and raycasts.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		Space = 32,
		A = 97,
		D = 100,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		static HashSet<KeyCode> before = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;

		/// <summary>
		/// The host's side of the device: holds or releases a key or mouse button from the next
		/// frame on.
		/// </summary>
		public static void SetKey (KeyCode key, bool down)
		{
			if (down)
				held.Add (key);
			else
				held.Remove (key);
		}

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return held.Contains (key) && !before.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return !held.Contains (key) && before.Contains (key);
		}

		public static bool GetMouseButton (int button)
		{
			return GetKey (KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown (int button)
		{
			return GetKeyDown (KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp (int button)
		{
			return GetKeyUp (KeyCode.Mouse0 + button);
		}

		internal static void EndFrame ()
		{
			before = new HashSet<KeyCode> (held);
		}

		internal static void Reset ()
		{
			held.Clear ();
			before.Clear ();
			mousePosition = Vector3.zero;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}

		public static void DrawLine (Vector3 start, Vector3 end)
		{
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Ends the scene at once, but for the objects kept by DontDestroyOnLoad, and names the new
		/// one; the host builds its content.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Host.Unload (false);
			loadedLevelName = name;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			object value;
			return saved.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			saved[key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			object value;
			return saved.TryGetValue (key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			saved[key] = value;
		}

		public static void DeleteAll ()
		{
			saved.Clear ();
		}
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject> ();

		/// <summary>
		/// A prefab asset from Resources/ beside the program: the file path + ".prefab" names one
		/// component type a line. The asset is not in the scene and does not run; Instantiate
		/// makes running copies of it.
		/// </summary>
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (!assets.ContainsKey (path) && File.Exists (file)) {
				GameObject asset = new GameObject (Path.GetFileName (path), false);
				foreach (string line in File.ReadAllLines (file))
					if (line.Trim () != "")
						asset.AddComponent (FindType (line.Trim ()));
				assets[path] = asset;
			}
			return assets.ContainsKey (path) ? assets[path] : null;
		}

		static Type FindType (string name)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type type = assembly.GetType (name) ?? assembly.GetType ("UnityEngine." + name);
				if (type != null)
					return type;
			}
			throw new TypeLoadException (name);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, float.PositiveInfinity);
		}

		/// <summary>
		/// The nearest enabled BoxCollider of an active object whose box (its size, scaled,
		/// axis-aligned around the object) the ray enters within the distance; a box that holds
		/// the ray's origin is not hit, as in Unity.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			float best = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider> ()) {
				Vector3 centre = box.transform.position;
				Vector3 half = Vector3.Scale (box.size, box.transform.lossyScale) / 2;
				double near = double.NegativeInfinity, far = double.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					double size = Math.Abs (half[i]), o = ray.origin[i] - centre[i], d = ray.direction[i];
					if (Math.Abs (d) < 1e-9) {
						if (Math.Abs (o) > size)
							far = double.NegativeInfinity;
						continue;
					}
					double t1 = (-size - o) / d, t2 = (size - o) / d;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (box.enabled && near >= 0 && near <= far && near <= best) {
					best = (float)near;
					hitInfo.collider = box;
					hitInfo.point = ray.origin + ray.direction * best;
				}
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.UI
{
	// Unity's UI namespace: imported by a script that uses nothing from it.
	class Namespace
	{
	}
}
