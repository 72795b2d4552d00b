// Plain stand-in for the Unity engine: the host's side (scene table, stepping, input, screen, prefabs, files) used by the example and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		static Host()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		public static string ResourcesFolder;   // Resources.Load searches every `Resources/` folder below it
		public static string PlayerPrefsFile;   // null: PlayerPrefs stay in memory

		public static event Action<string> SceneLoaded;   // after a scene is built, before its Awake calls
		internal static void FireSceneLoaded(string name) { if (SceneLoaded != null) SceneLoaded(name); }

		public static void AddScene(string name, Action build) { Runtime.scenes.Add((name, build)); }

		public static void Load(string nameOrIndex)
		{
			if (!Runtime.LoadNow(nameOrIndex)) throw new ArgumentException("No scene '" + nameOrIndex + "' in the scene table");
		}

		public static void Step() { Runtime.Step(); }
		public static void Run(float seconds) { for (int n = (int)Math.Round(seconds / Time.Frame); n > 0; n--) Step(); }

		public static void SetMouse(float x, float y, bool held) { Input.SetMouse(x, y, held); }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetSeed(int seed) { Random.Seed(seed); }

		// Takes root's hierarchy out of the scene: no messages, not found by Find, survives loads.
		public static GameObject MakePrefab(GameObject root)
		{
			Transform p = root.transform.parentRef;
			if ((object)p != null) { p.children.Remove(root.transform); root.transform.parentRef = null; }
			foreach (GameObject g in root.Subtree().ToList()) Runtime.SetPrefab(g, true);
			if (!Runtime.prefabRoots.Contains(root)) Runtime.prefabRoots.Add(root);
			return root;
		}

		public static void RegisterPrefab(string resourcePath, GameObject prefab)
		{
			if (!prefab.prefab) MakePrefab(prefab);
			prefabs[resourcePath] = prefab;
		}

		public static List<GUIDraw> Draws { get { return GUIRunner.Draws; } }
		public static SortedDictionary<string, object> Prefs() { return PlayerPrefs.All(); }

		// Calls OnDrawGizmos on the scene's active scripts and returns the lines they drew.
		public static List<(Vector3 from, Vector3 to, Color color)> DrawGizmos()
		{
			Gizmos.lines.Clear();
			foreach (GameObject go in SceneObjects()) go.SendMessage("OnDrawGizmos", SendMessageOptions.DontRequireReceiver);
			return Gizmos.lines;
		}

		public static AudioClip LastOneShot(AudioSource source) { return source.lastOneShot; }

		// The loaded scene's first object of that name, inactive ones included; null if none.
		public static GameObject SceneObject(string name) { return Runtime.objects.FirstOrDefault(go => go.name == name); }

		// Active objects of the loaded scene, each root followed by its children.
		public static GameObject[] SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Runtime.objects)
				if (go.transform.parentRef == null && go.activeSelf) Collect(go, list);
			return list.ToArray();
		}
		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.children) if (c.gameObjectRef.activeSelf) Collect(c.gameObjectRef, list);
		}

		// A fresh world: no scenes, objects, prefabs, time, input, prefs, loaded assets; seed 0; screen 320x480.
		public static void Reset()
		{
			Runtime.Reset();
			prefabs.Clear();
			Time.Reset();
			Input.Reset();
			Screen.width = 320;
			Screen.height = 480;
			Random.Seed(0);
			PlayerPrefsFile = null;
			PlayerPrefs.Forget();
			Resources.Forget();
			GUIRunner.Draws = new List<GUIDraw>();
			SceneLoaded = null;
		}
	}
}
