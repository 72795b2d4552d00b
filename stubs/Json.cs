// Plain stand-in for the Unity engine, written from the scripts' calls: JsonUtility (public fields; numbers, strings, vectors and arrays of them).
using System;
using System.Collections;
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

		static object Read(JsonElement e, Type t, object current)
		{
			if (t == typeof(int)) return e.GetInt32();
			if (t == typeof(float)) return (float)e.GetDouble();
			if (t == typeof(double)) return e.GetDouble();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.Null ? null : e.GetString();
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt32());
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array a = Array.CreateInstance(et, e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray()) a.SetValue(Read(item, et, null), i++);
				return a;
			}
			if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, t.GetGenericArguments()[0], null));
				return list;
			}
			object o = current ?? Activator.CreateInstance(t, true);
			Fill(o, e);
			return o;
		}
	}
}
