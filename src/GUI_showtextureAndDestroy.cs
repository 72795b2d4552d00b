/*
 * Stretches a texture over the full screen until selfdestructTimerSec seconds have passed since
 * Start, then removes this component.
 */
using UnityEngine;

[System.Serializable]
public class GUI_showtextureAndDestroy : MonoBehaviour {

	public Texture2D mytexture;
	public float selfdestructTimerSec=1.5f;
	public int GUIDepth=50;

	private float startTime;

	public GUI_showtextureAndDestroy() {
	}
	public void Awake () {
	}
	public void Start () {
	    startTime = Time.time;
	}
	public void Update () {
		if (Time.time > startTime + selfdestructTimerSec) {
			// Destroys only this component, not its GameObject, which ends the drawing.
			Destroy(this);
		}
	}
	public void OnGUI () {
		if (mytexture) {
			GUI.depth = GUIDepth;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mytexture,ScaleMode.StretchToFill,true);
		}
	}
	public void Main () {
	}
}
