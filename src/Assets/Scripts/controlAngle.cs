/*
 * Turns the pointer position into a signed steering angle for the active rock and shows the arrow
 * for that side. Each frame it acts only while the pointer is held or just released (not on the
 * press frame), no fullscreen menu is open, AI is off, and GUIFunctions reports no finger on the
 * rock.
 */
using UnityEngine;

public class controlAngle : MonoBehaviour {
	
	public GameObject activeRock;
	public GameObject leftArrow;
	public GameObject rightArrow;
	private Transform target;
	private Vector3 targetStartPos;
	public float touchAngle;
	private GUIFunctions GUIFunctions;
	public bool AIControlled = false;
	
	void Start () {
		activeRock = GameObject.FindWithTag("ActiveRock");
		
		target =  transform;
		targetStartPos = target.position;
		
		GameObject HUD = GameObject.Find("GUI_HUD");
		GUIFunctions = (GUIFunctions)HUD.GetComponent("GUIFunctions");

		rightArrow.active = false;
		leftArrow.active = false;
	}

	void Update () {
		bool fingerOnRock0 = true; // readability
		if (!GUIFunctions.fullscreenMenu && !AIControlled && GUIFunctions.fingerOnRock[0]!=fingerOnRock0 && !Input.GetButtonDown("Fire1") && (Input.GetButton("Fire1") || Input.GetButtonUp("Fire1"))) {					// touch is used to control the active rock		
				if(Input.mousePosition.y<Screen.height*0.5f && Input.mousePosition.x > GUIFunctions.sheetPxWidth) {
					// Vector3.Angle returns an unsigned 0 to 180 degrees from straight down to the
					// pointer-to-view-centre vector, so the side is set below.
					touchAngle = Vector3.Angle(new Vector3(0,-100,0), new Vector3(GUIFunctions.sheetPxWidth+Camera.main.pixelRect.width*0.5f,Screen.height-(Camera.main.pixelRect.y+Camera.main.pixelRect.height*0.8f),0)-Input.mousePosition);
					if(touchAngle>120) touchAngle = 120;
					// Angles under 15 become 0, a dead zone; with the clamp above the range is 0
					// or 15 to 120.
					if(touchAngle<15) touchAngle = 0;
					// Left of the view's centre the angle turns negative, giving -120 to 120.
					if(Input.mousePosition.x <  GUIFunctions.sheetPxWidth+Camera.main.pixelRect.width*0.5f) touchAngle *= -1;
					// For example, an angle of 100 turns the arrows to 90 + 70 = 160 degrees about
					// Y.
					leftArrow.transform.rotation = Quaternion.AngleAxis(90+touchAngle*0.7f,Vector3.up);	
					rightArrow.transform.rotation 	 = leftArrow.transform.rotation;	
					if(touchAngle > -15 && touchAngle < 15) {
						leftArrow.active = false;
						rightArrow.active = false;
					} else if(touchAngle>-15) {
						leftArrow.active = false;
						rightArrow.active = true;
					} else {
						rightArrow.active = false;
						leftArrow.active = true;
					}
				}
		}
	}
	
	void Main () {
	}
}
