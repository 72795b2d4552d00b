// Plain stand-in for the Unity engine, written from the scripts' calls: runs every OnGUI once a frame and keeps what it drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class GUIDraw
	{
		public string Kind;    // Label, Box, Button, Toggle, Texture
		public Rect Rect;      // screen pixels, top-left origin, groups and GUI matrix applied
		public string Text;
		public string Texture; // Texture.name (content image or the style's background), null if none
		public int Depth;
		public float Alpha;    // GUI.color's alpha when it was drawn
	}

	internal static class GUIRunner
	{
		public static List<GUIDraw> Draws = new List<GUIDraw>();
		static readonly ConditionalWeakTable<MonoBehaviour, StrongBox<int>> depths = new ConditionalWeakTable<MonoBehaviour, StrongBox<int>>();

		static int DepthOf(MonoBehaviour s) { StrongBox<int> d; return depths.TryGetValue(s, out d) ? d.Value : 0; }

		public static void Frame(IList<MonoBehaviour> scripts, Action<MonoBehaviour> callOnGUI)
		{
			Draws = new List<GUIDraw>();
			Event e = new Event();
			e.type = Input.GetMouseButtonUp(0) ? EventType.MouseUp : Input.GetMouseButtonDown(0) ? EventType.MouseDown : EventType.Repaint;
			Vector3 mouse = Input.mousePosition;
			e.screenMouse = new Vector2(mouse.x, Screen.height - mouse.y);
			// mouse events go top-most (lowest depth) first; repaint paints back to front
			int sign = e.type == EventType.Repaint ? -1 : 1;
			foreach (MonoBehaviour s in scripts.OrderBy(s => sign * DepthOf(s)).ToList())
			{
				Event.current = e;
				GUI.Begin(DepthOf(s));
				callOnGUI(s);
				depths.AddOrUpdate(s, new StrongBox<int>(GUI.depth));
			}
			Event.current = null;
			GUI.Begin(0);
			Draws = Draws.OrderByDescending(d => d.Depth).ToList();
		}
	}
}
