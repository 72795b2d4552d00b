// Plain stand-in for the Unity engine, written from the scripts' calls: Application (levels from the host's scene table, OpenURL).
namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(int index) { Runtime.pendingLoad = index; }
		public static void LoadLevel(string name) { Runtime.pendingLoad = name; }
		public static int loadedLevel { get { return Runtime.loadedLevel; } }
		public static string loadedLevelName { get { return Runtime.loadedLevelName; } }
		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
	}
}
