/*
 * When on is set, copies the side whose turn it is into the AI team every frame, so every turn is
 * AI-controlled.
 */
using UnityEngine;

[System.Serializable]
public class TwoAIPlayers : MonoBehaviour {

	//inspector option
	public GameControlScript GameControlScript;
	public bool on=false;

	public void Start () {
		print ("TWO AI Players!");
	}
	public void Update () {
		if (on) {

		   GameControlScript.AITeam=GameControlScript.whosTurn;
	    }
	}
	public void Main () {
	}
}
