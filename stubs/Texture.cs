// Plain stand-in for the Unity engine, written from the scripts' calls: Texture, Texture2D, Font, GUITexture.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		protected int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { w = width; h = height; }
		public Color[] GetPixels() { return pixels != null ? (Color[])pixels.Clone() : new Color[w * h]; }
		public void SetPixels(Color[] colors)
		{
			if (pixels == null) pixels = new Color[w * h];
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}
		public void Apply() { }
	}

	public class Font : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
}
