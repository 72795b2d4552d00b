// Plain stand-in for the Unity engine, written from the scripts' calls: the scene, the lifecycle and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// What the physics step sees of the scene.
	internal static class Engine
	{
		public static List<T> Active<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in Runtime.objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T && !c.destroyed) list.Add((T)c);
			return list;
		}
	}

	internal static class Runtime
	{
		internal static List<GameObject> objects = new List<GameObject>();     // the loaded scene, creation order
		internal static List<GameObject> prefabRoots = new List<GameObject>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = "";
		internal static object pendingLoad;
		internal static int frame;
		internal static int live;          // > 0 while the engine runs scripts: AddComponent wakes at once
		internal static bool building;     // a scene builder runs: scripts are held
		static List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		static bool Held { get { return live == 0 || building; } }

		internal static void Reset()
		{
			foreach (GameObject go in objects.Concat(prefabRoots).ToList())
				foreach (GameObject g in go.Subtree().ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); prefabRoots.Clear(); scenes.Clear(); destroys.Clear();
			loadedLevel = -1; loadedLevelName = ""; pendingLoad = null; frame = 0; live = 0; building = false;
			Coroutines.Reset();
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects; }

		// ---- membership and activation ----
		internal static void Join(List<GameObject> gos)
		{
			foreach (GameObject go in gos) if (!go.prefab) objects.Add(go);
			if (Held) return;
			foreach (GameObject go in gos) foreach (Component c in go.components.ToArray()) Activate(c);
		}

		internal static void ComponentAdded(Component c) { Activate(c); }

		// Awake (once) and OnEnable when the object is live; a new component made by the host (outside Step) waits for the next Step.
		internal static void Activate(Component c)
		{
			GameObject go = c.gameObjectRef;
			if (building || (live == 0 && !c.awoken) || c.destroyed || go.prefab || !go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour && !((Behaviour)c).enabled) return;
			if (!c.enableSent) { c.enableSent = true; Call(c, "OnEnable"); }
		}

		internal static void Deactivate(Component c)
		{
			if (!c.enableSent) return;
			c.enableSent = false;
			Call(c, "OnDisable");
		}

		internal static void HierarchyActivity(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.prefab) return;
			foreach (GameObject g in go.Subtree().ToList())
				foreach (Component c in g.components.ToArray())
				{
					if (now) Activate(c);
					else
					{
						Deactivate(c);
						if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
					}
				}
		}

		internal static void Reparented(GameObject go, bool wasActive)
		{
			Transform p = go.transform.parentRef;
			bool toPrefab = p != null && p.gameObjectRef.prefab;
			if (toPrefab != go.prefab)
			{
				foreach (GameObject g in go.Subtree().ToList()) SetPrefab(g, toPrefab);
				if (!toPrefab) foreach (GameObject g in go.Subtree().ToList()) foreach (Component c in g.components.ToArray()) Activate(c);
			}
			HierarchyActivity(go, wasActive);
		}

		internal static void SetPrefab(GameObject g, bool prefab)
		{
			g.prefab = prefab;
			if (prefab)
			{
				objects.Remove(g);
				foreach (Component c in g.components) if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
			}
			else if (!objects.Contains(g)) objects.Add(g);
		}

		// Held scripts wake: first every Awake, then every OnEnable.
		static void Flush()
		{
			live++;
			try
			{
				bool again = true;
				while (again)
				{
					again = false;
					foreach (Component c in Components())
						if (!c.awoken && !c.destroyed && c.gameObjectRef.activeInHierarchy) { c.awoken = true; again = true; Call(c, "Awake"); }
				}
				// Unity calls each script's OnEnable right after that script's own Awake, but here
				// OnEnable runs only after every held component has had its Awake, so the order of
				// calls across scripts can differ from Unity's.
				foreach (Component c in Components())
					if (c.awoken && !c.enableSent && !c.destroyed && c.gameObjectRef.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
					{ c.enableSent = true; Call(c, "OnEnable"); }
			}
			finally { live--; }
		}

		static List<Component> Components()
		{
			var list = new List<Component>();
			foreach (GameObject go in objects) list.AddRange(go.components);
			return list;
		}

		static List<MonoBehaviour> Scripts() { return Engine.Active<MonoBehaviour>(); }

		static bool Ready(MonoBehaviour mb) { return mb.started && !mb.destroyed && mb.enabled && !mb.gameObjectRef.prefab && mb.gameObjectRef.activeInHierarchy; }

		// ---- the frame ----
		internal static void Step()
		{
			frame++;
			Input.BeginFrame();
			live++;
			try
			{
				Flush();
				bool again = true;
				while (again)
				{
					again = false;
					foreach (MonoBehaviour mb in Scripts())
						if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObjectRef.activeInHierarchy)
						{ mb.started = true; again = true; Call(mb, "Start"); }
				}
				while (Time.TakeFixedStep())
				{
					Time.inFixed = true;
					try
					{
						foreach (MonoBehaviour mb in Scripts()) if (Ready(mb)) Call(mb, "FixedUpdate");
						PhysicsWorld.Step(Time.fixedDeltaTime);
					}
					finally { Time.inFixed = false; }
					Time.fixedNow += 0.02;
				}
				foreach (MonoBehaviour mb in Scripts()) if (Ready(mb)) Call(mb, "Update");
				Coroutines.Resume();
				foreach (MonoBehaviour mb in Scripts()) if (Ready(mb)) Call(mb, "LateUpdate");
				var gui = Scripts().Where(mb => Ready(mb) && Lifecycle(mb.GetType(), "OnGUI") != null).ToList();
				GUIRunner.Frame(gui, mb => Call(mb, "OnGUI"));
				ProcessDestroys();
				if (pendingLoad != null)
				{
					object level = pendingLoad;
					pendingLoad = null;
					if (!LoadNow(level)) Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				}
			}
			finally { live--; }
			Input.EndFrame();
			Time.Advance();
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float delay) { destroys.Add((obj, Time.now + delay)); }

		static void ProcessDestroys()
		{
			while (true)
			{
				int i = destroys.FindIndex(d => d.at <= Time.now + 1e-6);
				if (i < 0) return;
				Object o = destroys[i].obj;
				destroys.RemoveAt(i);
				DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject) DestroyObject((GameObject)o);
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component)
			{
				var c = (Component)o;
				Deactivate(c);
				if (c.awoken) Call(c, "OnDestroy");
				if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
				c.destroyed = true;
				c.gameObjectRef.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyObject(GameObject go)
		{
			List<GameObject> all = go.Subtree().ToList();
			foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) Deactivate(c);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
				{
					if (c.awoken) Call(c, "OnDestroy");
					if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
				}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			prefabRoots.Remove(go);
			Transform p = go.transform.parentRef;
			if ((object)p != null) p.children.Remove(go.transform);
		}

		// ---- levels ----
		internal static int LevelIndex(object level)
		{
			if (level is int) return (int)level < scenes.Count ? (int)level : -1;
			int n;
			if (int.TryParse((string)level, out n)) return n >= 0 && n < scenes.Count ? n : -1;
			return scenes.FindIndex(s => s.name == (string)level);
		}

		internal static bool LoadNow(object level)
		{
			int index = LevelIndex(level);
			if (index < 0) return false;
			live++;
			try
			{
				foreach (GameObject go in objects.ToList())
					if (!go.destroyed && go.transform.parentRef == null) DestroyObject(go);
			}
			finally { live--; }
			destroys.RemoveAll(d => d.obj.destroyed);
			pendingLoad = null;
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			loadedLevel = index;
			loadedLevelName = scenes[index].name;
			Host.FireSceneLoaded(loadedLevelName);
			Flush();
			return true;
		}

		// ---- calling scripts ----
		internal static MethodInfo Lifecycle(Type t, string name)
		{
			MethodInfo m;
			if (!lifecycle.TryGetValue((t, name), out m))
				lifecycle[(t, name)] = m = Messages.Candidates(t, name).FirstOrDefault(x => x.GetParameters().Length == 0);
			return m;
		}

		static void Call(Component c, string name)
		{
			MethodInfo m = Lifecycle(c.GetType(), name);
			if (m != null) Invoke(c, m, null);
		}

		internal static object Invoke(Component c, MethodInfo m, object[] args)
		{
			live++;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) return ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); return null; }
			finally { live--; }
		}

		internal static void Report(Exception ex)
		{
			Console.Error.WriteLine(ex);
		}

		internal static Type FindComponentType(string name)
		{
			Type t;
			if (componentTypes.TryGetValue(name, out t)) return t;
			try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
			Assembly engine = typeof(Object).Assembly;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm != engine && !asm.GetReferencedAssemblies().Any(a => a.Name == engine.GetName().Name)) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(x => x != null).ToArray(); }
				t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
				if (t != null) break;
			}
			if (t != null) componentTypes[name] = t;
			return t;
		}
	}
}
