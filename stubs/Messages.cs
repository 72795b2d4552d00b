// Plain stand-in for the Unity engine, written from the scripts' calls: SendMessage, SendMessageUpwards, BroadcastMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Methods of that name in the game's classes (any access, most derived first); the engine's own are not messages.
		internal static MethodInfo[] Candidates(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			var list = new List<MethodInfo>();
			Assembly engine = typeof(Object).Assembly;
			for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
			return cache[(type, name)] = list.ToArray();
		}

		internal static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			MethodInfo[] all = Candidates(type, name);
			if (hasArg)
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : Fits(arg, ps[0].ParameterType))) return m;
				}
			foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
			if (!hasArg) foreach (MethodInfo m in all) if (m.GetParameters().Length == 1) return m;
			return null;
		}

		static bool Fits(object arg, Type t)
		{
			return t.IsInstanceOfType(arg) || (t.IsPrimitive && arg is IConvertible && arg.GetType().IsPrimitive);
		}

		static bool Deliver(GameObject go, string name, object arg, bool hasArg)
		{
			if (go.destroyed || go.prefab || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), name, arg, hasArg);
				if (m == null) continue;
				any = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					object v = hasArg ? arg : null;
					if (v != null && !pt.IsInstanceOfType(v)) v = Convert.ChangeType(v, pt);
					if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
					args = new[] { v };
				}
				Runtime.Invoke(c, m, args);
			}
			return any;
		}

		static void Require(bool any, string name, SendMessageOptions options)
		{
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			Require(Deliver(go, name, arg, hasArg), name, options);
		}

		internal static void Upwards(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.parentRef) any |= Deliver(t.gameObjectRef, name, arg, hasArg);
			Require(any, name, options);
		}

		internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in go.Subtree().ToList()) any |= Deliver(g, name, arg, hasArg);
			Require(any, name, options);
		}
	}
}
