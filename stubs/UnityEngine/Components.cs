// Stand-in for Unity 4's built-in components. They hold what the scripts set and read; nothing is
// simulated (no physics forces, no navigation), drawn or heard. A camera projects plainly in
// perspective; rpm and isGrounded of a wheel are the host's values, as the physics would give them.
using System;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Impulse
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeAll = 126
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		float focal { get { return Screen.height / 2f / (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 (Screen.width / 2f + p.x * focal / p.z, Screen.height / 2f + p.y * focal / p.z, p.z);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (transform.position, transform.rotation * new Vector3 ((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float rpm;
		public bool isGrounded = true;
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;

		public Vector3 destination { get; private set; }

		/// <summary>
		/// This always returns true, while Unity returns false when the destination cannot be
		/// requested.
		/// </summary>
		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = new Color (1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized]
		Material[] own;

		public Material material {
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		public Material[] materials {
			get { return own ?? (own = new Material[] { new Material () }); }
			set { own = value; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized]
		bool playing;

		public bool isPlaying { get { return playing && enabled; } }

		public void Play ()
		{
			playing = enabled;
		}

		public void PlayOneShot (AudioClip clip)
		{
			playing = enabled;
		}

		public void Stop ()
		{
			playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop. In Unity it turns false when a non-looping system
		/// finishes.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}
}
