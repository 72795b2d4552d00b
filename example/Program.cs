/*
 * Reads its settings from environment variables, sets up the game and loads the main menu, then
 * turns each line of standard input into a command. The commands advance time, press and drag the
 * mouse, load scenes, add components with field values, switch objects on and off, and print the
 * screen's draws, the scene objects with rock and audio state, and the prefs. A failing command
 * prints an error line and the loop goes on. End of input ends the program.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The game's start: builds the scenes, loads the main menu and plays the host's part from commands on standard input.
static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// An empty variable counts as unset, so NEWS_URL="" gives null and the menu keeps its own url.
	/// </summary>
	static string Env(string key, string fallback)
	{
		string v = Environment.GetEnvironmentVariable(key);
		return string.IsNullOrEmpty(v) ? fallback : v;
	}

	static void Main()
	{
		// SCREEN is WIDTHxHEIGHT: "320x480" gives 320 and 480. A value without 'x' throws here,
		// outside the command loop's catch.
		string[] size = Env("SCREEN", "320x480").Split('x');
		Game.Setup(Env("PREFS_FILE", "curling.prefs"), int.Parse(Env("SEED", "1")), int.Parse(size[0]), int.Parse(size[1]), Env("NEWS_URL", null));
		Host.SceneLoaded += name => Console.WriteLine("scene: " + name);
		Host.Load("curling_mainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			// Any exception from a command is reported with the whole line, including one from a
			// missing argument or a number that fails to parse.
			try { Run(a); }
			catch (Exception e) { Console.WriteLine("error: " + line + ": " + e.Message); }
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, Inv); }

	static void Run(string[] a)
	{
		switch (a[0])
		{
			case "wait": Host.Run(F(a[1])); break;
			// Press and release happen in two separate steps, so the scripts see one frame held
			// down and then one frame released.
			case "click":
				Host.SetMouse(F(a[1]), F(a[2]), true); Host.Step();
				Host.SetMouse(F(a[1]), F(a[2]), false); Host.Step();
				break;
			case "drag":
				// drag X0 Y0 X1 Y1 SECONDS takes one step per 0.02 s, with at least one: "drag 0 0
				// 100 0 0.5" gives 25 frames, the first at x=4. With the press and the release
				// this makes 27 steps in all.
				int frames = Math.Max(1, (int)Math.Round(F(a[5]) / 0.02f));
				Host.SetMouse(F(a[1]), F(a[2]), true); Host.Step();
				for (int i = 1; i <= frames; i++)
				{
					float t = (float)i / frames;
					Host.SetMouse(F(a[1]) + (F(a[3]) - F(a[1])) * t, F(a[2]) + (F(a[4]) - F(a[2])) * t, true);
					Host.Step();
				}
				Host.SetMouse(F(a[3]), F(a[4]), false); Host.Step();
				break;
			case "screen":
				foreach (GUIDraw d in Host.Draws)
					Console.WriteLine(string.Format(Inv, "{0} {1},{2} {3}x{4}{5}{6}{7}", d.Kind, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height,
						string.IsNullOrEmpty(d.Text) ? "" : " \"" + d.Text.Replace("\n", "\\n") + "\"", d.Texture == null ? "" : " [" + d.Texture + "]",
						d.Alpha < 1 ? string.Format(Inv, " a={0:0.##}", d.Alpha) : ""));
				// After the immediate-mode draws come the enabled GUITextures, with an empty
				// texture name when none is set.
				foreach (GameObject go in Host.SceneObjects())
				{
					GUITexture t = go.GetComponent<GUITexture>();
					if (t && t.enabled) Console.WriteLine("GUITexture " + go.name + " [" + (t.texture ? t.texture.name : "") + "]");
				}
				foreach (var line in Host.DrawGizmos()) Console.WriteLine("Gizmo " + line.from + " - " + line.to);
				break;
			case "load": Host.Load(a[1]); break;
			case "add": Add(a); break;
			case "enable":
			case "disable":
				GameObject target = Host.SceneObject(a[1]);
				if (target == null) throw new ArgumentException("no object " + a[1]);
				// enable sets active to true; disable sets it to false.
				target.active = a[0] == "enable";
				break;
			case "objects":
				foreach (GameObject go in Host.SceneObjects())
				{
					Vector3 p = go.transform.position;
					rockStats r = go.GetComponent<rockStats>();
					Console.WriteLine(string.Format(Inv, "{0} ({1:0.###}, {2:0.###}, {3:0.###}){4}", go.name, p.x, p.y, p.z,
						r ? " team=" + r.team + " inTheGame=" + r.inTheGame + " inTheHouse=" + r.inTheHouse : ""));
					AudioSource s = go.GetComponent<AudioSource>();
					if (!s) continue;
					AudioClip shot = Host.LastOneShot(s);
					Console.WriteLine(string.Format(Inv, "  AudioSource clip={0} volume={1:0.##} playing={2} oneShot={3}",
						s.clip ? s.clip.name : "none", s.volume, s.isPlaying, shot ? shot.name : "none"));
				}
				break;
			case "prefs":
				foreach (var kv in Host.Prefs()) Console.WriteLine(kv.Key + "=" + kv.Value.ToString().Replace("\n", "\\n"));
				break;
			default: Console.WriteLine("unknown command: " + a[0]); break;
		}
	}

	// as the inspector does: the component on the scene's active object NAME (or a new one), its public fields set before it wakes
	static void Add(string[] a)
	{
		// trial is rejected before any object or component is made, so a refused command leaves
		// the scene as it was.
		for (int i = 3; i < a.Length; i++)
			if (a[i].Split('=')[0] == "trial") throw new ArgumentException("the trial stays in force: trial can't be set");
		// The component goes on the named object if Find returns it; otherwise a new object with
		// that name is made.
		GameObject go = GameObject.Find(a[1]) ?? new GameObject(a[1]);
		Component c = go.AddComponent(a[2]);
		if (c == null) throw new ArgumentException("no component " + a[2]);
		for (int i = 3; i < a.Length; i++)
		{
			// The split keeps any later '=' in the value. A pair with no '=' throws on kv[1].
			string[] kv = a[i].Split('=', 2);
			FieldInfo f = c.GetType().GetField(kv[0], BindingFlags.Public | BindingFlags.Instance);
			if (f == null) throw new ArgumentException("no public field " + kv[0]);
			Type t = f.FieldType;
			object v;
			if (t.IsArray)
			{
				// Array elements are separated by commas, and each one is converted on its own by
				// Value.
				string[] items = kv[1].Split(',');
				Array array = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int j = 0; j < items.Length; j++) array.SetValue(Value(t.GetElementType(), items[j]), j);
				v = array;
			}
			else v = Value(t, kv[1]);
			f.SetValue(c, v);
		}
	}

	// a field's value from its text: a scene object, a texture under Resources, a vector, a string or a number
	static object Value(Type t, string text)
	{
		// A name that Find can't resolve gives null for a GameObject field. For a component field
		// it throws.
		if (t == typeof(GameObject)) return GameObject.Find(text);
		if (typeof(Component).IsAssignableFrom(t)) return GameObject.Find(text).GetComponent(t);
		if (typeof(Texture).IsAssignableFrom(t)) return Resources.Load(text, t);
		if (t == typeof(Vector2) || t == typeof(Vector3))
		{
			string[] n = text.Split(',');
			return t == typeof(Vector2) ? (object)new Vector2(F(n[0]), F(n[1])) : new Vector3(F(n[0]), F(n[1]), F(n[2]));
		}
		if (t == typeof(string)) return text;
		// Everything else goes through Convert.ChangeType, for example "3" to int, "0.5" to float,
		// "true" to bool.
		return Convert.ChangeType(text, t, Inv);
	}
}
