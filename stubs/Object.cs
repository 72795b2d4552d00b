// Plain stand-in for the Unity engine, written from the scripts' calls: Object (names, null-when-destroyed, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Runtime.QueueDestroy(obj, t); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	// Instantiate: copies a hierarchy; fields that point inside the original point into the copy.
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		public static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) return null;
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (src == null) { Object copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var order = new List<GameObject>();
			foreach (GameObject go in src.Subtree())
			{
				var ng = (GameObject)go.ShallowCopy();
				map[go] = ng;
				order.Add(ng);
				foreach (Component c in go.components) map[c] = c.ShallowCopy();
			}
			foreach (object o in new List<object>(map.Values)) Remap(o, map);

			GameObject root = (GameObject)map[src];
			Transform rt = root.transform;
			rt.parentRef = null;
			rt.localPosition = position ?? src.transform.position;
			rt.localRotation = rotation ?? src.transform.rotation;
			root.name = src.name + "(Clone)";
			foreach (GameObject ng in order)
			{
				ng.prefab = false;
				foreach (Component c in ng.components) c.ResetRuntimeState();
			}
			Runtime.Join(order);
			return original is GameObject ? root : (Object)map[original];
		}

		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] f;
			if (fieldCache.TryGetValue(t, out f)) return f;
			var list = new List<FieldInfo>();
			// Every instance field, private or public, is collected and copied into the clone,
			// whereas Unity's Instantiate copies only serialized fields.
			for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
				list.AddRange(k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[t] = list.ToArray();
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				object v = f.GetValue(o);
				object nv = RemapValue(v, map);
				if (!ReferenceEquals(v, nv)) f.SetValue(o, nv);
			}
		}

		static object RemapValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Array)
			{
				var arr = (Array)((Array)v).Clone();
				if (!arr.GetType().GetElementType().IsValueType)
					for (int i = 0; i < arr.Length; i++) arr.SetValue(RemapValue(arr.GetValue(i), map), i);
				return arr;
			}
			if (v is IList && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) list.Add(e is Object && map.TryGetValue(e, out m) ? m : e);
				return list;
			}
			if (v is IEnumerable && v.GetType().IsGenericType && v.GetType().Namespace == "System.Collections.Generic")
			{
				try { return Activator.CreateInstance(v.GetType(), v); } catch (Exception) { }
			}
			// Any other reference, such as an instance of a plain serializable class, stays shared
			// between original and copy, where Unity gives the copy its own.
			return v;
		}
	}
}
