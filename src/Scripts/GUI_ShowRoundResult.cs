/*
 * Builds a round-result panel from the controller's per-round scores and draws it, then, on a tap,
 * hands control back or moves on to a final-score screen. Start finds the controller by its tag,
 * makes a one-pixel texture in each team colour, builds the headline text and running totals, and
 * sets alldone so that OnGUI starts drawing. Update starts ScoreShown once, on the first release
 * of the mouse button. That coroutine either clears the controller's waiting flag or fades and
 * adds GUI_FinalScore, and both branches remove this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_ShowRoundResult : MonoBehaviour
{
	/// <summary>
	/// Set in Start from the object tagged GameController, not through the Inspector.
	/// </summary>
	private GameControlScript GameControlScript;
	public string roundsString;
	public string string01;
	public string scoreTeam1;
	public string scoreTeam2;
	public Texture2D resultFrame;
	public Texture2D[] teamTex;
	public Color[] teamColor;
	/// <summary>
	/// Index into teamTex: 0 or 1 for the scoring team, and 2 when the round scored nothing, since
	/// Start assigns it only when points were scored.
	/// </summary>
	public int winner;
	public Vector2 resultPos;
	public GUIStyle myStyle;
	public bool alldone;
	public bool finalScore;
	public bool roundScoreShown;
	/// <summary>
	/// Makes Update start ScoreShown only once for each component.
	/// </summary>
	private bool tapped;
	public GUI_ShowRoundResult()
	{
		this.teamTex = new Texture2D[3];
		this.teamColor = new Color[3];
		this.winner = 2;
		this.resultPos = new Vector2(76F, 29F);
		this.alldone = false;
		this.finalScore = false;
		this.roundScoreShown = false;
	}

	public virtual void  Awake()
	{
	}

	public virtual void  Start()
	{
		GameObject controller = GameObject.FindWithTag("GameController");
		this.GameControlScript = (GameControlScript) controller.GetComponent("GameControlScript");
		// The 125 is about half the 249-pixel frame width used in OnGUI, so the panel is centred
		// horizontally in the main camera area after the sheetPxWidth offset.
		this.resultPos.x = GUIFunctions.sheetPxWidth + GUIFunctions.mainCamRect.width * 0.5f - 125f;
		this.resultPos.y = 100.0f + GUIFunctions.mainCamRect.height * 0.1f - 75f;
		// Shares the controller's array, and the loop below reads entries 0 to 2 of it, so the
		// array needs at least three colours.
		this.teamColor = this.GameControlScript.teamColor;
		for (int i = 0; i < this.teamTex.Length; i++)
		{
			// Each 1x1 texture holds one flat colour, and DrawTexture stretches it to fill the
			// rectangles drawn behind the labels.
			this.teamTex[i] = new Texture2D(1, 1);
			Color[] pixels = this.teamTex[i].GetPixels();
			for (int m = 0; m < pixels.Length; m++)
			{
				pixels[m] = this.teamColor[i];
			}
			this.teamTex[i].SetPixels(pixels);
			this.teamTex[i].Apply();
		}
		this.resultFrame = (Texture2D) Resources.Load("GUI_results");
		this.roundsString = "Round " + (this.GameControlScript.currentRound + 1) + "/" + this.GameControlScript.rounds + string.Empty;
		int score = GameControlScript.scores[this.GameControlScript.currentRound];
		// The sign of the round score picks the winner: a negative score goes to team 0, a
		// positive one to team 1. A score of -3 gives "3 Points for Team " plus teamNames[0] with
		// winner 0, and a score of 1 gives "1 Point".
		if (Mathf.Abs(score) < 1)
		{
			this.string01 = "No points scored";
		}
		else
		{
			string teamName;
			string pointWord;
			teamName = string.Empty;
			if (score < 0)
			{
				teamName = this.GameControlScript.teamNames[0];
				this.winner = 0;
			}
			else
			{
				teamName = this.GameControlScript.teamNames[1];
				this.winner = 1;
			}
			pointWord = "Point";
			if (Mathf.Abs(score) > 1)
			{
				pointWord = "Points";
			}
			this.string01 = Mathf.Abs(score) + " " + pointWord + " for Team " + teamName;
		}
		// Sums every entry in scores, not just the rounds up to currentRound. For scores {-2, 3,
		// -1}, team1Score is 3 and team2Score is 3.
		int team1Score = 0;
		int team2Score = 0;
		foreach (int roundScore in GameControlScript.scores)
		{
			if (roundScore < 0)
			{
				team1Score = team1Score - roundScore;
			}
			else
			{
				team2Score = team2Score + roundScore;
			}
		}
		this.scoreTeam1 = team1Score + string.Empty;
		this.scoreTeam2 = team2Score + string.Empty;
		// With 3 rounds, only currentRound 2 marks the final score.
		if (this.GameControlScript.currentRound + 1 == this.GameControlScript.rounds)
		{
			this.finalScore = true;
		}
		this.myStyle = new GUIStyle();
		this.myStyle.alignment = TextAnchor.MiddleCenter;
		this.myStyle.font = (Font) Resources.Load("Myriad");
		this.myStyle.normal.textColor = new Color(0.9f, 0.9f, 0.9f);
		// Set last, so OnGUI draws nothing until every field above is ready.
		this.alldone = true;
	}

	public virtual void  SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
	{
		FadeFromBlackAndDestroyGameObject fade = (FadeFromBlackAndDestroyGameObject) target.AddComponent("FadeFromBlackAndDestroyGameObject");
		fade.startOpacity = 0f;
		fade.waitOpacity = 1f;
		fade.endOpacity = 0f;
		fade.lengthInSec = lengthIn;
		fade.lengthWait = 0.1f;
		fade.lengthOutSec = lengthOut;
		fade.destroyGameObject = destroyGameObjectOrNot;
	}

	public virtual IEnumerator ScoreShown()
	{
		// The else branch runs only on the final round, and only when the Tournament key is
		// missing or both Tournament and TournamentFinale exist. Earlier rounds, or a final round
		// in a tournament without the finale key, just release the controller.
		if ((PlayerPrefs.HasKey("Tournament") || !this.finalScore) && (!this.finalScore || !PlayerPrefs.HasKey("Tournament") || !PlayerPrefs.HasKey("TournamentFinale")))
		{
			this.GameControlScript.waiting = false;
			UnityEngine.Object.Destroy(this);
		}
		else
		{
			// The first fade has a 1 s fade-in and no fade-out. After 0.9 s a second fade is added
			// with no fade-in and a 1 s fade-out, just before GUI_FinalScore is attached.
			this.SpawnFade(this.gameObject, false, 1f, 0f);
			yield return new WaitForSeconds(0.9f);
			this.SpawnFade(this.gameObject, false, 0f, 1f);
			this.gameObject.AddComponent("GUI_FinalScore");
			UnityEngine.Object.Destroy(this);
		}
	}

	public virtual void  Update()
	{
		if (Input.GetMouseButtonUp(0) && !this.tapped)
		{
			this.tapped = true;
			StartCoroutine_Auto(this.ScoreShown());
		}
	}

	public virtual void  OnGUI()
	{
		if (this.alldone && !this.roundScoreShown)
		{
			// The colour bars are drawn before the frame so the frame lies over them, and the
			// labels come last on top of both.
			GUI.DrawTexture(new Rect(27f + this.resultPos.x, 54f + this.resultPos.y, 195f, 26f), this.teamTex[this.winner]);
			GUI.DrawTexture(new Rect(85f + this.resultPos.x, 94f + this.resultPos.y, 34f, 26f), this.teamTex[0]);
			GUI.DrawTexture(new Rect(132f + this.resultPos.x, 94f + this.resultPos.y, 34f, 26f), this.teamTex[1]);
			GUI.DrawTexture(new Rect(this.resultPos.x, this.resultPos.y, 249f, 149f), this.resultFrame);
			GUI.Label(new Rect(27f + this.resultPos.x, 16f + this.resultPos.y, 195f, 26f), this.roundsString, this.myStyle);
			GUI.Label(new Rect(27f + this.resultPos.x, 56f + this.resultPos.y, 195f, 26f), this.string01, this.myStyle);
			GUI.Label(new Rect(85f + this.resultPos.x, 96f + this.resultPos.y, 34f, 26f), this.scoreTeam1, this.myStyle);
			GUI.Label(new Rect(132f + this.resultPos.x, 96f + this.resultPos.y, 34f, 26f), this.scoreTeam2, this.myStyle);
		}
	}

	public virtual void  Main()
	{
	}
}
