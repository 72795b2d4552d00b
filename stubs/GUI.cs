// Plain stand-in for the Unity engine, written from the scripts' calls: immediate-mode GUI (GUI, GUIUtility, GUIContent, ScaleMode).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }

	public class GUIContent
	{
		public static readonly GUIContent none = new GUIContent();
		public string text = "";
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { GUI.ScaleAround(scale, pivotPoint); }
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		static GUISkin current;
		public static GUISkin skin { get { return (object)current != null ? current : GUISkin.Default; } set { current = value; } }

		// GUI.matrix as scale + translation: screen = s * (local + group offset) + t. Clip rects are in screen pixels.
		static float sx = 1, sy = 1, tx, ty;
		static Vector2 offset;
		static Rect clip;
		static readonly Stack<KeyValuePair<Vector2, Rect>> groups = new Stack<KeyValuePair<Vector2, Rect>>();

		internal static void Begin(int scriptDepth)
		{
			depth = scriptDepth; color = Color.white; current = null;
			sx = sy = 1; tx = ty = 0; offset = Vector2.zero; groups.Clear();
			clip = new Rect(0, 0, Screen.width, Screen.height);
		}

		internal static Rect ToScreen(Rect r)
		{
			float x = (r.x + offset.x) * sx + tx, y = (r.y + offset.y) * sy + ty, w = r.width * sx, h = r.height * sy;
			if (w < 0) { x += w; w = -w; }
			if (h < 0) { y += h; h = -h; }
			return new Rect(x, y, w, h);
		}

		internal static Vector2 ToLocal(Vector2 p)
		{
			return new Vector2((p.x - tx) / sx - offset.x, (p.y - ty) / sy - offset.y);
		}

		internal static void ScaleAround(Vector2 scale, Vector2 pivot)
		{
			float px = (pivot.x + offset.x) * sx + tx, py = (pivot.y + offset.y) * sy + ty;
			tx = px + scale.x * (tx - px); sx *= scale.x;
			ty = py + scale.y * (ty - py); sy *= scale.y;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(new KeyValuePair<Vector2, Rect>(offset, clip));
			Rect r = ToScreen(position);
			float x0 = Mathf.Max(clip.xMin, r.xMin), y0 = Mathf.Max(clip.yMin, r.yMin);
			clip = new Rect(x0, y0, Mathf.Max(0, Mathf.Min(clip.xMax, r.xMax) - x0), Mathf.Max(0, Mathf.Min(clip.yMax, r.yMax) - y0));
			offset = offset + new Vector2(position.x, position.y);
		}

		public static void EndGroup()
		{
			if (groups.Count == 0) return;
			var g = groups.Pop();
			offset = g.Key; clip = g.Value;
		}

		/// <summary>
		/// Controls are only recorded into GUIRunner.Draws, not drawn: no text measuring, wrapping
		/// or style padding is applied, unlike Unity, which renders each control.
		/// </summary>
		static Rect Record(string kind, Rect position, string text, Texture image, GUIStyle style)
		{
			Rect r = ToScreen(position);
			if ((object)image == null && style != null) image = style.normal.background;
			GUIRunner.Draws.Add(new GUIDraw {
				Kind = kind, Rect = r, Text = text ?? "", Texture = (object)image != null ? image.name : null, Depth = depth, Alpha = color.a });
			return r;
		}

		/// <summary>
		/// Any mouse-up inside both the control and the current group clip counts as a click, even
		/// if the press began elsewhere, whereas Unity's Button and Toggle need the press to start
		/// on the control too; a zero GUI scale blocks every click here.
		/// </summary>
		static bool Clicked(Rect screenRect)
		{
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseUp || sx == 0 || sy == 0) return false;
			if (!screenRect.Contains(e.screenMouse) || !clip.Contains(e.screenMouse)) return false;
			e.Use();
			return true;
		}

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }
		public static void Box(Rect position, string text) { Record("Box", position, text, null, skin.box); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, null, style); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Record("Box", position, content.text, null, style); }
		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, null, style)); }
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(Record("Toggle", position, text, null, skin.toggle)) ? !value : value; }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true)
		{
			if ((object)image == null) return;
			Record("Texture", position, "", image, null);
		}
	}
}
