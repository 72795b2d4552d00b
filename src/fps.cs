/*
 * Shows the average frame rate in a box near the top-right corner, refreshed every updateInterval
 * seconds by averaging per-frame rate samples and then resetting the counters.
 */
using UnityEngine;

[System.Serializable]
public class fps : MonoBehaviour {

	public float updateInterval=0.5f;
	public Vector2 screenPosOffsetFromTopRight=new Vector2(100, 15);
	public int GUIDepth=120;
	private float accum=0.0f;
	private int frames=0;
	private float timeleft;
	private string fpsstring="0";

	public fps() {
		GUIDepth=120;
		accum=0.0f;
		frames=0;
		fpsstring="0";
	}
	public void Awake () {

	}
	public void Start () {
		timeleft=updateInterval;
	}
	public void OnGUI () {
		// OnGUI runs for several events per frame, so sampling only on Repaint counts each frame
		// once.
		if (Event.current.type == EventType.Repaint) {
		    timeleft -= Time.deltaTime;
			accum += Time.timeScale/Time.deltaTime;

			frames=frames+1;
		}

		if (timeleft <= 0.0) {
			// For example, 1500 accumulated over 30 frames gives "50.00".
			fpsstring = string.Empty+(accum/frames).ToString("f2");
			timeleft=updateInterval;
			accum=0.0f;
			frames=0;
		}
		GUI.depth = GUIDepth;
		GUI.Box(new Rect(Screen.width-screenPosOffsetFromTopRight.x,screenPosOffsetFromTopRight.y,90,20),fpsstring);
	}
	public void Main () {
	}
}
