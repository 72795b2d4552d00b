/*
 * Once at start, moves the fader's rectangle so its centre sits at a screen-relative point, then
 * shifts it by a screen-fraction offset and a pixel offset.
 */
using UnityEngine;

[System.Serializable]
public class SetFadeRect : MonoBehaviour
{
	public FadeFromBlackAndDestroyGameObject fader;
	public Vector2 relPos;
	public Vector2 relOffset;
	public Vector2 absOffset;
	public SetFadeRect()
	{
		this.relPos = new Vector2(0.5f, 0.5f);
		this.relOffset = Vector2.zero;
		this.absOffset = Vector2.zero;
	}

	public virtual void  Start()
	{
		// Subtracting half the width centres the rectangle: screen width 800, relPos.x 0.5 and
		// rect width 200 give x = 400 - 100 = 300.
		this.fader.positionRect.x = Screen.width * this.relPos.x - this.fader.positionRect.width * 0.5f + Screen.width * this.relOffset.x + this.absOffset.x;
		this.fader.positionRect.y = Screen.height * this.relPos.y - this.fader.positionRect.height * 0.5f + Screen.height * this.relOffset.y + this.absOffset.y;
	}

	public virtual void  Main()
	{
	}
}
