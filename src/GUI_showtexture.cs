/*
 * Stretches the assigned texture over the whole screen on every GUI pass, and draws nothing while
 * no texture is set.
 */
using UnityEngine;

[System.Serializable]
public class GUI_showtexture : MonoBehaviour {

	public Texture2D mytexture;
	public int GUIDepth=50;

	public GUI_showtexture() {
	}
	public void Awake () {
	}
	public void Update () {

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
