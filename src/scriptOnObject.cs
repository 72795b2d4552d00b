/*
 * Start looks up the instructions component on the object named GUI and spawns five particle
 * prefabs in a row. Every FixedUpdate then clears the instruction title and the first five lines,
 * and writes the screen size to the sixth.
 */
using UnityEngine;


[System.Serializable]
public class scriptOnObject : MonoBehaviour {

	public string labeltext="Welcome";
	private GUI_show_simple_instructions simpleInstructions;
	public Transform particlePrefab;
	public Component[] fingers=new Component[5];
	public Vector2[] startPos=new Vector2[5];
	public float[] startTime=new float[5];
	public Transform linePrefab;

	public scriptOnObject() {
	}
	public void Awake () {

	}
	public void Start () {
		simpleInstructions= ((GUI_show_simple_instructions)(GameObject.Find("GUI").GetComponent("GUI_show_simple_instructions")) );

		for (int i=0; i<5; i=i+1) {

		// x runs -28, -8, 12, 32, 52 as i goes from 0 to 4.
		fingers[i] = (Component)Instantiate(particlePrefab, new Vector3(-28+20*(i), -5, 75), Quaternion.identity);
		}
	}
	public void FixedUpdate () {
		simpleInstructions.title="";
		GUI_show_simple_instructions.line[0]="";
		   GUI_show_simple_instructions.line[1]="";
		   GUI_show_simple_instructions.line[2]="";
		   GUI_show_simple_instructions.line[3]="";
		   GUI_show_simple_instructions.line[4]="";
		// For example, "v0.1 1024 x 768".
		GUI_show_simple_instructions.line[5]="v0.1 "+Screen.width+" x "+Screen.height;
	}
	public void OnGUI () {
	}
	public void DoSomething () {
	}

	public void Main () {
	}
}
[System.Serializable]
public enum special
{
   none,
   flags,
   venueName,
   starterHelp
}
