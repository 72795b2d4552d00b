using UnityEngine;

public class TempTimeDisplay : MonoBehaviour {
	
	private float startTime;
	private float lastTime;
	public float timeStep = 1f;
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		lastTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > (lastTime+timeStep)) {
			GUI_HUD.SetStatusText(Mathf.Round(Time.time).ToString(), 9);
			lastTime = Time.time; 
		}
	}
	
	void Main () {
	}
}
