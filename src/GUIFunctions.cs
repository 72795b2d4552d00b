using UnityEngine;
using System;

[Serializable]

public class GUIFunctions : MonoBehaviour
{
	public static GameObject topCam; 
	public static GameObject mainCam;
	public static GameObject menuCam;
	public static bool fullscreenMenu = false;
	public static Rect mainCamRect;
	public static bool[] fingerOnRock = new bool[5];
	
	public static int sheetPxWidth = 82;
	public static int rockHeight = 73;
	
	public void Start(){
		FindCameras();
	}
	
	/// <summary>
	/// Looks each camera up by its exact scene object name, and a name with no match leaves that
	/// field null.
	/// </summary>
	public static void FindCameras(){
		menuCam = GameObject.Find("Cam_Menu");
		mainCam = GameObject.Find("Main Camera");
		topCam = GameObject.Find("TopCamera");
	}
	
	/// <summary>
	/// Repeats the lookup first, so it works even before any Start has run, then leaves only the
	/// menu camera rendering.
	/// </summary>
	public static void ShowMenu(){
		FindCameras();
		menuCam.camera.enabled = true;
		mainCam.camera.enabled = false;
		topCam.camera.enabled = false;
	}
	
	/// <summary>
	/// Reuses the references from the last lookup without refreshing them, and skips any camera
	/// that was not found.
	/// </summary>
	public static void HideMenu(){
		if (mainCam) mainCam.camera.enabled = true;
		if (topCam) topCam.camera.enabled = true;
		if (menuCam) menuCam.camera.enabled = false;
	}
	
	public void Update(){
		
	}
	
	
	public void Main(){
		
	}
	

}
