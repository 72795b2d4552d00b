/*
 * Draws five inspector-set text lines in green, 15 pixels apart, in the top-left corner on every
 * GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class moveObjects : MonoBehaviour {

	public GameObject[] thing=new GameObject[5];
	public string[] line=new string[5];

	public moveObjects() {
	}
	public void Update () {
	}
	public void OnGUI () {
		GUI.color = new Color (0,0.9f,0);
		// Indexes 0 to 4 are read, so the array must keep at least five entries.
		GUI.Label(new Rect (20,35,500,20),line[0]);
		GUI.Label(new Rect (20,50,500,20),line[1]);
		GUI.Label(new Rect (20,65,500,20),line[2]);
		GUI.Label(new Rect (20,80,500,20),line[3]);
		GUI.Label(new Rect (20,95,500,20),line[4]);
	}
	public void Main () {
	}
}
