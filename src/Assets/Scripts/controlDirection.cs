/*
 * Shows its arrow while the active rock lies at lower x, and slides this object along z to follow
 * the pointer's horizontal position. This happens only while the finger is on the rock and no menu
 * or AI control applies.
 */
using UnityEngine;

public class controlDirection : MonoBehaviour {
	
	private GameObject activeRock;
	public GameObject thisArrow;
	private Transform target;
	private Vector3 targetStartPos;
	private GUIFunctions GUIFunctions;
	public bool AIControlled = false;
	
	void Start () {
		activeRock = GameObject.FindWithTag("ActiveRock");
		
		target =  transform;
		targetStartPos = target.position;
		
		GameObject HUD = GameObject.Find("GUI_HUD");
		GUIFunctions = (GUIFunctions)HUD.GetComponent("GUIFunctions");
	}

	void Update () {
		
		bool fingerOnRock0 = true; // readability
		
		if (activeRock.transform.position.x < target.position.x)
			thisArrow.active = true;
		else 
			thisArrow.active = false;
		
		// Requires fingerOnRock[0] to be true, the opposite of the angle control's test, so only
		// one of the two steers at a time.
		if (!GUIFunctions.fullscreenMenu && !AIControlled && GUIFunctions.fingerOnRock[0]==fingerOnRock0 && !Input.GetButtonDown("Fire1") && (Input.GetButton("Fire1") || Input.GetButtonUp("Fire1"))) {					// touch is used to control the active rock
				if(Input.mousePosition.x > GUIFunctions.sheetPxWidth) {
					// At the view's centre z stays at its start value; each pixel to the right
					// subtracts 0.0045, so 100 px right gives start z - 0.45.
					float newPos = targetStartPos.z + (Camera.main.pixelRect.width*0.5f-(Input.mousePosition.x-GUIFunctions.sheetPxWidth))* 0.0045f ;
					Vector3 goTo = target.position;
					goTo.z = newPos;
					target.position = goTo;
				}
			}
	}
	
	void Main () {
	}
}
