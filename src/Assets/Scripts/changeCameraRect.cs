/*
 * Blends the camera over blendTime from a narrow viewport, wide orthographic view and camStartPos
 * x to the full width, a tighter view and camEndPos x, then removes itself. Only the x of the
 * positions and the widths of the rects are used.
 */
using UnityEngine;

public class changeCameraRect : MonoBehaviour {

	public Rect startPos = new Rect(0, 0, 0.25f, 1.00f);
	public Rect endPos = new Rect(0, 0, 1, 1);
	public float blendTime = 0.5f;
	private float startTime;
	
	//camSwitch
	private float fadeRate;
	public float fade = 0;
	public float camStartOrthoSize = 13.06997f;
	public float camEndOrthoSize = 5.85f;
	public Vector3 camStartPos = new Vector3(10.5221f, 6.64287f,-22.32676f);
	public Vector3 camEndPos = new Vector3(17.88776f, 6.64287f,-22.32676f);
 
	 
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		fadeRate = 1/blendTime;
	}

	// Update is called once per frame
	void Update () {
		
		//camSwitch 
		fade += Time.deltaTime * fadeRate; 
		// fade grows by deltaTime/blendTime, so with blendTime 0.5 it reaches 0.5 after 0.25 s. At
		// that point SmoothStep gives the midpoint, a viewport width of 0.625.
		float camPosX = Mathf.SmoothStep(camStartPos.x, camEndPos.x, fade);
		Vector3 localPos = camera.transform.localPosition;
		camera.transform.localPosition = new Vector3(camPosX, localPos.y, localPos.z);
		  
		camera.orthographicSize = Mathf.SmoothStep(camStartOrthoSize, camEndOrthoSize, fade);
		 
		camera.rect = new Rect(0, 0, Mathf.SmoothStep(startPos.width, endPos.width, fade), 1);
		
		// Destroying only this component leaves the camera at the last blended values.
		if(startTime+blendTime < Time.time)  Destroy(this);
	}

	void OnGUI () {
	}
	
	void Main () {
	}
}
