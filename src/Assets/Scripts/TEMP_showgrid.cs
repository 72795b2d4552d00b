/*
 * Draws an editor-only outline around the `button` transform, yVal above it, in the color `col`.
 * Unity calls OnDrawGizmos only for Scene-view drawing, so the lines never appear in the game
 * view.
 */
using UnityEngine;

// usage: attach this script as a component to any game object

public class TEMP_showgrid : MonoBehaviour {


	public Transform button;
	public float yVal = 0.01f;
    public Color col = Color.blue;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Every call redraws all thirteen lines from button's current position, so moving the button
	/// in the editor moves the outline with it.
	/// </summary>
	void OnDrawGizmos () 
	{
        Gizmos.color = col;

		// Buttonbox: top
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, -2.2f), button.position - new Vector3(6.7f, -yVal, 2.2f));
		// Each endpoint is button.position minus an offset, so the negated y lifts the line yVal
		// above the button. The x is mirrored: offset x 2.04 puts this line at x minus 2.04,
		// running along z from plus 2.2 to minus 2.2.
		Gizmos.DrawLine(button.position - new Vector3(2.04f, -yVal, -2.2f), button.position - new Vector3(2.04f, -yVal, 2.2f));
		Gizmos.DrawLine(button.position - new Vector3(.75f, -yVal, -2.2f), button.position - new Vector3(.75f, -yVal, 2.2f));
		Gizmos.DrawLine(button.position - new Vector3(-.75f, -yVal, -2.2f), button.position - new Vector3(-.75f, -yVal, 2.2f));
		Gizmos.DrawLine(button.position - new Vector3(-2.2f, -yVal, -2.2f), button.position - new Vector3(-2.2f, -yVal, 2.2f));
		// Buttonbox: horizontal
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, -2.2f), button.position - new Vector3(-2.2f, -yVal, -2.2f));
		// Buttonbox: sections
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, -1.571f), button.position - new Vector3(-2.2f, -yVal, -1.571f));
		// The section lines split the 4.4-unit z span into seven steps of about 0.628 each. Each
		// runs from x minus 6.7 to x plus 2.2.
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, -0.943f), button.position - new Vector3(-2.2f, -yVal, -0.943f));
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, -0.314f), button.position - new Vector3(-2.2f, -yVal, -0.314f));
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, 0.314f), button.position - new Vector3(-2.2f, -yVal, 0.314f));
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, 0.943f), button.position - new Vector3(-2.2f, -yVal, 0.943f));
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, 1.571f), button.position - new Vector3(-2.2f, -yVal, 1.571f));
		Gizmos.DrawLine(button.position - new Vector3(6.7f, -yVal, 2.2f), button.position - new Vector3(-2.2f, -yVal, 2.2f));
	}
	
	void Main () {
	}
}
