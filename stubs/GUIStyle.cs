// Plain stand-in for the Unity engine, written from the scripts' calls: GUIStyle, GUIStyleState, RectOffset, GUISkin, TextAnchor.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class RectOffset
	{
		public int left, right;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public TextAnchor alignment;
		public Font font;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle toggle = new GUIStyle { name = "toggle" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		static GUISkin builtin;
		internal static GUISkin Default { get { return builtin ?? (builtin = new GUISkin { name = "default" }); } }

		public GUIStyle GetStyle(string styleName)
		{
			// Only these four named styles are searched before customStyles; Unity's skin also
			// holds others, such as textField and window.
			foreach (GUIStyle s in new[] { box, button, label, toggle })
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			foreach (GUIStyle s in customStyles)
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			Console.WriteLine("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return GUIStyle.none;
		}
	}
}
