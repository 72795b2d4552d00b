/*
 * Shows the two team flags over a black box, centred horizontally, while alpha falls, and then
 * removes itself. Start loads the box from Resources, and OnGUI draws only when both flags and the
 * box are present.
 */
using UnityEngine;

[System.Serializable]
public class IntroFlags : MonoBehaviour
{
	public GameControlScript GameControlScript;
	public Texture2D blackBox;
	public float alpha;
	public Vector2 bb;
	public IntroFlags()
	{
		// Falling by 0.04 in each FixedUpdate, alpha drops from 4 to 1 after about 75 steps and
		// reaches 0, which destroys the component, after about 100.
		this.alpha = 4f;
	}

	public virtual void  Start()
	{
		Texture2D load = (Texture2D) Resources.Load("BlackBox", typeof(Texture2D));
		if (load)
		{
			this.blackBox = load;
		}
	}

	public virtual void  OnGUI()
	{
		if (this.GameControlScript.teamFlag[0] && this.GameControlScript.teamFlag[1] && this.blackBox)
		{
			Color color = GUI.color;
			color.a = this.alpha;
			GUI.color = color;
			Vector2 pos = new Vector2();
			pos.x = GUIFunctions.sheetPxWidth + GUIFunctions.mainCamRect.width * 0.5f - this.blackBox.width * 0.5f;
			pos.y = 30 + Screen.height * 0.1f;
			GUI.DrawTexture(new Rect(pos.x, pos.y, this.blackBox.width, this.blackBox.height), this.blackBox);
			GUI.DrawTexture(new Rect(pos.x + 35, pos.y + 29, this.GameControlScript.teamFlag[0].width, this.GameControlScript.teamFlag[0].height), this.GameControlScript.teamFlag[0]);
			GUI.DrawTexture(new Rect(pos.x + 134, pos.y + 29, this.GameControlScript.teamFlag[1].width, this.GameControlScript.teamFlag[1].height), this.GameControlScript.teamFlag[1]);
		}
	}

	public virtual void  FixedUpdate()
	{
		this.alpha -= 0.04f;
		if (this.alpha <= 0)
		{
			Destroy(this);
		}
	}

	public virtual void  Main()
	{
	}
}
