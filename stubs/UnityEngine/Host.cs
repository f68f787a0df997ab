// Stand-in for Unity 4's player loop: the one entry that a host (the example, a test) uses to start
// a fresh scene and to play frames. Unity itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public object wait;
			public double at;
			public int frame;
		}

		const float fixedStep = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static List<Call> invokes = new List<Call> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static double now;
		static double fixedTime;
		static int frame;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>
		/// Ends every object of the scene, kept ones too, and starts afresh as a new install would:
		/// no saved preferences, no input held, time at zero.
		/// </summary>
		public static void NewScene (string levelName)
		{
			Unload (true);
			doomed.Clear ();
			invokes.Clear ();
			routines.Clear ();
			now = fixedTime = 0;
			Time.deltaTime = 0;
			PlayerPrefs.DeleteAll ();
			Input.Reset ();
			Application.loadedLevelName = levelName;
		}

		/// <summary>
		/// Plays one frame: Start where due, fixed steps of 0.02 s with FixedUpdate, Update, due
		/// invokes and coroutines, end-of-frame waits, then the destroys of the frame.
		/// </summary>
		public static void Frame (float deltaTime)
		{
			frame++;
			RunStarts ();
			// No cap on the fixed steps of one frame here: a deltaTime of 1 runs 50 FixedUpdate
			// steps in one call, while Unity limits how much time one frame may catch up (its
			// maximum allowed timestep, 1/3 s by default).
			for (now += deltaTime; fixedTime + fixedStep <= now + 1e-6; fixedTime += fixedStep) {
				Time.deltaTime = fixedStep;
				Broadcast ("FixedUpdate");
				Resume (r => r.wait is WaitForFixedUpdate);
			}
			Time.deltaTime = deltaTime;
			RunStarts ();
			Broadcast ("Update");
			foreach (Call c in invokes.Where (c => c.at <= now + 1e-6).OrderBy (c => c.at).ToList ()) {
				invokes.Remove (c);
				Invoke (c.owner, Find (c.owner.GetType (), c.method), null);
			}
			Resume (r => r.frame < frame && !(r.wait is WaitForFixedUpdate || r.wait is WaitForEndOfFrame)
				&& (!(r.wait is WaitForSeconds) || r.at <= now + 1e-6));
			Resume (r => r.wait is WaitForEndOfFrame);
			List<Object> ending = new List<Object> (doomed);
			doomed.Clear ();
			ending.ForEach (DestroyNow);
			Input.EndFrame ();
		}

		internal static void Unload (bool all)
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parentT == null && (all || !go.persistent))
					DestroyNow (go);
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable to the object's and its children's scripts as their
		/// active and enabled states now require; deactivation stops their coroutines.
		/// </summary>
		internal static void Refresh (GameObject go)
		{
			if (go.destroyed)
				return;
			bool active = go.inScene && go.activeInHierarchy;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (ReferenceEquals (b, null) || b.destroyed)
					continue;
				if (active && !b.awoken) {
					b.awoken = true;
					Send (b, "Awake", null);
				}
				bool live = active && b.enabled && go.activeInHierarchy;
				if (live != b.live) {
					b.live = live;
					Send (b, live ? "OnEnable" : "OnDisable", null);
				}
				if (!go.activeInHierarchy)
					routines.RemoveAll (r => ReferenceEquals (r.owner, b));
			}
			foreach (Transform child in go.transform.children.ToArray ())
				Refresh (child.gameObject);
		}

		static void RunStarts ()
		{
			foreach (MonoBehaviour b in Scripts ())
				if (b.live && !b.started) {
					b.started = true;
					object result = Invoke (b, Find (b.GetType (), "Start"), null);
					if (result is IEnumerator)
						StartRoutine (b, (IEnumerator)result, null);
				}
		}

		static void Broadcast (string message)
		{
			foreach (MonoBehaviour b in Scripts ())
				if (b.live && b.started && !b.destroyed)
					Invoke (b, Find (b.GetType (), message), null);
		}

		static List<MonoBehaviour> Scripts ()
		{
			return objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();
		}

		internal static MethodInfo Find (Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.ContainsKey (key)) {
				MethodInfo found = null;
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				methods[key] = found;
			}
			return methods[key];
		}

		internal static bool Send (MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find (b.GetType (), name);
			Invoke (b, m, value);
			return m != null;
		}

		/// <summary>
		/// Calls a script's method by reflection; as in Unity, an exception is logged and the frame
		/// goes on.
		/// </summary>
		internal static object Invoke (MonoBehaviour b, MethodInfo m, object value)
		{
			if (m == null || b.destroyed)
				return null;
			try {
				return m.Invoke (b, m.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartRoutine (MonoBehaviour b, IEnumerator body, string name)
		{
			if (!b.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = b, body = body, name = name };
			routines.Add (r);
			Step (r);
			// The returned Coroutine is not tied to the routine. A script that yields it is
			// resumed after the next frame's Update, like one that yields null. Unity instead
			// makes the yielding coroutine wait until the started one ends.
			return new Coroutine ();
		}

		static void Step (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			r.wait = r.body.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds)
				r.at = now + ((WaitForSeconds)r.wait).seconds;
		}

		static void Resume (Func<Routine, bool> due)
		{
			foreach (Routine r in routines.Where (due).ToList ())
				if (routines.Contains (r))
					Step (r);
		}

		/// <summary>
		/// Removes an object with its children, or one component, sending OnDisable and OnDestroy.
		/// </summary>
		internal static void DestroyNow (Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			if (ReferenceEquals (go, null)) {
				Component c = (Component)o;
				Retire (c as MonoBehaviour);
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			if (go.transform.parentT != null)
				go.transform.parentT.children.Remove (go.transform);
			go.transform.parentT = null;
			Kill (go);
		}

		static void Kill (GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray ())
				Kill (child.gameObject);
			foreach (Component c in go.components.ToArray ()) {
				Retire (c as MonoBehaviour);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove (go);
		}

		static void Retire (MonoBehaviour b)
		{
			if (ReferenceEquals (b, null))
				return;
			if (b.live) {
				b.live = false;
				Send (b, "OnDisable", null);
			}
			if (b.awoken)
				Send (b, "OnDestroy", null);
			routines.RemoveAll (r => ReferenceEquals (r.owner, b));
			invokes.RemoveAll (c => ReferenceEquals (c.owner, b));
		}

		/// <summary>
		/// Instantiate: copies the object with its children, and its scripts' serialized fields
		/// (public or SerializeField), pointing references inside the copied tree at the copies.
		/// </summary>
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject clone = CloneTree (original, null, map);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			foreach (Object o in map.Values)
				if (o is GameObject) {
					((GameObject)o).inScene = true;
					objects.Add ((GameObject)o);
				}
			Refresh (clone);
			return clone;
		}

		static GameObject CloneTree (GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (original.name, false);
			go.tag = original.tag;
			go.self = original.self;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			if (parent != null) {
				go.transform.parentT = parent;
				parent.children.Add (go.transform);
			}
			foreach (Component c in original.components)
				if (!(c is Transform))
					map[c] = go.AddComponent (c.GetType ());
			foreach (Transform child in original.transform.children)
				CloneTree (child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom (f.FieldType)
						&& (f.IsPublic || f.IsDefined (typeof(SerializeField)) || t.Assembly == typeof(Host).Assembly))
						f.SetValue (to, Remap (f.GetValue (from), map));
		}

		/// <summary>
		/// Values are copied as they are, except that arrays get one level of copying and
		/// references to objects of the copied tree are pointed at the copies. A List or a
		/// serializable class instance therefore stays shared by the original and the clone.
		/// Unity's Instantiate serializes such fields into separate copies and remaps references
		/// inside them too.
		/// </summary>
		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Array array = value as Array;
			if (array != null) {
				array = (Array)array.Clone ();
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Remap (array.GetValue (i), map), i);
				return array;
			}
			Object o = value as Object;
			return !ReferenceEquals (o, null) && map.ContainsKey (o) ? map[o] : value;
		}
	}
}
