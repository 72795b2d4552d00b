/*
 * Once at start, centres the fader's rectangle on a point inside the main camera rectangle, offset
 * by the sheet width and 25 pixels down. The starterHelp type first sets the shared
 * GUIFunctions.rockHeight and scales the rect size and pixel offset by a factor derived from it.
 */
using UnityEngine;

[System.Serializable]
public class SetFadeRectSpecials : MonoBehaviour
{
	public FadeFromBlackAndDestroyGameObject fader;
	public Vector2 relPos;
	public Vector2 relOffset;
	public Vector2 absOffset;
	private float multi;
	public special type;
	public SetFadeRectSpecials()
	{
		this.relPos = new Vector2(0.5f, 0.5f);
		this.relOffset = Vector2.zero;
		this.absOffset = Vector2.zero;
		this.multi = 1f;
		this.type = special.none;
	}

	public virtual void  Start()
	{
		if (this.type == special.starterHelp)
		{
			// Truncated to an int: camera rect height 500 with y 0 gives 70, so multi is 0.01369 *
			// 70, about 0.958.
			GUIFunctions.rockHeight = (int) ((GUIFunctions.mainCamRect.height - GUIFunctions.mainCamRect.y) * 0.14f);
			this.multi = 0.01369f * GUIFunctions.rockHeight;
			this.fader.positionRect.width *= this.multi;
			this.fader.positionRect.height *= this.multi;
		}
		// multi stays 1 for other types, so absOffset applies unscaled.
		this.fader.positionRect.x = GUIFunctions.sheetPxWidth + GUIFunctions.mainCamRect.width * this.relPos.x - this.fader.positionRect.width * 0.5f + Screen.width * this.relOffset.x + this.absOffset.x * this.multi;
		this.fader.positionRect.y = 25f + GUIFunctions.mainCamRect.height * this.relPos.y - this.fader.positionRect.height * 0.5f + Screen.height * this.relOffset.y + this.absOffset.y * this.multi;
	}

	public virtual void  Main()
	{
	}
}
