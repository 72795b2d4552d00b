/*
 * Shows a full-screen text label with the current round (one-based) and that round's score while
 * on is set. ShowScores sets on and marks whether this is the last round, and HideScores clears
 * on.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Scores : MonoBehaviour
{
	public GameControlScript GameControlScript;
	public bool on;
	public bool showFinalScore;
	public GUI_Scores()
	{
		this.on = false;
		this.showFinalScore = false;
	}

	public virtual void  Update()
	{
	}

	public virtual void  ShowScores()
	{
		this.on = true;
		// currentRound is zero-based, so with rounds = 3 only currentRound 2 sets showFinalScore.
		if (this.GameControlScript.currentRound == this.GameControlScript.rounds - 1)
		{
			this.showFinalScore = true;
		}
		else
		{
			this.showFinalScore = false;
		}
		print("hi");
	}

	public virtual void  HideScores()
	{
		this.on = false;
	}

	public virtual void  OnGUI()
	{
		if (this.on)
		{
			GUI.Label(new Rect(0f, 0f, (float) Screen.width, (float) Screen.height), "Round " + (this.GameControlScript.currentRound + 1) + ": " + GameControlScript.scores[this.GameControlScript.currentRound]);
		}
	}

	public virtual void  Main()
	{
	}
}
