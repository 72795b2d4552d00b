// Plain stand-in for the Unity engine, written from the scripts' calls: Resources.Load (host prefabs, then files under `Resources/` folders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Only these five extensions are found, while Unity's Resources.Load also finds other
		/// imported assets, such as .jpg textures or .mp3 clips.
		/// </summary>
		static readonly (string ext, Type type)[] kinds =
		{
			(".png", typeof(Texture2D)), (".wav", typeof(AudioClip)), (".ttf", typeof(Font)), (".json", typeof(TextAsset)), (".txt", typeof(TextAsset)),
		};
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string[] roots;
		static string rootsOf;

		internal static void Forget() { loaded.Clear(); roots = null; rootsOf = null; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab) && prefab && type.IsAssignableFrom(typeof(GameObject))) return prefab;
			foreach (var kind in kinds)
			{
				if (!type.IsAssignableFrom(kind.type)) continue;
				foreach (string root in Roots())
				{
					string file = Path.Combine(root, path + kind.ext);
					if (!File.Exists(file)) continue;
					Object asset;
					if (!loaded.TryGetValue(file, out asset)) loaded[file] = asset = Read(file, kind.type);
					return asset;
				}
			}
			return null;
		}

		static string[] Roots()
		{
			if (roots != null && rootsOf == Host.ResourcesFolder) return roots;
			rootsOf = Host.ResourcesFolder;
			if (rootsOf == null || !Directory.Exists(rootsOf)) return roots = new string[0];
			var found = Directory.GetDirectories(rootsOf, "Resources", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal).ToList();
			if (Path.GetFileName(Path.GetFullPath(rootsOf).TrimEnd('/')) == "Resources") found.Insert(0, rootsOf);
			return roots = found.ToArray();
		}

		static Object Read(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			byte[] data = File.ReadAllBytes(file);
			// Only the width and height in the PNG header are read and no pixels are decoded,
			// unlike a Unity Texture2D; audio clips and fonts carry just a name.
			if (type == typeof(Texture2D)) return new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type == typeof(Font)) return new Font { name = name };
			return new TextAsset { name = name, text = System.Text.Encoding.UTF8.GetString(data) };
		}

		static int BigEndian(byte[] d, int at) { return d.Length < at + 4 ? 0 : (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3]; }

	}
}
