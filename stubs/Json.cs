// Plain stand-in for the Unity engine, written from the scripts' calls: JsonUtility (public fields; ints, floats, vectors and arrays of them).
using System;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
		}

		static void Fill(object target, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
				if (f != null) f.SetValue(target, Read(p.Value, f.FieldType, f.GetValue(target)));
			}
		}

		/// <summary>
		/// Only int, float, arrays and nested objects are read; a string or bool field throws here,
		/// while Unity's JsonUtility reads those.
		/// </summary>
		static object Read(JsonElement e, Type t, object current)
		{
			if (t == typeof(int)) return e.GetInt32();
			if (t == typeof(float)) return (float)e.GetDouble();
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array a = Array.CreateInstance(et, e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray()) a.SetValue(Read(item, et, null), i++);
				return a;
			}
			object o = current ?? Activator.CreateInstance(t, true);
			Fill(o, e);
			return o;
		}
	}
}
