// Stand-in for Unity 4's Transform: the object hierarchy with local and world position, rotation and
// scale. Euler angles are in degrees, 0 to 360, applied z, then x, then y, as Unity applies them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// lossyScale is internal here, while in Unity it is a public read-only property.
		/// </summary>
		internal Vector3 lossyScale {
			get { return parentT == null ? localScale : Vector3.Scale (parentT.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale (parentT.lossyScale, localPosition); }
			set { localPosition = parentT == null ? value : Vector3.Unscale (Quaternion.Inverse (parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null)
					parentT.children.Remove (this);
				parentT = ReferenceEquals (value, null) || value.destroyed ? null : value;
				if (parentT != null)
					parentT.children.Add (this);
				position = p;
				rotation = r;
				Host.Refresh (gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public Transform FindChild (string name)
		{
			// Only direct children are searched, by exact name; Unity's FindChild, like Find, also
			// takes a slash-separated path such as "a/b" and walks down that many levels.
			return children.Find (c => c.name == name);
		}

		public void DetachChildren ()
		{
			foreach (Transform child in children.ToArray ())
				child.parent = null;
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? TransformDirection (translation) : translation;
		}

		public void Translate (float x, float y, float z, Space relativeTo = Space.Self)
		{
			Translate (new Vector3 (x, y, z), relativeTo);
		}

		public void Rotate (Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler (eulerAngles);
		}

		public void Rotate (float x, float y, float z)
		{
			Rotate (new Vector3 (x, y, z));
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler ((float)(-System.Math.Asin (d.y / d.magnitude) * Mathf.Rad2Deg),
					(float)(System.Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg), 0);
		}
	}
}
