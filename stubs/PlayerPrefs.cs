// Plain stand-in for the Unity engine, written from the scripts' calls: PlayerPrefs, kept in the host's file (one `key<TAB>type<TAB>value` a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Data
		{
			get
			{
				if (values != null && loadedFrom == Host.PlayerPrefsFile) return values;
				values = new Dictionary<string, object>();
				loadedFrom = Host.PlayerPrefsFile;
				if (loadedFrom != null && File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[0]);
						if (p[1] == "i") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
						else values[key] = Unescape(p[2]);
					}
				return values;
			}
		}

		internal static void Forget() { values = null; loadedFrom = null; }
		internal static SortedDictionary<string, object> All() { return new SortedDictionary<string, object>(Data, StringComparer.Ordinal); }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
		/// until PlayerPrefs.Save or quit; with no file set, nothing is stored.
		/// </summary>
		static void Set(string key, object value) { Data[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }

		public static void Save()
		{
			Dictionary<string, object> data = Data;
			if (loadedFrom == null) return;
			var b = new StringBuilder();
			foreach (var kv in data)
			{
				string type = kv.Value is int ? "i" : "s";
				string text = kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
				b.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(loadedFrom, b.ToString());
		}
	}
}
