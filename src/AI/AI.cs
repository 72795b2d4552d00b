/*
 * Drives a computer-controlled curling player: Play takes the turn over from addForceOnTouch, runs
 * Think to choose a throw, then starts Throw to fire it. Think rebuilds a four-row, seven-column
 * occupancy grid of the house through AnalyzeSituation, reads the round score to decide whether
 * the AI is ahead, tied or behind, and walks a fixed priority list of guard, draw and takeout
 * options. Each option is an index into one of three AIMemory tables of prerecorded throws, picked
 * by the Find helpers by matching each throw's stored path cells against the grid. The matching
 * Prepare method copies that throw's values into the force fields Throw reads, and attaches a
 * skipAIRockPath component to the active rock.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI : MonoBehaviour 
{
	public GameControlScript gameController;
	public addForceOnTouch addForceOnTouch;
	
	/// <summary>
	/// The three memories are indexed in parallel (AoTav, AoTfs, AoTca, AoTpos, finalPos, pathA to
	/// pathF share one index per throw); AIMG serves tType 1 guards, AIMN tType 2 normal throws,
	/// AIMT tType 3 takeouts.
	/// </summary>
	public AIMemory AIMG;
	public AIMemory AIMN;
	public AIMemory AIMT;
	
	/// <summary>
	/// Rows A to D split the house by x and the seven columns by z (see AnalyzeSituation); each
	/// cell adds 10 per AI stone and 1 per opponent stone, so 21 means two AI stones and one
	/// opponent stone, a value of 10 or more means an AI stone is present, and 1 to 9 means only
	/// opponent stones.
	/// </summary>
	public int[] posGridA = new int[7];
	public int[] posGridB = new int[7];
	public int[] posGridC = new int[7];
	public int[] posGridD = new int[7];
	
	/// <summary>
	/// Round score read in AnalyzeSituation; its sign compared with gameController.AITeam tells
	/// Think whether the AI leads.
	/// </summary>
	public int currentScore;
	/// <summary>
	/// Written by a Prepare method and read by Throw, so a Prepare call has to finish before Throw
	/// fires.
	/// </summary>
	public Vector3 accelerationVector;
	public float forceStrength;
	public float curlingAngle;
	
	/// <summary>
	/// Index into whichever memory tType names; -1 means nothing chosen yet, which the Prepare
	/// methods turn into a random throw.
	/// </summary>
	private int chosenThrow = -1;
	/// <summary>
	/// 1 selects PrepareGuard, 2 PrepareNormal, 3 PrepareTakeout; Think forces anything outside 1
	/// to 3 back to 2.
	/// </summary>
	private int tType = 2;
	
	/// <summary>
	/// Holds the component most recently added by a Prepare method.
	/// </summary>
	private skipAIRockPath skip;
	
	public GUI_HUD GUI_HUD;
	
	public void Start () 
	{
		print ("AI starting up...");
		
		// Looks up the object tagged GameController and its GameControlScript by string name; the
		// HUD is taken from there, so the tag has to exist when Start runs.
		gameController = (GameControlScript)GameObject.FindWithTag("GameController").GetComponent("GameControlScript");
		GUI_HUD = gameController.GUI_HUD;
		
	}
	
	public void Update () 
	{
	
	}
	
	/// <summary>
	/// Think is yielded so its Prepare call has set the throw fields before Throw starts; Throw is
	/// started without waiting, so Play finishes right after launching it.
	/// </summary>
	public IEnumerator Play()
	{
		yield return addForceOnTouch.AITakeOver();
		
		GUI_HUD.SetStatusText("AI's turn", 9);
		
		yield return StartCoroutine(Think());
		
		StartCoroutine(Throw());
	}
	
	/// <summary>
	/// Builds a decision for the current turn and calls exactly one Prepare method, except on the
	/// first turn, which bypasses grid analysis entirely.
	/// </summary>
	public IEnumerator Think()
	{
		print ("AI thinking...");
		
		// Cleared so that no index left over from an earlier turn can leak into this decision.
		chosenThrow = -1;
		
		// use random stone for throw 1
		if (gameController.currentTurn == 0)
		{
			print ("AI Decision: placing guard...");
			// Random.Range with integers excludes the upper bound, so this asks for a guard on
			// column 2 or 3; a failed search returns -1 and PrepareGuard then picks any guard.
			if (gameController.turns > 2)
				PrepareGuard(FindGuardForA(Random.Range(2,4)));
			else
				PrepareNormal(FindPathTo(3));
		}
		else // time to plan
		{
			// Reset so that a branch that sets no type falls back to a normal throw.
			tType = 2;
			// AnalyzeSituation runs to completion before yielding; the returned bool only makes
			// the coroutine resume on the next frame.
			yield return AnalyzeSituation();
			
			// True when the score's sign matches AITeam, i.e. the AI leads; a score of 0 goes to
			// the tied branch, anything else to the behind branch.
			if ((gameController.AITeam == -1 && currentScore < 0) || (gameController.AITeam == 1 && currentScore > 0))
			{
				// prepare finale
				// we have the hammer, but things are already good, just sit still and wait for the next round
				if (gameController.currentTurn == gameController.turns - 2)
				{
					print ("AI: last but one turn!");
					
					// The else below pairs with the random draw, not with the empty-column test:
					// draws of 1 to 49 out of -50..49 (49 in 100) try a normal throw to column 3,
					// the rest a guard on A3; when the column is occupied neither runs.
					if (posGridC[3] == 0 && posGridB[3] == 0 && posGridA[3] == 0)
					if (Random.Range(-50,50) > 0) 
					{
						chosenThrow = FindPathTo(3);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: no stone in C3, B3, A3 - place stone there somewhere!");
							tType = 2;
						}
					}
					else 
					{
						chosenThrow = FindGuardForA(3);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: no stone in C3, B3, A3 - place guard in A3!");
							tType = 1;
						}
					}
				}
				
				// if there is no defender
				if (gameController.currentTurn == gameController.turns - 1)
				{
					// Tries draws into C3, C2, C4 first, then any normal path to 3, 2, 4, 1, 5;
					// each step runs only while chosenThrow is still -1, so the first success
					// wins.
					print ("AI: I have the hammer!");
					
					
					//try to find three points
	
					chosenThrow = FindPathToC(3);
					if (chosenThrow >= 0)
					{
						print ("AI Decision: put something in C3! - " + chosenThrow);
						tType = 2;
					}
					
					//try to find two points
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathToC(2);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in C2! - " + chosenThrow);
							tType = 2;
						}
					}
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathToC(4);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in C4! - " + chosenThrow);
							tType = 2;
						}
					}
					
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathTo(3);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in x3! - " + chosenThrow);
							tType = 2;
						}
					}
					
					
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathTo(2);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in x2! - " + chosenThrow);
							tType = 2;
						}
					}
					
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathTo(4);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in x4! - " + chosenThrow);
							tType = 2;
						}
					}
					
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathTo(1);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in x1! - " + chosenThrow);
							tType = 2;
						}
					}
					
					if (chosenThrow == -1)
					{
						chosenThrow = FindPathTo(5);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: put something in x5! - " + chosenThrow);
							tType = 2;
						}
					}
				}
				
				
				// no matter what tType was
				if (chosenThrow == -1)
				{
					// Targets an AI stone in C or D of a side column with nothing in A or B in
					// front of it and C3 empty; columns are tried in order 2, 4, 1, 5, and only
					// the first matching test runs.
					if (posGridC[3] == 0 && (posGridC[2] >= 10 || posGridD[2] >= 10) && posGridA[2] == 0 && posGridB[2] == 0)
					{
					
						chosenThrow = FindGuardForA(2);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: no stone in C3, but in 2 with no guard - place guard in A2!");
							tType = 1;
						}
					}
					else if (posGridC[3] == 0 && (posGridC[4] >= 10 || posGridD[4] >= 10) && posGridA[4] == 0 && posGridB[4] == 0)
					{
						chosenThrow = FindGuardForA(4);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: no stone in C3, but in 4 with no guard - place guard!");
							tType = 1;
						}
					}
					else if (posGridC[3] == 0 && (posGridC[1] >= 10 || posGridD[1] >= 10) && posGridA[1] == 0 && posGridB[1] == 0)
					{
						chosenThrow = FindGuardForA(1);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: no stone in C3, but in 1 with no guard - place guard!");
							tType = 1;
						}
					}
					else if (posGridC[3] == 0 && (posGridC[5] >= 10 || posGridD[5] >= 10) && posGridA[5] == 0 && posGridB[5] == 0)
					{
						chosenThrow = FindGuardForA(5);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: no stone in C3, but in 5 with no guard - place guard!");
							tType = 1;
						}
					}
				}
			
				// no matter what tType was
				if (chosenThrow == -1)
				{
					// Applies when A3 holds at most one AI stone plus one opponent stone (value up
					// to 11) and an AI stone sits in C3, or C2 to C4 are empty with an AI stone in
					// D3.
					if (posGridA[3] <= 11 && (posGridC[3] >= 10 || (posGridC[3] == 0 && posGridC[2] == 0 && posGridC[4] == 0 && posGridD[3] >= 10)))
					{
						// Draws 21 to 49 out of -50..49, a 29 in 100 chance, place the guard on
						// A3; otherwise side guards are tried.
						if (Random.Range(-50,50) > 20)
						{
							chosenThrow = FindGuardForA(3);
							if (chosenThrow >= 0)
							{
								print ("AI Decision: stone in C3 or D3, place guard in A3! - " + chosenThrow);
								tType = 1;
							}
						}
						else
						{
							// Adds a second guard beside an occupied A3; A2 is preferred and A4 is
							// tried only if the A2 test fails.
							if (posGridA[2] == 0 && posGridA[3] > 0 && (posGridC[3] >= 10 || posGridD[3] >= 10))
							{
								chosenThrow = FindGuardForA(2);
								if (chosenThrow >= 0)
								{
									print ("AI Decision: stone in C3 or D3 and guard in A3, place guard in A2! - " + chosenThrow);
									tType = 1;
								}
							}
							else if (posGridA[4] == 0 && posGridA[3] > 0 && (posGridC[3] >= 10 || posGridD[3] >= 10))
							{
								chosenThrow = FindGuardForA(4);
								if (chosenThrow >= 0)
								{
									print ("AI Decision: stone in C3 or D3 and guard in A3, place guard in A4! - " + chosenThrow);
									tType = 1;
								}
							}
						}
						
						
					}
					else if (posGridC[3] >= 10 || posGridD[3] >= 10 || posGridB[3] != 0)
					{
						// The condition holds exactly when A3 is empty.
						if (posGridA[3] == 0 || (posGridA[3] == 0 && posGridB[3] == 0))
						{
							chosenThrow = FindGuardForA(3);
							if (chosenThrow >= 0)
							{
								print ("AI Decision: stone in C3 or D3 or B3, place guard in A3! - " + chosenThrow);
								tType = 1;
							}
						}
					}
				}
				
				if (chosenThrow == -1)
				{
					// Something already guards column 3 in row A or B, so a draw to C3 can shelter
					// behind it.
					if (posGridC[3] == 0 && (posGridB[3] > 0 || posGridA[3] > 0))
					{
						chosenThrow = FindPathToC(3);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: guard for 3 in place, but nothing in C3 - put stone there! - " + chosenThrow);
							tType = 2;
						}
					}
				}
				
				
				// or fill free positions
				if (chosenThrow == -1)
				{
					// Only the first occupied A cell among 3, 2, 4 is used; a failed path search
					// there does not move on to the next one.
					if (posGridA[3] > 0)
					{
						chosenThrow = FindPathTo(3);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: guard for 3 in place, put something in x3! - " + chosenThrow);
							tType = 2;
						}
					}
					else if (posGridA[2] > 0)
					{
						chosenThrow = FindPathTo(2);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: guard for 2 in place, put something in x2! - " + chosenThrow);
							tType = 2;
						}
						
					}
					else if (posGridA[4] > 0)
					{
						chosenThrow = FindPathTo(4);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: guard for 4 in place, put something in x4! - " + chosenThrow);
							tType = 2;
						}
					}
				}
				
				if (chosenThrow == -1)
				{
					if (posGridA[1] > 0)
					{
						chosenThrow = FindPathTo(1);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: guard for 1 in place, put something in x1! - " + chosenThrow);
							tType = 2;
						}
						
					}
				}
				
				if (chosenThrow == -1)
				{
					if (posGridA[5] > 0)
					{
						chosenThrow = FindPathTo(5);
						if (chosenThrow >= 0)
						{
							print ("AI Decision: guard for 5 in place, put something in x5! - " + chosenThrow);
							tType = 2;
						}
						
					}
				}
				
				
				// Runs on 49 in 100 draws; the guard search matches throws whose pathF equals -1,
				// and if none exists chosenThrow stays -1 for the later fallbacks.
				if (chosenThrow == -1 && Random.Range(-50,50) > 0)
				{
					chosenThrow = FindGuardForA(-1);
					if (chosenThrow >= 0)
					{
						print ("AI Decision: found nothing else to do, placing random guard! - " + chosenThrow);
						tType = 1;
					}
				}
				
			}
			
			// beware o the guards
			else if (currentScore == 0)
			{
				// check where their guard is
				int theirGuardCell = -1;
				// Records the last column with an opponent stone in row A, but once column 3 is
				// found it sticks; opponent stones in A2 and A5 give 5, in A3 and A5 give 3. The
				// second test repeats the first, so it never changes the result.
				for (int i=0; i<=6; i++)
				{
					if (posGridA[i] > 0)
						if (posGridA[i] % 10 > 0)
					if (theirGuardCell != 3 ) theirGuardCell = i;
					if (posGridA[i] > 9)
						if (posGridA[i] % 10 > 0)
					if (theirGuardCell != 3 ) theirGuardCell = i;
				}
				
				// if found: hide behind their guard
				if (theirGuardCell >= 0)
				{
					print ("AI Decision: found guard, getting behind it...");
				
					// Collects normal throws whose pathF column equals the opponent guard's
					// column.
					UnityScript.Lang.Array possibleThrows = new UnityScript.Lang.Array();
					for (int i=0; i<AIMN.pathF.Length; i++)
					if (AIMN.pathF[i] == theirGuardCell)
						possibleThrows.Add(i);
						
					print ("AI: Possible Throws: " + possibleThrows);
					
					// Keeps candidates whose row-A cell is empty; the first becomes best and each
					// later one replaces it on a draw of 51 to 99 from Random.Range(1,100), 49 in
					// 99.
					int best = -1;
					if (possibleThrows.length > 0)
					{
						for (int i=0; i<possibleThrows.length; i++)
						if (posGridA[AIMN.pathA[(int)possibleThrows[i]]] == 0)
						{
							
							print ("we like!");
							if (best < 0) best = (int)possibleThrows[i];
							else if (Random.Range(1,100) > 50) best = (int)possibleThrows[i];
						}
					}
					// With no candidate chosenThrow stays -1, yet tType is still set to 2, so the
					// shared takeout checks below get a chance first.
					if (best >= 0) chosenThrow = best;
					
					tType = 2;
				}
				else if (gameController.currentTurn +1 >= gameController.turns-2)
				{
					// just place something - we don't care about them
					print ("AI Decision: No one in the house, no guard, but game almost over - place rock in house!");
					
					// Draws a column from 0 to pathF.Length - 2 because the integer upper bound is
					// excluded; a failed search leaves -1 and PrepareGuard picks at random.
					chosenThrow = FindGuardForA(Random.Range(0,AIMG.pathF.Length -1));
					tType = 1;
					
				}
				else
				{
					// just place something - we don't care about them
					print ("AI Decision: No one in the house, no guard - place guard!");
					
					chosenThrow = FindGuardForA(Random.Range(0,AIMG.pathF.Length -1));
					tType = 1;
					
				}
	
			}
			
			// oh no
			else
			{
				
				// The three checks run in order C2, C4, C3 and each overwrites takeoutThrow, so
				// with unguarded opponent-only stones in both C2 and C3 the C3 takeout is used.
				int takeoutThrow = -1;
				
				if (posGridC[2] > 0 && posGridC[2] < 10 && posGridB[2] == 0 && posGridA[2] == 0)
				{
					for (int i=0; i<AIMT.pathC.Length; i++)
					if (AIMT.pathC[i] == 2)
					{
						print ("AI Decision: someone in C2 with no guard: Takeout!");
						takeoutThrow = i;
						break;
					}
				}
				
				if (posGridC[4] > 0 && posGridC[4] < 10 && posGridB[4] == 0 && posGridA[4] == 0)
				{
					for (int i=0; i<AIMT.pathC.Length; i++)
					if (AIMT.pathC[i] == 4)
					{
						print ("AI Decision: someone in C4 with no guard: Takeout!");
						takeoutThrow = i;
						break;
					}
				}
				
				if (posGridC[3] > 0 && posGridC[3] < 10 && posGridB[3] == 0 && posGridA[3] == 0)
				{
					for (int i=0; i<AIMT.pathC.Length; i++)
					if (AIMT.pathC[i] == 3)
					{
						print ("AI Decision: someone in C3 with no guard: Takeout!");
						takeoutThrow = i;
						break;
					}
				}
				
				// takeoutThrow is the first AIMT index whose pathC equals the target column.
				if (takeoutThrow >= 0)
				{
					chosenThrow = takeoutThrow;
					tType = 3;
				}
				
				
				// Random.Range(-50,20) yields -50..19, so only 19 in 70 draws try the direct draw
				// to C3; the rest look for an existing guard.
				if (chosenThrow < 0 && posGridC[3] == 0)
				{
					//no one in the center - try to get in 
					if (Random.Range(-50,20) > 0)
					{
						chosenThrow = FindPathToC(3);
						if (chosenThrow >= 0)
						{
							tType = 2;
							print ("AI Decision: AI behind, no one in the center, get into the house on 3! - " + chosenThrow);
						}
					}
					else
					// put at least some stone in play
					{
						// Only the first occupied A cell among 3, 2, 4 is tried, mirroring the
						// ahead branch.
						if (posGridA[3] > 0)
						{
							chosenThrow = FindPathToC(3);
							if (chosenThrow >= 0)
							{
								print ("AI Decision: AI behind, no one in the center, but a guard on 3 - place stone on C3! - " + chosenThrow);
								tType = 2;
							}
						}
						else if (posGridA[2] > 0)
						{
							chosenThrow = FindPathToC(2);
							if (chosenThrow >= 0)
							{
								tType = 2;
								print ("AI Decision: AI behind, no one in the center, but a guard on 2 - place stone on C2! - " + chosenThrow);
							}
						}
						else if (posGridA[4] > 0)
						{
							chosenThrow = FindPathToC(4);
							if (chosenThrow >= 0)
							{
								tType = 2;
								print ("AI Decision: AI behind, no one in the center, but a guard on 4 - place stone on C4! - " + chosenThrow);
							}
						}
					
						// Falls back to building a guard on A3 only when neither A3 nor B3 already
						// holds a stone.
						if (chosenThrow < 0 && posGridA[3] == 0 && posGridB[3] == 0)
						{
							chosenThrow = FindGuardForA(3);
							if (chosenThrow >= 0)
							{
								tType = 1;
								print ("AI Decision: AI behind, no one in the center and no guard - place guard on 3! - " + chosenThrow);
							}
						}
						
					}
					
				}
				
				// no matter what: player in x3: acute threat, try to remove or put stone behind
				if (chosenThrow < 0 && posGridC[3] > 0)
					if (posGridB[3] > 0 || posGridA[3] > 0)
					if (Random.Range(-10,10) > 0)
					{
						// Reached on Random.Range(-10,10) draws of 1 to 9, 9 in 20; the else below
						// pairs with that draw, so when column 3 has no guard neither branch runs.
						// C3 here may hold either team's stones.
						print ("AI Decision: AI behind, someone in the center with a guard - takeout!");
						
						chosenThrow = FindTakeoutFor(3);
						if (chosenThrow >= 0) tType = 3;
					}
					else
					{
						print ("AI Decision: AI behind, someone in the center with a guard - get close!");
						
						chosenThrow = FindPathToC(3);
						if (chosenThrow >= 0) tType = 2;
					}
				
				// player in x3
				if (chosenThrow < 0 && posGridC[3] > 0)
				{
					// Tests C3 for any stone, so the AI may also aim at its own stone here; C2 and
					// C4 below require opponent-only cells.
					chosenThrow = FindTakeoutFor(3);
					if (chosenThrow >= 0)
					{
						tType = 3;
						print ("AI Decision: AI behind, someone in C3, takout on 3!");
					}
				}
				
				if (chosenThrow < 0 && posGridC[2] > 0 && posGridC[2] < 10)
				{
					
					chosenThrow = FindTakeoutFor(2);
					if (chosenThrow >= 0)
					{
						tType = 3;
						print ("AI Decision: AI behind, player in C2, takout on 2!");
					}
				}
				
				if (chosenThrow < 0 && posGridC[4] > 0 && posGridC[4] < 10)
				{
					chosenThrow = FindTakeoutFor(4);
					if (chosenThrow >= 0)
					{
						tType = 3;
						print ("AI Decision: AI behind, player in C4, takout on 4!");
					}
				}
			}
			
			
			// && binds tighter than ||: this fires when an opponent-only stone sits in C3 or D3
			// with no AI stone in A3 or B3, or when column 3 has no AI stone in any row but holds
			// at least one opponent stone. The two checks below do the same for columns 2 and 4.
			if (chosenThrow == -1 && 
			    (((posGridD[3] > 0 && posGridD[3] < 10) || (posGridC[3] > 0 && posGridC[3] < 10)) && posGridB[3] < 10 && posGridA[3] < 10
			    || posGridA[3] < 10 && posGridB[3] < 10 && posGridC[3] < 10 && posGridD[3] < 10
			    && (posGridA[3] != 0 || posGridB[3] != 0 || posGridC[3] != 0 || posGridD[3] != 0)))
			{
				print ("Ai Decision: Takeout on 3!");
				tType = 3;
				// tType is set before the search, so if no takeout matches it stays 3 unless the
				// final fallback finds a normal path, and PrepareTakeout then picks a random
				// takeout.
				chosenThrow = FindTakeoutFor(3);
			}
			
			if (chosenThrow == -1 && 
			    ((posGridD[2] > 0 && posGridD[2] < 10 || posGridC[2] > 0 && posGridC[2] < 10) && posGridB[2] < 10 && posGridA[2] < 10
			    || posGridA[2] < 10 && posGridB[2] < 10 && posGridC[2] < 10 && posGridD[2] < 10
			    && (posGridA[2] != 0 || posGridB[2] != 0 || posGridC[2] != 0 || posGridD[2] != 0)))
			{
				print ("Ai Decision: Takeout on 2!");
				tType = 3;
				chosenThrow = FindTakeoutFor(2);
			}
			
			
			if (chosenThrow == -1 && 
			    ((posGridD[4] > 0 && posGridD[4] < 10 || posGridC[4] > 0 && posGridC[4] < 10) && posGridB[4] < 10 && posGridA[4] < 10
			    || posGridA[4] < 10 && posGridB[4] < 10 && posGridC[4] < 10 && posGridD[4] < 10
			    && (posGridA[4] != 0 || posGridB[4] != 0 || posGridC[4] != 0 || posGridD[4] != 0)))
			{
				print ("Ai Decision: Takeout on 4!");
				tType = 3;
				chosenThrow = FindTakeoutFor(4);
			}
			
			
			if (chosenThrow == -1)
			{
				print ("Ai clueless: Trying to get into the center!");
				// Last resort of the priority list: any unblocked normal path ending in column 3.
				chosenThrow = FindPathTo(3);
				if (chosenThrow >= 0) tType = 2;
			}
			
			// make sure that tType is legit
			if (tType < 1 || tType > 3)
				tType = 2;
			
			// -1 is passed on as is; every Prepare method treats it as a request for a random
			// throw from its table.
			if (chosenThrow == -1) print("AI still clueless - throwing random normal stone...");
			
			print ("tType: " + tType);
			// prepare and start the throw
			if (tType == 1)
				PrepareGuard(chosenThrow);
			else if (tType == 2)
				PrepareNormal(chosenThrow);
			else if (tType == 3)
				PrepareTakeout(chosenThrow);
			
			// Cleared again so the next Think starts from a clean state.
			chosenThrow = -1;
		}
	}
	
	/// <summary>
	/// The one-second pause lets the skip marker and the path component from the Prepare call show
	/// before the rock moves; setting turnPhase afterwards moves the game on to checking.
	/// </summary>
	public IEnumerator Throw()
	{
		// wait for 1 sec
		yield return new WaitForSeconds(1);
		
		// fire
		addForceOnTouch.forceStrength = forceStrength;
		addForceOnTouch.accelerationVector = accelerationVector;
		addForceOnTouch.curlingAngle = curlingAngle;
		// Setting this flag after the three fields ensures addForceOnTouch sees the values of this
		// throw.
		addForceOnTouch.doIt = true;
		
		// wait another half second
		yield return new WaitForSeconds(0.5f);
		
		// go to checking state
		gameController.turnPhase = 2;
	}
	
	/// <summary>
	/// The index selects one entry across all parallel AIMG arrays; -1 is replaced by a random
	/// index from 0 to AoTav.Length - 1, since the integer upper bound is excluded.
	/// </summary>
	public void PrepareGuard(int throwIndex)
	{
		
		// pick random throw to make this more diverse
		if (throwIndex == -1) throwIndex = Random.Range(0,AIMG.AoTav.Length);
		
		print ("AI chose throw Guard #" + throwIndex);
		// find values for this exact throw
		accelerationVector = AIMG.AoTav[throwIndex];
		forceStrength = AIMG.AoTfs[throwIndex];
		curlingAngle = AIMG.AoTca[throwIndex];
		
		
		// try to display trail skip position
		GameObject skipPrefab;
		
		// A negative curling angle shows the left-hand skip marker, zero or above the right-hand
		// one.
		if (curlingAngle < 0)
			skipPrefab = (GameObject)Resources.Load("skip_left");
		else
			skipPrefab = (GameObject)Resources.Load("skip_right");
		
		// The marker is placed at the house position minus the throw's stored finalPos offset.
		Instantiate(skipPrefab, gameController.housePos - AIMG.finalPos[throwIndex], Quaternion.identity);
		
		
		
		// A new component is added to the active rock on every call, loaded with this throw's
		// recorded position and velocity values, and activated after two seconds.
		skip = (skipAIRockPath)addForceOnTouch.activeRock.gameObject.AddComponent("skipAIRockPath");
		skip.rPos = AIMG.AoTpos[throwIndex];
		skip.rLastPos = AIMG.AoTlpos[throwIndex];
		skip.rVel = AIMG.AoTvel[throwIndex];
		skip.rAVel = AIMG.AoTavel[throwIndex];
		skip.GUI_HUD = GUI_HUD;
		skip.StartCoroutine(skip.ActivateInSec(2));
	}
	
	/// <summary>
	/// Same steps as PrepareGuard but reading from AIMN, the table used by FindPathTo, FindPathToC
	/// and the tied branch.
	/// </summary>
	public void PrepareNormal(int throwIndex)
	{
		// pick random throw to make this more diverse
		if (throwIndex == -1) throwIndex = Random.Range(0,AIMN.AoTav.Length);
		
		print ("AI chose throw #" + throwIndex);
		// find values for this exact throw
		accelerationVector = AIMN.AoTav[throwIndex];
		forceStrength = AIMN.AoTfs[throwIndex];
		curlingAngle = AIMN.AoTca[throwIndex];
		
		
		// try to display trail skip position
		GameObject skipPrefab;
		
		if (curlingAngle < 0)
			skipPrefab = (GameObject)Resources.Load("skip_left");
		else
			skipPrefab = (GameObject)Resources.Load("skip_right");
		
		Instantiate(skipPrefab, gameController.housePos - AIMN.finalPos[throwIndex], Quaternion.identity);
		
		
		
		skip = (skipAIRockPath)addForceOnTouch.activeRock.gameObject.AddComponent("skipAIRockPath");
		skip.rPos = AIMN.AoTpos[throwIndex];
		skip.rLastPos = AIMN.AoTlpos[throwIndex];
		skip.rVel = AIMN.AoTvel[throwIndex];
		skip.rAVel = AIMN.AoTavel[throwIndex];
		skip.GUI_HUD = GUI_HUD;
		skip.StartCoroutine(skip.ActivateInSec(2));
	}
	
	/// <summary>
	/// Reads from AIMT; unlike the other two, the marker's position uses the throw's AoTpos with x
	/// moved to 2.3 past the house centre.
	/// </summary>
	public void PrepareTakeout(int throwIndex)
	{
		// pick random throw to make this more diverse
		if (throwIndex == -1) throwIndex = Random.Range(0, AIMT.AoTav.Length);
		
		print ("AI chose throw #" + throwIndex);
		// find values for this exact throw
		accelerationVector = AIMT.AoTav[throwIndex];
		forceStrength = AIMT.AoTfs[throwIndex];
		curlingAngle = AIMT.AoTca[throwIndex];
		
		
		// try to display trail skip position
		GameObject skipPrefab;
		
		skipPrefab = (GameObject)Resources.Load("skip_takeout");
		
		Vector3 pos = AIMT.AoTpos[throwIndex];
		pos.x = gameController.housePos.x + 2.3f;
		Instantiate(skipPrefab, pos, Quaternion.identity);
		
		
		
		skip = (skipAIRockPath)addForceOnTouch.activeRock.gameObject.AddComponent("skipAIRockPath");
		skip.rPos = AIMT.AoTpos[throwIndex];
		skip.rLastPos = AIMT.AoTlpos[throwIndex];
		skip.rVel = AIMT.AoTvel[throwIndex];
		skip.rAVel = AIMT.AoTavel[throwIndex];
		skip.GUI_HUD = GUI_HUD;
		skip.StartCoroutine(skip.ActivateInSec(2));
	}
	
	
	/// <summary>
	/// Accepts guard throws ending in cellNum whose row-A cell is empty or is the target itself.
	/// Each later match replaces best on a draw of 51 to 99 out of 0..99 (49 in 100), which favours
	/// later entries: with three matches the last is kept 49% of the time, the second about 25%,
	/// the first about 26%.
	/// </summary>
	public int FindGuardForA(int cellNum)
	{
		int best = -1;
			
		for (int i=0; i<AIMG.pathF.Length; i++)
		if (AIMG.pathF[i] == cellNum)
		if ((posGridA[AIMG.pathA[i]] == 0 || AIMG.pathA[i] == AIMG.pathF[i]))
		{
			if (best == -1) best = i;
			else
			if (Random.Range(0,100) > 50) best = i;
		}
		
		print ("AI: Result for attempt to find guard for " + cellNum + ": " + best);
		
		return best;
	}
	
	/// <summary>
	/// Picks among takeouts whose pathC equals cellNum with the same weighted replacement, without
	/// looking at the grid; returns -1 when none match.
	/// </summary>
	public int FindTakeoutFor(int cellNum)
	{
		int best = -1;
			
		for (int i=0; i<AIMT.pathC.Length; i++)
		if (AIMT.pathC[i] == cellNum)
		{
			if (best == -1) best = i;
			else
			if (Random.Range(0,100) > 50) best = i;
		}
		
		return best;
	}
	
	/// <summary>
	/// Candidates must end in cellNum, have pathD -1 and a pathC entry, and cross empty cells in
	/// rows A and B; each later match replaces best with 49 in 99 odds.
	/// </summary>
	public int FindPathToC(int cellNum)
	{
		int best = -1;
		int n = 0;
		
		print ("AI Find Path to C" + cellNum);
		
		UnityScript.Lang.Array possibleThrows = new UnityScript.Lang.Array();
		for (n=0; n<AIMN.pathF.Length; n++)
		if (AIMN.pathF[n] == cellNum)
		if (AIMN.pathD[n] == -1)
		if (AIMN.pathC[n] != -1)
			possibleThrows.Add(n);
			
		print ("AI: Possible Throws: " + possibleThrows);
		
		if (possibleThrows.length > 0)
		{
			for (n=0; n<possibleThrows.length; n++)
			if (posGridA[AIMN.pathA[(int)possibleThrows[n]]] == 0)
			if (posGridB[AIMN.pathB[(int)possibleThrows[n]]] == 0)
			{
				print ("we like!");
				if (best < 0) best = (int)possibleThrows[n];
				else if (Random.Range(1,100) > 50) best = (int)possibleThrows[n];
			}
		}
		
		if (best < 0) print ("AI didn't find a good throw here...");
		
		return best;
	}
	
	/// <summary>
	/// Like FindPathToC but without the row C and D conditions; replacement happens on draws 1 to
	/// 49 out of -50..49.
	/// </summary>
	public int FindPathTo(int cellNum)
	{
		int best = -1;
		int n = 0;
		
		print ("AI Find normal Path to" + cellNum);
		
		UnityScript.Lang.Array possibleThrows = new UnityScript.Lang.Array();
		for (n=0; n<AIMN.pathF.Length; n++)
			if (AIMN.pathF[n] == cellNum)
			{
				possibleThrows.Add(n);
			}
				
		print ("AI: Possible Throws: " + possibleThrows);
		
		if (possibleThrows.length > 0)
		{
			for (n=0; n<possibleThrows.length; n++)
			if (posGridA[AIMN.pathA[(int)possibleThrows[n]]] == 0)
			if (posGridB[AIMN.pathB[(int)possibleThrows[n]]] == 0)
			{
				print ("we like " + n);
				if (best < 0) best = (int)possibleThrows[n];
				else if (Random.Range(-50,50) > 0) best = (int)possibleThrows[n];
			}
		}

		return best;
	}
	
	/// <summary>
	/// Rebuilds all four rows from scratch on every call, then caches the round score; always
	/// returns true.
	/// </summary>
	public bool AnalyzeSituation()
	{
		print ("AI analyzing Situation...");
		
		// init
		for (int n=0; n<7; n++)
		{
			// Clearing first keeps stones from earlier turns, now moved or out of play, from being
			// counted twice.
			posGridA[n] = 0;
			posGridB[n] = 0;
			posGridC[n] = 0;
			posGridD[n] = 0;
		}
		
		// save stone cells
		foreach (GameObject thisRock in gameController.rocks)
		if (thisRock)
		{
			rockStats mainRockStat = null;
			
			// Only rocks with a child named rock carrying a rockStats flagged inTheGame are
			// counted.
			Transform rock = thisRock.transform.Find("rock");
			if (rock)	mainRockStat = (rockStats)rock.GetComponent("rockStats");
			
			if (mainRockStat && mainRockStat.inTheGame)
			{
				Vector3 pos = mainRockStat.returnRelativePosition(gameController.housePos);
				
				// AI stones weigh 10 and opponent stones 1, so one grid cell can carry counts for
				// both teams.
				int weight = 1;
				if (mainRockStat.team == gameController.AITeam) weight = 10;
				
				int n = 0;
				// Column from z relative to the house; z of -0.5 gives column 2 and 0.1 gives
				// column 3. Because n starts at 0, z of 2.300 or more also ends up in column 0.
				if (pos.z < -1.571f) n = 0;
				else if (pos.z < -0.943f) n = 1;
				else if (pos.z < -0.314f) n = 2;
				else if (pos.z < 0.314f) n = 3;
				else if (pos.z < 0.986f) n = 4;
				else if (pos.z < 1.643f) n = 5;
				else if (pos.z < 2.300f) n = 6;
				
				// Row from x: A covers 2.04 to 6.7, B 0.75 to 2.04, C -0.75 to 0.75, D -2.2 to
				// -0.75; a stone outside all ranges is not counted. An AI stone at x 0.2, z -0.5
				// adds 10 to posGridC[2].
				if (pos.x >= 2.04f && pos.x < 6.7f)
					posGridA[n] += weight;
				
				else if (pos.x >= 0.75f && pos.x < 2.04f)
					posGridB[n] += weight;
				
				else if (pos.x >= -0.75f && pos.x < 0.75f)
					posGridC[n] += weight;
					
				else if (pos.x >= -2.2f && pos.x < -0.75f)
					posGridD[n] += weight;
				
				print (pos + " + " + weight);
			}
		}
		
		// Uses the score of the current round only, indexed by currentRound.
		currentScore = GameControlScript.scores[gameController.currentRound];
		print ("current score: " + currentScore);
		
		return true;
	}
}
