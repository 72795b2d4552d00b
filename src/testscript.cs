/*
 * Logs a fixed greeting to the console whenever DoStuff is called; the other methods are empty.
 */
using UnityEngine;


[System.Serializable]
public class testscript : MonoBehaviour {

    public testscript () {
    }

	public void DoStuff () {
		print ("hi there");
	}
    public void Update () {
	}

    public void Main () {
    }
}
