using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with a fresh PlayerPrefs file and a fixed seed, and plays the user's part.
static class TestGame
{
	// an address where no news server listens
	public const string Offline = "http://127.0.0.1:9/curling.php";

	// prefs: "key=value" pairs written before the scene loads (ints unless quoted: "News='text'")
	public static void Start(string scene, int width = 320, int height = 480, string newsUrl = Offline, params string[] prefs)
	{
		// A new file per call, so prefs saved by an earlier test never leak into this one.
		string file = Path.Combine(Path.GetTempPath(), "curling-test-" + System.Guid.NewGuid().ToString("N") + ".prefs");
		// Prefs are written after Setup, so they land in this test's file before the scene reads
		// them.
		Game.Setup(file, 1, width, height, newsUrl);
		foreach (string pair in prefs)
		{
			// Split at the first '=' only, so a value may hold '=' itself.
			string[] kv = pair.Split('=', 2);
			// Trim drops every quote at either end: "'120'" gives "120". Anything unquoted must
			// parse as an int, or int.Parse throws.
			if (kv[1].StartsWith("'")) PlayerPrefs.SetString(kv[0], kv[1].Trim('\''));
			else PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
		}
		Host.Load(scene);
		// One frame runs, so the scene's first frame is done when Start returns.
		Host.Step();
	}

	// a menu that is not new: the first start's presets are in place, preset 3 holds the match
	public static string[] Match(int turns, int rounds, int matchType = 0)
	{
		return new[] { "notTheFirstTime=1", "version='120'", "lastUsedPreset=3", "venue3=0",
			"turns3=" + turns, "rounds3=" + rounds, "matchType3=" + matchType };
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	public static void Click(float x, float y)
	{
		// Press and release fall in separate frames, so the game sees the button held for one
		// frame.
		Host.SetMouse(x, y, true); Host.Step();
		Host.SetMouse(x, y, false); Host.Step();
	}

	public static void Drag(float x1, float y1, float x2, float y2, float seconds)
	{
		// One frame per 0.02 s: 0.5 s gives 25 moves. At least one, so a zero-length drag still
		// moves and t never divides by zero.
		int frames = System.Math.Max(1, Mathf.RoundToInt(seconds / 0.02f));
		Host.SetMouse(x1, y1, true); Host.Step();
		for (int i = 1; i <= frames; i++)
		{
			// t runs from 1/frames to 1, so the last move lands exactly on (x2, y2) before the
			// release.
			float t = (float)i / frames;
			Host.SetMouse(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, true); Host.Step();
		}
		Host.SetMouse(x2, y2, false); Host.Step();
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		// Null when no object has that name, as well as when it lacks the component.
		return go ? go.GetComponent<T>() : null;
	}

	// what the game printed (e.g. "OpenURL: ...") while run ran
	public static string Printed(System.Action run)
	{
		var old = System.Console.Out; var w = new StringWriter();
		System.Console.SetOut(w);
		// Console.Out is restored even if run throws, so later output is not swallowed.
		try { run(); } finally { System.Console.SetOut(old); }
		return w.ToString();
	}

	// as the example's `add` does for a new object: the component by name, its fields set before it wakes
	public static T Add<T>(string name, System.Action<T> set) where T : Component
	{
		T c = (T)new GameObject(name).AddComponent(typeof(T).Name);
		if (set != null) set(c);
		return c;
	}

	public static bool Drawn(string texture) { return Host.Draws.Any(d => d.Texture == texture); }

	// the texts of the last frame's draws
	public static string Screen() { return string.Join("\n", Host.Draws.Select(d => d.Text).Where(t => !string.IsNullOrEmpty(t))); }
}
