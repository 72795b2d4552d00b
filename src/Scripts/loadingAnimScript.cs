/*
 * Cycles the GUI texture through animFrames, advancing one frame whenever more than tstep seconds
 * have passed since the last change, and wrapping to the first frame after the last.
 */
using UnityEngine;

[System.Serializable]
public class loadingAnimScript : MonoBehaviour
{
	public Texture2D[] animFrames;
	private int curPos;
	private float tstamp;
	public float tstep;
	public loadingAnimScript()
	{
		this.animFrames = new Texture2D[3];
		this.curPos = 0;
		this.tstamp = 0f;
		this.tstep = 0.5f;
	}

	public virtual void  Start()
	{
		this.tstamp = Time.time;
	}

	public virtual void  Update()
	{
		if (Time.time > this.tstamp + this.tstep)
		{
			this.curPos++;
			if (!(this.curPos < this.animFrames.Length))
			{
				this.curPos = 0;
			}
			this.guiTexture.texture = this.animFrames[this.curPos];
			this.tstamp = Time.time;
		}
	}

	public virtual void  Main()
	{
	}
}
