// Stand-in for Unity 4's runtime (UnityEngine), not the engine itself: objects, components and the
// messages that the engine sends by name. It simulates no physics, draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Gives the bare name. Unity's ToString adds the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString ()
		{
			return name;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject original works here: a component throws InvalidCastException.
			// Unity accepts a component, clones its GameObject and returns the copy of that
			// component.
			return Host.Clone ((GameObject)original, position, rotation);
		}

		public static void Destroy (Object obj)
		{
			if (obj != null)
				Host.doomed.Add (obj);
		}

		public static void DestroyObject (Object obj)
		{
			Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
			while (t.parentT != null)
				t = t.parentT;
			t.gameObject.persistent = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			T[] found = FindObjectsOfType<T> ();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Only components are examined, so asking for GameObject yields an empty array. Unity
		/// returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T)
							found.Add (c as T);
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool inScene, persistent, self = true;
		string tagName = "Untagged";

		/// <summary>
		/// As in Unity, an empty tag is not defined and throws.
		/// </summary>
		public string tag {
			get { return tagName; }
			set {
				// Only the empty tag is refused here. Unity throws for any tag not defined in its
				// tag manager, so an unknown tag that passes here would fail there.
				if (value == "")
					throw new ArgumentException ("Tag:  is not defined.");
				tagName = value;
			}
		}

		public Transform transform { get; private set; }

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool scene)
		{
			this.name = name;
			transform = (Transform)AddComponent (typeof(Transform));
			if (scene) {
				inScene = true;
				Host.objects.Add (this);
			}
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy {
			get { return self && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (self != value) {
				self = value;
				Host.Refresh (this);
			}
		}

		public bool CompareTag (string value)
		{
			return tag == value;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		internal Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (inScene)
				Host.Refresh (this);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T)
					found.Add ((T)c);
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, found);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Host.Send ((MonoBehaviour)c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public Collider collider { get { return GetComponent<Collider> (); } }

		public static GameObject Find (string name)
		{
			// Names are compared whole. Unity also reads a name containing '/' as a path through
			// the hierarchy.
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.objects.FindAll (go => go.activeInHierarchy && go.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag (string value)
		{
			return gameObject.CompareTag (value);
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage (methodName, value, options);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage (methodName, null, options);
		}

		public Renderer renderer { get { return gameObject.renderer; } }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public Collider collider { get { return gameObject.collider; } }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					Host.Refresh (gameObject);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken, live, started;

		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add (new Host.Call { owner = this, method = methodName, at = Host.now + time });
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartRoutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			object result = Host.Invoke (this, Host.Find (GetType (), methodName), value);
			return result is IEnumerator ? Host.StartRoutine (this, (IEnumerator)result, methodName) : null;
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Host.routines.RemoveAll (r => r.body == routine);
		}

		public void StopCoroutine (string methodName)
		{
			Host.routines.RemoveAll (r => ReferenceEquals (r.owner, this) && r.name == methodName);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class WaitForFixedUpdate
	{
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
