// Plain stand-in for the Unity engine, written from the scripts' calls: Transform (hierarchy, local and world position/rotation/scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentRef;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp = Vector3.zero, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public Vector3 position
		{
			get { return parentRef == null ? lp : parentRef.rotation * Mul(parentRef.lossyScale, lp) + parentRef.position; }
			set { lp = parentRef == null ? value : Div(Inverse(parentRef.rotation) * (value - parentRef.position), parentRef.lossyScale); }
		}
		public Quaternion rotation
		{
			get { return parentRef == null ? lr : parentRef.rotation * lr; }
			set { lr = parentRef == null ? value : Inverse(parentRef.rotation) * value; }
		}
		/// <summary>
		/// Scales are multiplied axis by axis, and rotations between levels are ignored, so under a
		/// rotated, non-uniformly scaled parent, position and lossyScale differ from Unity's
		/// matrix-based values.
		/// </summary>
		public Vector3 lossyScale { get { return parentRef == null ? ls : Mul(parentRef.lossyScale, ls); } }

		public Transform parent
		{
			get { return parentRef; }
			set
			{
				GameObject go = gameObjectRef;
				bool wasActive = go.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentRef != null) parentRef.children.Remove(this);
				parentRef = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				ls = value == null ? s : Div(s, value.lossyScale);
				Runtime.Reparented(go, wasActive);
			}
		}

		internal Transform Child(string childName)
		{
			foreach (Transform c in children) if (c.gameObjectRef.name == childName) return c;
			return null;
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (t == null) return null;
				t = t.Child(part);
			}
			return t;
		}
	}
}
