/*
 * Reads left-button drags over the screen area right of the sheet panel as sweeping, once
 * startDelay seconds have passed. Update samples mouse positions into a ten-slot buffer, and each
 * time the buffer fills CheckPositions classifies the stroke as left, right or centre. FixedUpdate
 * pushes the active stone along its velocity and calls ReduceCurlingAmount, at most once every
 * timeStep seconds while sweeping continues. A box is shown during sweeping, with its opacity
 * driven by the FadeIn and FadeOut coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BroomingControlScript : MonoBehaviour
{
	public Rigidbody activeRockRB;

	private float startTime;

	private float timeStamp;

	public float timeStep;

	public float startDelay;

	public float guiTimeStamp;

	public float guiTimeStep;

	public Vector2[] broomingPositions;

	public int broomPosCounter;

	/// <summary>
	/// -1 means left, 1 right and 0 centre or undecided. It resets to 0 whenever the button is up.
	/// </summary>
	public int broomingDirection;

	public bool broomingOn;

	public Rect broomingRect;

	public bool on;

	public bool guiOn;

	public float currentOpacity;

	public Rect positionRect;

	public int GUIDepth;

	public GUISkin mySkin;

	public curlingScript curlingScript;

	public TiltOrbit camScript;

	public bool AIControlled;

	public BroomingControlScript()
	{
		timeStep = 0.5f;
		startDelay = 4f;
		guiTimeStamp = 0f;
		guiTimeStep = 0.5f;
		broomingPositions = new Vector2[10];
		broomPosCounter = 0;
		broomingDirection = 0;
		broomingOn = false;
		broomingRect = new Rect(85, 28, 230, 400);
		on = false;
		guiOn = false;
		currentOpacity = 0f;
		positionRect = new Rect(82, 25, 238, 430);
		GUIDepth = 100;
		AIControlled = false;
	}

	public void Start()
	{
		// The active area starts 3 px right of the sheet panel and spans the rest of the screen,
		// less small margins.
		broomingRect = new Rect(GUIFunctions.sheetPxWidth + 3, 25, Screen.width - GUIFunctions.sheetPxWidth - 4, Screen.height - 49);
		positionRect = broomingRect;
		startTime = Time.time;
		timeStamp = startTime;
		guiTimeStamp = Time.time;
		camScript = (TiltOrbit)Camera.main.GetComponent("TiltOrbit");
	}

	public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
	{
	}

	public void Update()
	{
		if (!AIControlled && Input.GetMouseButton(0) && broomingRect.Contains(Input.mousePosition))
		{
			if (on)
			{
				broomingOn = true;
				// Each frame with the button held adds one sample. After ten frames the buffer is
				// classified and refilled from slot 0.
				broomingPositions[broomPosCounter] = Input.mousePosition;
				broomPosCounter++;
				if (broomPosCounter > broomingPositions.Length - 1)
				{
					CheckPositions();
					broomPosCounter = 0;
				}
			}
			// Every half second of held sweeping restarts FadeIn from the current opacity, which
			// keeps the box visible.
			if (Time.time > guiTimeStamp + guiTimeStep)
			{
				guiOn = true;
				StartCoroutine_Auto(FadeIn());
				guiTimeStamp = Time.time;
			}
		}
		// Releasing the button discards partial samples, so the next stroke is judged on its own.
		if (!Input.GetMouseButton(0))
		{
			for (int i = 0; i < broomingPositions.Length; i++)
			{
				broomingPositions[i] = Vector2.zero;
			}
			broomPosCounter = 0;
			broomingDirection = 0;
		}
		if (guiOn && currentOpacity >= 1f && Time.time > guiTimeStamp + guiTimeStep)
		{
			StartCoroutine_Auto(FadeOut());
			guiTimeStamp = Time.time;
		}
		if (!on && Time.time > startTime + startDelay)
		{
			on = true;
		}
	}

	public void CheckPositions()
	{
		int leftCount = 0;
		int rightCount = 0;
		for (int i = 0; i < broomingPositions.Length; i++)
		{
			// The dividing line is the sheet panel width plus half the main camera's pixel width.
			// Example: panel 200 and camera 800 put it at x = 600.
			if (broomingPositions[i].x <= GUIFunctions.sheetPxWidth + Camera.main.pixelRect.width * 0.5f)
			{
				leftCount++;
			}
			else
			{
				rightCount++;
			}
		}
		// Only a buffer entirely on one side counts as that side. Mixed samples mean centre.
		if (leftCount > 0 && rightCount == 0)
		{
			print("sweeping left side");
			broomingDirection = -1;
		}
		else if (rightCount > 0 && leftCount == 0)
		{
			print("sweeping right side");
			broomingDirection = 1;
		}
		else
		{
			print("sweeping center");
			broomingDirection = 0;
		}
	}

	public IEnumerator FadeIn()
	{
		guiOn = true;
		// Steps by 0.1 every 0.05 s and ends with opacity between 1 and 1.1, so Update's check for
		// opacity of at least 1 can trigger the fade-out.
		for (float fadeInAmount = currentOpacity; fadeInAmount <= 1.1f; fadeInAmount += 0.1f)
		{
			currentOpacity = fadeInAmount;
			yield return new WaitForSeconds(0.05f);
		}
		guiOn = true;
	}

	public IEnumerator FadeOut()
	{
		for (float fadeOutAmount = currentOpacity; fadeOutAmount > -0.1f; fadeOutAmount -= 0.1f)
		{
			// Stops once opacity drifts more than 0.15 from this loop's value, as happens when a
			// FadeIn started meanwhile has raised it.
			if (!(currentOpacity < fadeOutAmount + 0.15f && currentOpacity > fadeOutAmount - 0.15f))
			{
				break;
			}
			currentOpacity = fadeOutAmount;
			yield return new WaitForSeconds(0.05f);
		}
		// Only a fade that reached near zero hides the box and clears the camera's fixed flag.
		if (currentOpacity < 0.1f)
		{
			guiOn = false;
			camScript.@fixed = false;
		}
	}

	public void FixedUpdate()
	{
		if (broomingOn && Time.time > timeStamp + timeStep)
		{
			float forceFactor = 0f;
			if (activeRockRB)
			{
				// Slower stones get a larger push. Above 2 units/s along x the force is half the
				// velocity, above 1.5 it equals the velocity, and otherwise it is 2.2 times the
				// velocity.
				if (activeRockRB.velocity.x > 2f)
				{
					forceFactor = 0.5f;
				}
				else if (activeRockRB.velocity.x > 1.5f)
				{
					forceFactor = 1f;
				}
				else
				{
					forceFactor = 2.2f;
				}
				activeRockRB.AddForce(activeRockRB.velocity * forceFactor);
			}
			timeStamp = Time.time;
			curlingScript.ReduceCurlingAmount();
			// Cleared after each push. Update sets it again on every frame the button stays down
			// over the area.
			broomingOn = false;
		}
	}

	public void OnDisable()
	{
		// Clears the camera's fixed flag when this component is disabled.
		camScript.@fixed = false;
	}

	public void OnGUI()
	{
		if (guiOn)
		{
			GUI.depth = GUIDepth;
			GUI.color = new Color(1f, 1f, 1f);
			Color color = GUI.color;
			color.a = currentOpacity;
			GUI.color = color;
			GUI.Box(positionRect, GUIContent.none, mySkin.GetStyle("BroomBox"));
		}
	}

	public void Main()
	{
	}
}
