/*
 * Draws three labels beside the cursor on every GUI event. They show the GUI mouse position, the
 * same point with y flipped to count up from the screen bottom, and the offset from the last
 * mouse-up position to the cursor.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ShowMousePos : MonoBehaviour
{
	public Vector2 lastPos;
	public GUI_ShowMousePos()
	{
		this.lastPos = new Vector2(0f, 0f);
	}

	public virtual void  Update()
	{
	}

	public virtual void  OnGUI()
	{
		if (Event.current.type == EventType.MouseUp)
		{
			this.lastPos = Event.current.mousePosition;
		}
		Vector2 lastDeltaMousePos = this.lastPos - Event.current.mousePosition;
		GUI.Label(new Rect(Event.current.mousePosition.x + 15, Event.current.mousePosition.y - 15, 100f, 20f), 
			Event.current.mousePosition.ToString() + " (mouse)");
		// GUI y grows downward, so with Screen.height 600 and a GUI y of 100 the flipped y is 500.
		Vector2 curMousePos = new Vector2(Event.current.mousePosition.x, Screen.height - Event.current.mousePosition.y);
		GUI.Label(new Rect(Event.current.mousePosition.x + 15, Event.current.mousePosition.y, 100f, 20f), 
			curMousePos.ToString() + " (touch)");
		GUI.Label(new Rect(Event.current.mousePosition.x + 15, Event.current.mousePosition.y + 15, 100f, 20f), 
			lastDeltaMousePos.ToString());
	}

	public virtual void  Main()
	{
	}
}
