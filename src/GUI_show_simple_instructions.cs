/*
 * Draws a white title and seven green text lines in the top-left corner on every GUI pass, at the
 * configured GUI depth.
 */
using UnityEngine;

[System.Serializable]
public class GUI_show_simple_instructions : MonoBehaviour {

	public string title;
	public int GUIDepth=10;
	/// <summary>
	/// Static, so every instance shares and draws the same entries; indexes 0 to 6 are read, so it
	/// needs at least seven.
	/// </summary>
	static public string[] line=new string[7];

	public GUI_show_simple_instructions() {
	}
	public void Awake () {

	}
	public void OnGUI () {
		GUI.depth = GUIDepth;
		GUI.color = new Color (1,1,1);
		GUI.Label(new Rect(20,15, 500,20), title );
		GUI.color = new Color (0,0.9f,0);
		GUI.Label(new Rect (20,35,500,20),line[0]);
		GUI.Label(new Rect (20,50,500,20),line[1]);
		GUI.Label(new Rect (20,65,500,20),line[2]);
		GUI.Label(new Rect (20,80,500,20),line[3]);
		GUI.Label(new Rect (20,95,500,20),line[4]);
		GUI.Label(new Rect (20,270,500,20),line[5]);
		GUI.Label(new Rect (20,285,500,20),line[6]);
	}
	public void Main () {
	}
}
