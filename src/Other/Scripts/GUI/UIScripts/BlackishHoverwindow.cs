/*
 * Draws a tooltip-style box with a title, body text and a pointer arrow at a screen anchor, with
 * an optional reveal and hide. The ShowHoverwindow overloads store the rectangle, text, timings
 * and arrow direction, then call Initialize to record the start time and the reciprocal durations
 * and switch the window on. Update moves currentAlpha through an intro pause, a fade-in, a hold
 * and a fade-out, and turns the window off once it has fully faded. OnGUI draws the window while
 * it is on with alpha above 0. It squashes the window vertically by currentAlpha rather than
 * making it transparent.
 */
using System;
using UnityEngine;

[Serializable]
public class BlackishHoverwindow : MonoBehaviour
{
	public GUIStyle hoverwindow;

	public GUIStyle titleStyle;

	public GUIStyle contentStyle;

	/// <summary>
	/// Indexed by direction: 0 puts the box right of the anchor, 1 left, 2 below and 3 above. Each
	/// texture's size sets the arrow rectangle and part of the box placement.
	/// </summary>
	public Texture2D[] arrows;

	/// <summary>
	/// Per-direction pixels subtracted from the box's x position for directions 0 and 1, and from
	/// its y position for directions 2 and 3.
	/// </summary>
	public int[] arrowOffset;

	public Rect scrRect;

	public string titleString;

	public string contentString;

	/// <summary>
	/// Arrow direction 0–3. Any other value, such as the default -1, makes Hoverwindow choose a
	/// direction from the free screen space.
	/// </summary>
	public int forcePosition;

	public float introPauseDuration;

	public float fadeInDuration;

	public float pauseDuration;

	public float fadeOutDuration;

	/// <summary>
	/// Reciprocals of the fade durations, set in Initialize so that Update multiplies instead of
	/// dividing.
	/// </summary>
	private float fadeInDiv;

	private float fadeOutDiv;

	/// <summary>
	/// Start of the current schedule. When the fade-in ends, Update moves it forward by the fade-in
	/// length.
	/// </summary>
	private float startTime;

	public float currentAlpha;

	/// <summary>
	/// Copied to GUI.depth each frame. Lower values draw over other OnGUI scripts, so -2 sits above
	/// the default of 0.
	/// </summary>
	public int guiDepth;

	public bool on;

	public BlackishHoverwindow()
	{
		arrows = new Texture2D[4];
		arrowOffset = new int[4];
		scrRect = new Rect(200, 200, 240, 80);
		titleString = string.Empty;
		contentString = string.Empty;
		forcePosition = -1;
		introPauseDuration = 0f;
		fadeInDuration = 0f;
		pauseDuration = 0f;
		fadeOutDuration = 0f;
		fadeInDiv = 0f;
		fadeOutDiv = 0f;
		startTime = 0f;
		currentAlpha = 0f;
		guiDepth = -2;
		on = false;
	}

	public void Start()
	{
		// With all four durations at zero there is nothing to animate, so a window that is already
		// on shows at full size at once.
		if (introPauseDuration == 0f && fadeInDuration == 0f && pauseDuration == 0f && fadeOutDuration == 0f && on)
		{
			currentAlpha = 1f;
		}
		if (on)
		{
			Initialize();
		}
	}

	public void ShowHoverwindow(Rect myRect, string tStr, string cStr, float iP, float fI, float p, float fO, int arrowOrientation)
	{
		scrRect = myRect;
		titleString = tStr;
		contentString = cStr;
		introPauseDuration = iP;
		fadeInDuration = fI;
		pauseDuration = p;
		fadeOutDuration = fO;
		forcePosition = arrowOrientation;
		// Any nonzero timing restarts from alpha 0, so a window shown again begins its reveal from
		// hidden.
		if (iP == 0f && fI == 0f && p == 0f && fO == 0f)
		{
			currentAlpha = 1f;
		}
		else
		{
			currentAlpha = 0f;
		}
		Initialize();
	}

	/// <summary>
	/// Shows new text at full size with no animation and keeps the current arrow direction.
	/// </summary>
	public void ShowHoverwindow(Rect myRect, string tStr, string cStr)
	{
		ShowHoverwindow(myRect, tStr, cStr, 0f, 0f, 0f, 0f, forcePosition);
	}

	/// <summary>
	/// Replays the stored rectangle and text with new timings.
	/// </summary>
	public void ShowHoverwindow(float iP, float fI, float p, float fO)
	{
		ShowHoverwindow(scrRect, titleString, contentString, iP, fI, p, fO, forcePosition);
	}

	public void ShowHoverwindow(Rect myRect, float iP, float fI, float p, float fO)
	{
		ShowHoverwindow(myRect, titleString, contentString, iP, fI, p, fO, forcePosition);
	}

	public void ShowHoverwindow(Rect myRect, float iP, float fI, float p, float fO, int arrowOrientation)
	{
		ShowHoverwindow(myRect, titleString, contentString, iP, fI, p, fO, arrowOrientation);
	}

	public void Initialize()
	{
		if (fadeInDuration > 0f)
		{
			// Both branches reset startTime to now, so the whole schedule counts from this call
			// even when only a fade-out is set.
			fadeInDiv = 1 / fadeInDuration;
			startTime = Time.time;
		}
		if (fadeOutDuration > 0f)
		{
			fadeOutDiv = 1 / fadeOutDuration;
			startTime = Time.time;
		}
		on = true;
	}

	public void Update()
	{
		// Example: startTime 10, intro 1 and fade-in 0.5 give alpha (11.25 − 11) × 2 = 0.5 at time
		// 11.25, reaching 1 at 11.5.
		if (fadeInDuration > 0f && Time.time > startTime + introPauseDuration)
		{
			currentAlpha = (Time.time - (startTime + introPauseDuration)) * fadeInDiv;
			if (currentAlpha >= 1f)
			{
				currentAlpha = 1f;
				// Moving startTime by the fade-in length and then zeroing fadeInDuration leaves
				// startTime + fadeInDuration unchanged, so the fade-out start computed below does
				// not shift.
				startTime += fadeInDuration;
				fadeInDuration = 0f;
			}
		}
		if (fadeOutDuration > 0f && Time.time > startTime + introPauseDuration + fadeInDuration + pauseDuration)
		{
			// Continuing the example with pause 2 and fade-out 1: fade-out starts at 10.5 + 1 + 0
			// + 2 = 13.5, alpha is 0.5 at 14, and the window turns off at 14.5.
			currentAlpha = 1f - (Time.time - (startTime + introPauseDuration + fadeInDuration + pauseDuration)) * fadeOutDiv;
			if (currentAlpha <= 0f)
			{
				currentAlpha = 0f;
				fadeOutDuration = 0f;
				on = false;
			}
		}
	}

	public void OnGUI()
	{
		// Set every frame because GUI.depth applies to each OnGUI script separately.
		GUI.depth = guiDepth;
		if (on && currentAlpha > 0f)
		{
			if (currentAlpha < 1f)
			{
				// Scales only the vertical axis around the anchor point, so the fade appears as
				// the window unfolding downward rather than as transparency.
				GUIUtility.ScaleAroundPivot(new Vector2(1f, currentAlpha), new Vector2(scrRect.x, scrRect.y));
			}
			Hoverwindow(scrRect, titleString, contentString, forcePosition);
		}
	}

	public void Hoverwindow(Rect screenRect, string title, string content, int arrowID)
	{
		Vector2 offset = Vector2.zero;
		// Automatic choice, checked in order: right of the anchor if the box fits before the right
		// edge with a 10 px margin, else left if there is room, else below if it is near the top,
		// else above.
		if (arrowID < 0 || arrowID > 3)
		{
			if (screenRect.x + screenRect.width < Screen.width - 10)
			{
				arrowID = 0;
			}
			else if (screenRect.x - screenRect.width > 0 + 10)
			{
				arrowID = 1;
			}
			else if (screenRect.y - screenRect.height < 0 + 10)
			{
				arrowID = 2;
			}
			else if (screenRect.y - screenRect.height < Screen.height - 10)
			{
				arrowID = 3;
			}
		}
		if (arrowID == 0 || arrowID == 1)
		{
			// Side-placed boxes that would cross the bottom edge get a negative y shift. The clamp
			// below limits the upward move to the box height minus 1.85 arrow heights.
			if (screenRect.y + screenRect.height > Screen.height - 10)
			{
				// Example: Screen.height 600, y 550 and height 80 give 600 − 630 − 10 = −40.
				offset.y = Screen.height - (screenRect.y + screenRect.height) - 10;
			}
		}
		if (arrowID == 2 || arrowID == 3)
		{
			// Shifts an above or below box left so its right edge ends at Screen.width + 5 minus
			// half the arrow width.
			if (screenRect.x + screenRect.width > Screen.width - 10)
			{
				offset.x = Screen.width - (screenRect.x + screenRect.width - 30) - 10;
			}
		}
		Rect rect = default(Rect);
		if (arrowID == 0)
		{
			var boxX = screenRect.x - arrowOffset[arrowID] + offset.x;
			var boxTop = screenRect.y - 15;
			var boxY = boxTop - arrows[arrowID].height * 0.5f;
			var minOffset = -screenRect.height;
			// The box top sits 15 px above the anchor, raised by half the arrow height, so the
			// arrow lines up near the box's top edge.
			rect = new Rect(boxX, boxY + Mathf.Clamp(offset.y, minOffset + arrows[arrowID].height * 1.85f, 0), screenRect.width, screenRect.height);
			GUI.Box(rect, GUIContent.none, hoverwindow);
			var arrowX = screenRect.x;
			var arrowY = screenRect.y - arrows[arrowID].height * 0.5f;
			var arrowWidth = arrows[arrowID].width;
			var arrowHeight = arrows[arrowID].height;
			Rect arrowRect = new Rect(arrowX, arrowY, arrowWidth, arrowHeight);
			GUI.DrawTexture(arrowRect, arrows[arrowID]);
		}
		else if (arrowID == 1)
		{
			var boxX = screenRect.x - arrowOffset[arrowID] - screenRect.width + offset.x;
			var boxTop = screenRect.y - 15;
			var boxY = boxTop - arrows[arrowID].height * 0.5f;
			var minOffset = -screenRect.height;
			rect = new Rect(boxX, boxY + Mathf.Clamp(offset.y, minOffset + arrows[arrowID].height * 1.85f, 0), screenRect.width, screenRect.height);
			GUI.Box(rect, GUIContent.none, hoverwindow);
			// The arrow is drawn to the left of the anchor so its right side touches it.
			var arrowX = screenRect.x - arrows[arrowID].width;
			var arrowY = screenRect.y - arrows[arrowID].height * 0.5f;
			var arrowWidth = arrows[arrowID].width;
			var arrowHeight = arrows[arrowID].height;
			Rect arrowRect = new Rect(arrowX, arrowY, arrowWidth, arrowHeight);
			GUI.DrawTexture(arrowRect, arrows[arrowID]);
		}
		else if (arrowID == 2)
		{
			var boxX = screenRect.x - 15 - arrows[arrowID].width * 0.5f + offset.x;
			var boxY = screenRect.y - arrowOffset[arrowID];
			rect = new Rect(boxX, boxY, screenRect.width, screenRect.height);
			GUI.Box(rect, GUIContent.none, hoverwindow);
			var arrowX = screenRect.x - arrows[arrowID].width * 0.5f;
			var arrowY = screenRect.y;
			var arrowWidth = arrows[arrowID].width;
			var arrowHeight = arrows[arrowID].height;
			Rect arrowRect = new Rect(arrowX, arrowY, arrowWidth, arrowHeight);
			GUI.DrawTexture(arrowRect, arrows[arrowID]);
		}
		else if (arrowID == 3)
		{
			var boxX = screenRect.x - 15 - arrows[arrowID].width * 0.5f + offset.x;
			var boxY = screenRect.y - arrowOffset[arrowID] - screenRect.height;
			rect = new Rect(boxX, boxY, screenRect.width, screenRect.height);
			GUI.Box(rect, GUIContent.none, hoverwindow);
			var arrowX = screenRect.x - arrows[arrowID].width * 0.5f;
			// The arrow is drawn above the anchor, matching the box placed above it.
			var arrowY = screenRect.y - arrows[arrowID].height;
			var arrowWidth = arrows[arrowID].width;
			var arrowHeight = arrows[arrowID].height;
			Rect arrowRect = new Rect(arrowX, arrowY, arrowWidth, arrowHeight);
			GUI.DrawTexture(arrowRect, arrows[arrowID]);
		}
		// Content starts 40 px below the box top, or at the top when there is no title.
		int titleHeight = 40;
		if (title == string.Empty)
		{
			titleHeight = 0;
		}
		GUI.Label(rect, title, titleStyle);
		GUI.Label(new Rect(rect.x, rect.y + titleHeight, rect.width, rect.height - titleHeight), content, contentStyle);
	}

	public void Main()
	{
	}
}
