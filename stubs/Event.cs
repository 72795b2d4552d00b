// Plain stand-in for the Unity engine, written from the scripts' calls: Event, EventType.
namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, Used = 12 }

	public class Event
	{
		public static Event current { get; set; }
		public EventType type;
		internal Vector2 screenMouse;
		public Vector2 mousePosition { get { return GUI.ToLocal(screenMouse); } }
		public void Use() { type = EventType.Used; }
	}
}
