/*
 * Turns one touch or mouse gesture into a single push on activeRock. Update watches for a press
 * inside rockRect and stretches directionArrow while the press is held. On a release high enough
 * on screen, CalculateVector stores the direction from the rock to the controlDirection child and
 * sets doIt. The next FixedUpdate turns the release height into forceStrength, applies the force,
 * and attaches a curlingScript driven by the controlAngle angle. It then reports to the recorder
 * and the HUD and destroys this game object. After AITakeOver, Update ignores input and
 * FixedUpdate uses the forceStrength and curlingAngle already set.
 */
using UnityEngine;

public class addForceOnTouch : MonoBehaviour {

	public TEMP_rockMotionAnalyzationScript recorder;

	public Transform activeRock;
	private Vector3 rockPos, markerPos;
	public Vector3 accelerationVector;
    public bool doIt = false;
	private Transform directionMarker;
	public Transform directionArrow;
	public GameObject selectionRing;
	public float touchPosX = 0, touchPosY = 0, touchTempPosY = 0;
	public float forceStrength = 680;
	public float curlingAngle = 0.0f;
	// one tap = 237, fullspeed = 400
	private float ForceStrengthMark1 = 237, ForceStrengthMark2 = 277, ForceStrengthMark3 = 400;
	private float lastTimeTriggered;
	public float triggerTimeOffset = 2;
	public Vector3 aRockLastPos;
	public bool rockIsMoving = false;
	public int triggerCount = 0;
	public bool editorSpaceHack = false;
	private float timeStep;
	public controlAngle controlAngle;
	public controlDirection controlDirection;
	public Vector2[] startPos = new Vector2[5];
	public Rect rockRect = new Rect(158,58,85,95);
	
	private GUIFunctions GUIFunctions;
	
	public bool showSpeedHUD = false;
	public Texture2D speedMarker;
	public Texture2D speedoMeter;
	public GUIStyle speedMarkerStyle;
	
	public bool AIControlled = false;
	
	
	void Awake () {
	}
	
	void Start () {
		// Setup recorder, for MW
		GameObject recorderObject = GameObject.Find("TEMP_RockMotionAnalyzer");
		if(recorderObject) { 
			recorder = (TEMP_rockMotionAnalyzationScript)recorderObject.GetComponent("TEMP_rockMotionAnalyzationScript");
		}
		directionMarker = transform.Find("controlDirection");
		selectionRing.renderer.enabled = false;
		Transform childDir = transform.Find("controlDirection");
		controlDirection = (controlDirection)childDir.GetComponent("controlDirection");
		Transform childAngle = transform.Find("controlAngle");
		controlAngle = (controlAngle)childAngle.GetComponent("controlAngle");

		GameObject HUD = GameObject.Find("GUI_HUD");
		GUIFunctions = (GUIFunctions)HUD.GetComponent("GUIFunctions");
		
		timeStep = Time.fixedTime;
		
		speedMarkerStyle.normal.background = speedMarker;
		speedMarkerStyle.border.left = 14;
		speedMarkerStyle.border.right = 14;
		
		OnScreenResolutionChange(); // needed for mobile handling
	}
	void OnScreenResolutionChange() {
		GameObject cam = GameObject.Find("Cam_Game/Main Camera");
		Camera mainCam = cam.camera;
		print(mainCam.pixelRect.ToString());
		// rockHeight is 14% of the camera's pixel height minus its y, and rockRect is that square
		// centred horizontally in the camera. For a pixelRect of (0,0,800,600), rockHeight is 84
		// and the rect starts at (358,103).
		GUIFunctions.rockHeight  = (int)((mainCam.pixelRect.height-mainCam.pixelRect.y)*0.14f);
		rockRect   = new Rect(mainCam.pixelRect.x+mainCam.pixelRect.width*0.5f-GUIFunctions.rockHeight*0.5f,25+(mainCam.pixelRect.height*0.2f-GUIFunctions.rockHeight*0.5f),GUIFunctions.rockHeight,GUIFunctions.rockHeight);
	}

	public bool AITakeOver() {
		print("AI taking over");
		// The flag also goes to both child controls, so they stop reading input as well.
		AIControlled=true;
		controlAngle.AIControlled = true;
		controlDirection.AIControlled = true;
		return true;
	}
	
	void CalculateVector() {
		rockPos = activeRock.position;
		markerPos = directionMarker.position;
		// vector = tail+nose-tail.
		accelerationVector = markerPos - rockPos;
		// we want to keep the forward/backward motion on xz plane
		accelerationVector.y = 0;
		triggerCount++; // use this as a handle to run only 1 push at a time
		doIt = true;
	}

	// Update is called once per frame
    void Update() {
		
		bool fingerOnRock0 = true; // readability
		if(!GUIFunctions.fullscreenMenu && !AIControlled) { // Makes sure that control happens only when playing a game
			// touch is used to control the active rock
			if (Input.GetButtonDown("Fire1")) {				// GetButtonDown for Nubs bug (pc simulates left click to all touches but only starts tracking 1 finger)
				startPos[0] = Input.mousePosition;
				if (rockRect.Contains(Input.mousePosition)) {
					showSpeedHUD = true;
					selectionRing.renderer.enabled = true;
					// Index 0 records whether the press began on the rock; the drag and release
					// branches below only act while it is true.
					GUIFunctions.fingerOnRock[0] = true; 
				} else {
					GUIFunctions.fingerOnRock[0] = false;
				}
			}
			
			if (Input.GetMouseButton(0) && GUIFunctions.fingerOnRock[0]==fingerOnRock0) {
				touchTempPosY = Input.mousePosition.y;
				// The arrow length follows the finger height: at y 500 the z scale is 1.0.
				directionArrow.localScale   = new Vector3(1f, 1f, 0.002f*touchTempPosY);
			}else if (Input.GetMouseButtonUp(0) && GUIFunctions.fingerOnRock[0]==fingerOnRock0){
				// A release counts only in the upper half of the screen, right of sheetPxWidth,
				// and only while triggerCount is still below 1.
				if(Input.mousePosition.y > Screen.height*0.5f) 
					if(Input.mousePosition.x>GUIFunctions.sheetPxWidth && triggerCount < 1) {
						lastTimeTriggered = Time.time;
						touchPosY = Input.mousePosition.y;
						CalculateVector();
					}
			}
			if (!Input.GetMouseButton(0)) {
				showSpeedHUD = false;
				selectionRing.renderer.enabled = false;
			}
		}
    }

    void FixedUpdate() {
    	if (doIt) {
    		doIt = false;
			if(!AIControlled) {
				// magic numbers to create progressive length of controlStick based on screen real estate
				if(touchPosY-Screen.height*0.5f > Screen.height*0.4f) { 
					// A release above 90% of the screen height maps to 277..400 over the next 8%
					// of the height. Lerp clamps t, so anything at or above 98% gives 400. With a
					// height of 1000 and touchPosY 940, t is 0.5 and the force is 338.5.
					forceStrength = Mathf.Lerp(ForceStrengthMark2, ForceStrengthMark3, (touchPosY-Screen.height*0.9f)/(Screen.height*0.08f));
					print((touchPosY-(Screen.height-0.85f))+" "+forceStrength);
				} else {
					// Between half and 90% of the height, the force runs from 237 to 277. A height
					// of 1000 and touchPosY 700 give t 0.5 and a force of 257.
					forceStrength = Mathf.Lerp(ForceStrengthMark1, ForceStrengthMark2, (touchPosY-Screen.height*0.5f)/(Screen.height*0.4f));
					print(forceStrength);
				}
			}
			// editor hack for a random random
			if(editorSpaceHack) {
				forceStrength = Random.Range(245,300);
				editorSpaceHack = false;
			}
			// The direction is normalized, so only forceStrength sets the size of the push.
			activeRock.rigidbody.AddForce(accelerationVector.normalized*forceStrength, ForceMode.Force);
			activeRock.SendMessage("StartAudio");
			
			// Add angle to motion
			curlingScript curlScript = (curlingScript)activeRock.gameObject.AddComponent("curlingScript");
			if(!AIControlled) curlingAngle = controlAngle.touchAngle;
			// A curlingAngle of 60 gives a curlingAmount of 0.5.
			curlScript.curlingAmount = curlingAngle/120;
			
			if(recorder) {
				recorder.AoTav = accelerationVector;
				recorder.AoTfs = forceStrength;
				recorder.AoTca = curlingAngle;
			}

			string HUDsend = "F: "+(Mathf.Round(forceStrength))+",  A: ";
			if(accelerationVector.z>0) HUDsend += "-";
			// Vector3.Angle is unsigned, so the minus sign marks vectors with positive z: (1,0,1)
			// shows as A: -45.
			HUDsend += Mathf.Round(Vector3.Angle(new Vector3(1,0,0), accelerationVector))+string.Empty;
			GUI_HUD.SetStatusText(HUDsend,0);
			
			// Clearing every finger flag means a new press must land inside rockRect before
			// another drag counts.
			for (int f = 0; f < GUIFunctions.fingerOnRock.Length; f++) {
				GUIFunctions.fingerOnRock[f] = false;
			}
			
			// RequireReceiver logs an error if nothing up the hierarchy handles nextPhaseInSec.
			// AI-driven pushes skip this call.
			if(!AIControlled) SendMessageUpwards("nextPhaseInSec", 1f, SendMessageOptions.RequireReceiver);
			AIControlled=false;
			// Destroying the whole game object also removes its controlDirection and controlAngle
			// children, so this controller acts only once.
			Destroy(gameObject);
		}
	}

	void OnGUI() {
		GUI.depth = 4;
		if (showSpeedHUD) {
			GUI.DrawTexture(new Rect(GUIFunctions.sheetPxWidth+2,25,GUIFunctions.mainCamRect.height*0.6093f*0.004098f*14,25+GUIFunctions.mainCamRect.height*0.6093f), speedoMeter);
			// The negative width draws the same speedometer leftward from the right screen edge,
			// mirroring the left one.
			GUI.DrawTexture(new Rect(Screen.width,25,-GUIFunctions.mainCamRect.height*0.6093f*0.004098f*14,25+GUIFunctions.mainCamRect.height*0.6093f), speedoMeter);
			if(touchTempPosY > Screen.height*0.5f) {
				// Input y counts from the bottom but GUI y counts from the top, so the value is
				// flipped and shifted to centre the 12-pixel box. It is then kept at 21 or lower
				// on screen.
				int markerY = (int)(Screen.height-touchTempPosY-7);
				if(markerY < 25-4) markerY = 25-4;
				GUI.Box(new Rect(GUIFunctions.sheetPxWidth+7,markerY,GUIFunctions.mainCamRect.width-7,12.0f), string.Empty, speedMarkerStyle);
			}
		}
	}
	
	public void Main () {
	}
}
