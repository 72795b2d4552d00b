// Plain stand-in for the UnityScript runtime, written from the scripts' calls: UnityScript.Lang.Array.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public Array() { }
		public Array(params object[] items) : base(items) { }

		public static implicit operator Array(System.Array builtin)
		{
			var a = new Array();
			foreach (object o in builtin) a.Add(o);
			return a;
		}

		public int length { get { return Count; } }
		public int Push(object item) { Add(item); return Count; }

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, Count);
			for (int i = 0; i < Count; i++)
			{
				object v = this[i];
				result.SetValue(v == null || type.IsInstanceOfType(v) ? v : Convert.ChangeType(v, type), i);
			}
			return result;
		}

		public override string ToString()
		{
			var parts = new string[Count];
			for (int i = 0; i < Count; i++) parts[i] = this[i] == null ? "null" : this[i].ToString();
			return string.Join(",", parts);
		}
	}
}
