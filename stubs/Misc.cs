// Plain stand-in for the Unity engine, written from the scripts' calls: Random, Debug, Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);
		internal static void Seed(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
	}

	// Lines are kept for the host, which asks for them with Host.DrawGizmos (as the editor's scene view does).
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		internal static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to, color)); }
	}
}
