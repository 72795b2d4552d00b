// Plain stand-in for the Unity engine, written from the scripts' calls: Input (mouse button 0 = "Fire1") and Screen.
namespace UnityEngine
{
	public static class Input
	{
		static float guiX, guiY;
		static bool held, pendingDown, pendingUp, down, up;

		// GUI pixels (top-left origin); a press or release between two frames is kept for the next frame.
		internal static void SetMouse(float x, float y, bool pressed)
		{
			guiX = x;
			guiY = y;
			if (pressed && !held) pendingDown = true;
			if (!pressed && held) pendingUp = true;
			held = pressed;
		}
		internal static void BeginFrame() { down = pendingDown; up = pendingUp; pendingDown = pendingUp = false; }
		internal static void EndFrame() { down = up = false; }
		internal static void Reset() { guiX = guiY = 0; held = pendingDown = pendingUp = down = up = false; }

		public static Vector3 mousePosition { get { return new Vector3(guiX, Screen.height - guiY, 0); } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && held; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && down; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && up; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 320;
		public static int height { get; internal set; } = 480;
	}
}
