/*
 * Draws a toggle, a button and a label on every GUI pass. Pressing the button calls DoStuff on the
 * testscript cached in Start, then adds a fade component to this object with half-second fades in
 * and out.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class dr : MonoBehaviour {

	public GameObject theobject;
	public string labeltext="Welcome";
	public bool testtoggle=true;
	/// <summary>
	/// Holds three vectors here; Start appends a fourth before printing the array.
	/// </summary>
	public Array arr=new Array(new object[]{Vector3.up, Vector3.zero, new Vector3(0.3f, 0.2f, 0.1f)});
	private testscript theotherobject;

	public dr() {
	}
	public void Start () {
		theotherobject = ((testscript)(theobject.GetComponent("testscript")));
		arr.Add(Vector3.zero);
		print(arr);
	}
	public void Update () {
	}
	public void OnGUI () {
		testtoggle = GUI.Toggle(new Rect(120,10,100,40), testtoggle, "Toggle");
		if (GUI.Button (new Rect (10,10,100,40),"Hello")) {
		   theotherobject.DoStuff();
		   DoSomething();
		}
		GUI.Label (new Rect(10,60,300,100),labeltext);
	}
	public void DoSomething () {
		FadeFromBlackAndDestroyGameObject ffb= (FadeFromBlackAndDestroyGameObject)(gameObject.AddComponent("FadeFromBlackAndDestroyGameObject"));
		ffb.lengthInSec=0.5f;
		ffb.lengthWait=0;
		ffb.lengthOutSec=0.5f;

	}

	public void Main () {
	}
}
