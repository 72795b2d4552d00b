using UnityEngine;
using System.Collections;

[System.Serializable]
public class AI : MonoBehaviour 
{
	public GameControlScript gameController;
	public addForceOnTouch addForceOnTouch;
	
	public AIMemory AIMG;
	public AIMemory AIMN;
	public AIMemory AIMT;
	
	public int[] posGridA = new int[7];
	public int[] posGridB = new int[7];
	public int[] posGridC = new int[7];
	public int[] posGridD = new int[7];
	
	public int currentScore;
	public Vector3 accelerationVector;
	public float forceStrength;
	public float curlingAngle;
	
	private int num = -1;
	private int tType = 2;
	
	private skipAIRockPath skip;
	
	public GUI_HUD GUI_HUD;
	
	public void Start () 
	{
		print ("AI starting up...");
		
		gameController = (GameControlScript)GameObject.FindWithTag("GameController").GetComponent("GameControlScript");
		GUI_HUD = gameController.GUI_HUD;
		
	}
	
	public void Update () 
	{
	
	}
	
	public IEnumerator Play()
	{
		yield return addForceOnTouch.AITakeOver();
		
		GUI_HUD.SetStatusText("AI's turn", 9);
		
		yield return StartCoroutine(Think());
		
		StartCoroutine(Throw());
	}
	
	public IEnumerator Think()
	{
		print ("AI thinking...");
		
		num = -1;
		
		// use random stone for throw 1
		if (gameController.currentTurn == 0)
		{
			print ("AI Decision: placing guard...");
			if (gameController.turns > 2)
				PrepareGuard(FindGuardForA(Random.Range(2,4)));
			else
				PrepareNormal(FindPathTo(3));
		}
		else // time to plan
		{
			tType = 2;
			yield return AnalyzeSituation();
			
			if ((gameController.AITeam == -1 && currentScore < 0) || (gameController.AITeam == 1 && currentScore > 0))
			{
				// prepare finale
				// we have the hammer, but things are already good, just sit still and wait for the next round
				if (gameController.currentTurn == gameController.turns - 2)
				{
					print ("AI: last but one turn!");
					
					if (posGridC[3] == 0 && posGridB[3] == 0 && posGridA[3] == 0)
					if (Random.Range(-50,50) > 0) 
					{
						num = FindPathTo(3);
						if (num >= 0)
						{
							print ("AI Decision: no stone in C3, B3, A3 - place stone there somewhere!");
							tType = 2;
						}
					}
					else 
					{
						num = FindGuardForA(3);
						if (num >= 0)
						{
							print ("AI Decision: no stone in C3, B3, A3 - place guard in A3!");
							tType = 1;
						}
					}
				}
				
				// if there is no defender
				if (gameController.currentTurn == gameController.turns - 1)
				{
					print ("AI: I have the hammer!");
					
					
					//try to find three points
	
					num = FindPathToC(3);
					if (num >= 0)
					{
						print ("AI Decision: put something in C3! - " + num);
						tType = 2;
					}
					
					//try to find two points
					if (num == -1)
					{
						num = FindPathToC(2);
						if (num >= 0)
						{
							print ("AI Decision: put something in C2! - " + num);
							tType = 2;
						}
					}
					if (num == -1)
					{
						num = FindPathToC(4);
						if (num >= 0)
						{
							print ("AI Decision: put something in C4! - " + num);
							tType = 2;
						}
					}
					
					if (num == -1)
					{
						num = FindPathTo(3);
						if (num >= 0)
						{
							print ("AI Decision: put something in x3! - " + num);
							tType = 2;
						}
					}
					
					
					if (num == -1)
					{
						num = FindPathTo(2);
						if (num >= 0)
						{
							print ("AI Decision: put something in x2! - " + num);
							tType = 2;
						}
					}
					
					if (num == -1)
					{
						num = FindPathTo(4);
						if (num >= 0)
						{
							print ("AI Decision: put something in x4! - " + num);
							tType = 2;
						}
					}
					
					if (num == -1)
					{
						num = FindPathTo(1);
						if (num >= 0)
						{
							print ("AI Decision: put something in x1! - " + num);
							tType = 2;
						}
					}
					
					if (num == -1)
					{
						num = FindPathTo(5);
						if (num >= 0)
						{
							print ("AI Decision: put something in x5! - " + num);
							tType = 2;
						}
					}
				}
				
				
				// no matter what tType was
				if (num == -1)
				{
					if (posGridC[3] == 0 && (posGridC[2] >= 10 || posGridD[2] >= 10) && posGridA[2] == 0 && posGridB[2] == 0)
					{
					
						num = FindGuardForA(2);
						if (num >= 0)
						{
							print ("AI Decision: no stone in C3, but in 2 with no guard - place guard in A2!");
							tType = 1;
						}
					}
					else if (posGridC[3] == 0 && (posGridC[4] >= 10 || posGridD[4] >= 10) && posGridA[4] == 0 && posGridB[4] == 0)
					{
						num = FindGuardForA(4);
						if (num >= 0)
						{
							print ("AI Decision: no stone in C3, but in 4 with no guard - place guard!");
							tType = 1;
						}
					}
					else if (posGridC[3] == 0 && (posGridC[1] >= 10 || posGridD[1] >= 10) && posGridA[1] == 0 && posGridB[1] == 0)
					{
						num = FindGuardForA(1);
						if (num >= 0)
						{
							print ("AI Decision: no stone in C3, but in 1 with no guard - place guard!");
							tType = 1;
						}
					}
					else if (posGridC[3] == 0 && (posGridC[5] >= 10 || posGridD[5] >= 10) && posGridA[5] == 0 && posGridB[5] == 0)
					{
						num = FindGuardForA(5);
						if (num >= 0)
						{
							print ("AI Decision: no stone in C3, but in 5 with no guard - place guard!");
							tType = 1;
						}
					}
				}
			
				// no matter what tType was
				if (num == -1)
				{
					if (posGridA[3] <= 11 && (posGridC[3] >= 10 || (posGridC[3] == 0 && posGridC[2] == 0 && posGridC[4] == 0 && posGridD[3] >= 10)))
					{
						if (Random.Range(-50,50) > 20)
						{
							num = FindGuardForA(3);
							if (num >= 0)
							{
								print ("AI Decision: stone in C3 or D3, place guard in A3! - " + num);
								tType = 1;
							}
						}
						else
						{
							if (posGridA[2] == 0 && posGridA[3] > 0 && (posGridC[3] >= 10 || posGridD[3] >= 10))
							{
								num = FindGuardForA(2);
								if (num >= 0)
								{
									print ("AI Decision: stone in C3 or D3 and guard in A3, place guard in A2! - " + num);
									tType = 1;
								}
							}
							else if (posGridA[4] == 0 && posGridA[3] > 0 && (posGridC[3] >= 10 || posGridD[3] >= 10))
							{
								num = FindGuardForA(4);
								if (num >= 0)
								{
									print ("AI Decision: stone in C3 or D3 and guard in A3, place guard in A4! - " + num);
									tType = 1;
								}
							}
						}
						
						
					}
					else if (posGridC[3] >= 10 || posGridD[3] >= 10 || posGridB[3] != 0)
					{
						if (posGridA[3] == 0 || (posGridA[3] == 0 && posGridB[3] == 0))
						{
							num = FindGuardForA(3);
							if (num >= 0)
							{
								print ("AI Decision: stone in C3 or D3 or B3, place guard in A3! - " + num);
								tType = 1;
							}
						}
					}
				}
				
				if (num == -1)
				{
					if (posGridC[3] == 0 && (posGridB[3] > 0 || posGridA[3] > 0))
					{
						num = FindPathToC(3);
						if (num >= 0)
						{
							print ("AI Decision: guard for 3 in place, but nothing in C3 - put stone there! - " + num);
							tType = 2;
						}
					}
				}
				
				
				// or fill free positions
				if (num == -1)
				{
					if (posGridA[3] > 0)
					{
						num = FindPathTo(3);
						if (num >= 0)
						{
							print ("AI Decision: guard for 3 in place, put something in x3! - " + num);
							tType = 2;
						}
					}
					else if (posGridA[2] > 0)
					{
						num = FindPathTo(2);
						if (num >= 0)
						{
							print ("AI Decision: guard for 2 in place, put something in x2! - " + num);
							tType = 2;
						}
						
					}
					else if (posGridA[4] > 0)
					{
						num = FindPathTo(4);
						if (num >= 0)
						{
							print ("AI Decision: guard for 4 in place, put something in x4! - " + num);
							tType = 2;
						}
					}
				}
				
				if (num == -1)
				{
					if (posGridA[1] > 0)
					{
						num = FindPathTo(1);
						if (num >= 0)
						{
							print ("AI Decision: guard for 1 in place, put something in x1! - " + num);
							tType = 2;
						}
						
					}
				}
				
				if (num == -1)
				{
					if (posGridA[5] > 0)
					{
						num = FindPathTo(5);
						if (num >= 0)
						{
							print ("AI Decision: guard for 5 in place, put something in x5! - " + num);
							tType = 2;
						}
						
					}
				}
				
				
				if (num == -1 && Random.Range(-50,50) > 0)
				{
					num = FindGuardForA(-1);
					if (num >= 0)
					{
						print ("AI Decision: found nothing else to do, placing random guard! - " + num);
						tType = 1;
					}
				}
				
			}
			
			// beware o the guards
			else if (currentScore == 0)
			{
				// check where their guard is
				int onBedge = -1;
				for (int i=0; i<=6; i++)
				{
					if (posGridA[i] > 0)
						if (posGridA[i] % 10 > 0)
					if (onBedge != 3 ) onBedge = i;
					if (posGridA[i] > 9)
						if (posGridA[i] % 10 > 0)
					if (onBedge != 3 ) onBedge = i;
				}
				
				// if found: hide behind their guard
				if (onBedge >= 0)
				{
					print ("AI Decision: found guard, getting behind it...");
				
					UnityScript.Lang.Array l_Array = new UnityScript.Lang.Array();
					for (int i=0; i<AIMN.pathF.Length; i++)
					if (AIMN.pathF[i] == onBedge)
						l_Array.Add(i);
						
					print ("AI: Possible Throws: " + l_Array);
					
					int best = -1;
					if (l_Array.length > 0)
					{
						for (int i=0; i<l_Array.length; i++)
						if (posGridA[AIMN.pathA[(int)l_Array[i]]] == 0)
						{
							
							print ("we like!");
							if (best < 0) best = (int)l_Array[i];
							else if (Random.Range(1,100) > 50) best = (int)l_Array[i];
						}
					}
					if (best >= 0) num = best;
					
					tType = 2;
				}
				else if (gameController.currentTurn +1 >= gameController.turns-2)
				{
					// just place something - we don't care about them
					print ("AI Decision: No one in the house, no guard, but game almost over - place rock in house!");
					
					num = FindGuardForA(Random.Range(0,AIMG.pathF.Length -1));
					tType = 1;
					
				}
				else
				{
					// just place something - we don't care about them
					print ("AI Decision: No one in the house, no guard - place guard!");
					
					num = FindGuardForA(Random.Range(0,AIMG.pathF.Length -1));
					tType = 1;
					
				}
	
			}
			
			// oh no
			else
			{
				
				int throwGuard = -1;
				
				if (posGridC[2] > 0 && posGridC[2] < 10 && posGridB[2] == 0 && posGridA[2] == 0)
				{
					for (int i=0; i<AIMT.pathC.Length; i++)
					if (AIMT.pathC[i] == 2)
					{
						print ("AI Decision: someone in C2 with no guard: Takeout!");
						throwGuard = i;
						break;
					}
				}
				
				if (posGridC[4] > 0 && posGridC[4] < 10 && posGridB[4] == 0 && posGridA[4] == 0)
				{
					for (int i=0; i<AIMT.pathC.Length; i++)
					if (AIMT.pathC[i] == 4)
					{
						print ("AI Decision: someone in C4 with no guard: Takeout!");
						throwGuard = i;
						break;
					}
				}
				
				if (posGridC[3] > 0 && posGridC[3] < 10 && posGridB[3] == 0 && posGridA[3] == 0)
				{
					for (int i=0; i<AIMT.pathC.Length; i++)
					if (AIMT.pathC[i] == 3)
					{
						print ("AI Decision: someone in C3 with no guard: Takeout!");
						throwGuard = i;
						break;
					}
				}
				
				if (throwGuard >= 0)
				{
					num = throwGuard;
					tType = 3;
				}
				
				
				if (num < 0 && posGridC[3] == 0)
				{
					//no one in the center - try to get in 
					if (Random.Range(-50,20) > 0)
					{
						num = FindPathToC(3);
						if (num >= 0)
						{
							tType = 2;
							print ("AI Decision: AI behind, no one in the center, get into the house on 3! - " + num);
						}
					}
					else
					// put at least some stone in play
					{
						if (posGridA[3] > 0)
						{
							num = FindPathToC(3);
							if (num >= 0)
							{
								print ("AI Decision: AI behind, no one in the center, but a guard on 3 - place stone on C3! - " + num);
								tType = 2;
							}
						}
						else if (posGridA[2] > 0)
						{
							num = FindPathToC(2);
							if (num >= 0)
							{
								tType = 2;
								print ("AI Decision: AI behind, no one in the center, but a guard on 2 - place stone on C2! - " + num);
							}
						}
						else if (posGridA[4] > 0)
						{
							num = FindPathToC(4);
							if (num >= 0)
							{
								tType = 2;
								print ("AI Decision: AI behind, no one in the center, but a guard on 4 - place stone on C4! - " + num);
							}
						}
					
						if (num < 0 && posGridA[3] == 0 && posGridB[3] == 0)
						{
							num = FindGuardForA(3);
							if (num >= 0)
							{
								tType = 1;
								print ("AI Decision: AI behind, no one in the center and no guard - place guard on 3! - " + num);
							}
						}
						
					}
					
				}
				
				// no matter what: player in x3: acute threat, try to remove or put stone behind
				if (num < 0 && posGridC[3] > 0)
					if (posGridB[3] > 0 || posGridA[3] > 0)
					if (Random.Range(-10,10) > 0)
					{
						print ("AI Decision: AI behind, someone in the center with a guard - takeout!");
						
						num = FindTakeoutFor(3);
						if (num >= 0) tType = 3;
					}
					else
					{
						print ("AI Decision: AI behind, someone in the center with a guard - get close!");
						
						num = FindPathToC(3);
						if (num >= 0) tType = 2;
					}
				
				// player in x3
				if (num < 0 && posGridC[3] > 0)
				{
					num = FindTakeoutFor(3);
					if (num >= 0)
					{
						tType = 3;
						print ("AI Decision: AI behind, someone in C3, takout on 3!");
					}
				}
				
				if (num < 0 && posGridC[2] > 0 && posGridC[2] < 10)
				{
					
					num = FindTakeoutFor(2);
					if (num >= 0)
					{
						tType = 3;
						print ("AI Decision: AI behind, player in C2, takout on 2!");
					}
				}
				
				if (num < 0 && posGridC[4] > 0 && posGridC[4] < 10)
				{
					num = FindTakeoutFor(4);
					if (num >= 0)
					{
						tType = 3;
						print ("AI Decision: AI behind, player in C4, takout on 4!");
					}
				}
			}
			
			
			if (num == -1 && 
			    (((posGridD[3] > 0 && posGridD[3] < 10) || (posGridC[3] > 0 && posGridC[3] < 10)) && posGridB[3] < 10 && posGridA[3] < 10
			    || posGridA[3] < 10 && posGridB[3] < 10 && posGridC[3] < 10 && posGridD[3] < 10
			    && (posGridA[3] != 0 || posGridB[3] != 0 || posGridC[3] != 0 || posGridD[3] != 0)))
			{
				print ("Ai Decision: Takeout on 3!");
				tType = 3;
				num = FindTakeoutFor(3);
			}
			
			if (num == -1 && 
			    ((posGridD[2] > 0 && posGridD[2] < 10 || posGridC[2] > 0 && posGridC[2] < 10) && posGridB[2] < 10 && posGridA[2] < 10
			    || posGridA[2] < 10 && posGridB[2] < 10 && posGridC[2] < 10 && posGridD[2] < 10
			    && (posGridA[2] != 0 || posGridB[2] != 0 || posGridC[2] != 0 || posGridD[2] != 0)))
			{
				print ("Ai Decision: Takeout on 2!");
				tType = 3;
				num = FindTakeoutFor(2);
			}
			
			
			if (num == -1 && 
			    ((posGridD[4] > 0 && posGridD[4] < 10 || posGridC[4] > 0 && posGridC[4] < 10) && posGridB[4] < 10 && posGridA[4] < 10
			    || posGridA[4] < 10 && posGridB[4] < 10 && posGridC[4] < 10 && posGridD[4] < 10
			    && (posGridA[4] != 0 || posGridB[4] != 0 || posGridC[4] != 0 || posGridD[4] != 0)))
			{
				print ("Ai Decision: Takeout on 4!");
				tType = 3;
				num = FindTakeoutFor(4);
			}
			
			
			if (num == -1)
			{
				print ("Ai clueless: Trying to get into the center!");
				num = FindPathTo(3);
				if (num >= 0) tType = 2;
			}
			
			// make sure that tType is legit
			if (tType < 1 || tType > 3)
				tType = 2;
			
			if (num == -1) print("AI still clueless - throwing random normal stone...");
			
			print ("tType: " + tType);
			// prepare and start the throw
			if (tType == 1)
				PrepareGuard(num);
			else if (tType == 2)
				PrepareNormal(num);
			else if (tType == 3)
				PrepareTakeout(num);
			
			num = -1;
		}
	}
	
	public IEnumerator Throw()
	{
		// wait for 1 sec
		yield return new WaitForSeconds(1);
		
		// fire
		addForceOnTouch.forceStrength = forceStrength;
		addForceOnTouch.accelerationVector = accelerationVector;
		addForceOnTouch.curlingAngle = curlingAngle;
		addForceOnTouch.doIt = true;
		
		// wait another half second
		yield return new WaitForSeconds(0.5f);
		
		// go to checking state
		gameController.turnPhase = 2;
	}
	
	public void PrepareGuard(int ranNum)
	{
		
		// pick random throw to make this more diverse
		if (ranNum == -1) ranNum = Random.Range(0,AIMG.AoTav.Length);
		
		print ("AI chose throw Guard #" + ranNum);
		// find values for this exact throw
		accelerationVector = AIMG.AoTav[ranNum];
		forceStrength = AIMG.AoTfs[ranNum];
		curlingAngle = AIMG.AoTca[ranNum];
		
		
		// try to display trail skip position
		GameObject g;
		
		if (curlingAngle < 0)
			g = (GameObject)Resources.Load("skip_left");
		else
			g = (GameObject)Resources.Load("skip_right");
		
		GameObject thisSkip = (GameObject)Instantiate(g, gameController.housePos - AIMG.finalPos[ranNum], Quaternion.identity);
		
		
		
		skip = (skipAIRockPath)addForceOnTouch.activeRock.gameObject.AddComponent("skipAIRockPath");
		skip.rPos = AIMG.AoTpos[ranNum];
		skip.rLastPos = AIMG.AoTlpos[ranNum];
		skip.rVel = AIMG.AoTvel[ranNum];
		skip.rAVel = AIMG.AoTavel[ranNum];
		skip.GUI_HUD = GUI_HUD;
		skip.StartCoroutine(skip.ActivateInSec(2));
	}
	
	public void PrepareNormal(int ranNum)
	{
		// pick random throw to make this more diverse
		if (ranNum == -1) ranNum = Random.Range(0,AIMN.AoTav.Length);
		
		print ("AI chose throw #" + ranNum);
		// find values for this exact throw
		accelerationVector = AIMN.AoTav[ranNum];
		forceStrength = AIMN.AoTfs[ranNum];
		curlingAngle = AIMN.AoTca[ranNum];
		
		
		// try to display trail skip position
		GameObject g;
		
		if (curlingAngle < 0)
			g = (GameObject)Resources.Load("skip_left");
		else
			g = (GameObject)Resources.Load("skip_right");
		
		GameObject thisSkip = (GameObject)Instantiate(g, gameController.housePos - AIMN.finalPos[ranNum], Quaternion.identity);
		
		
		
		skip = (skipAIRockPath)addForceOnTouch.activeRock.gameObject.AddComponent("skipAIRockPath");
		skip.rPos = AIMN.AoTpos[ranNum];
		skip.rLastPos = AIMN.AoTlpos[ranNum];
		skip.rVel = AIMN.AoTvel[ranNum];
		skip.rAVel = AIMN.AoTavel[ranNum];
		skip.GUI_HUD = GUI_HUD;
		skip.StartCoroutine(skip.ActivateInSec(2));
	}
	
	public void PrepareTakeout(int ranNum)
	{
		// pick random throw to make this more diverse
		if (ranNum == -1) ranNum = Random.Range(0, AIMT.AoTav.Length);
		
		print ("AI chose throw #" + ranNum);
		// find values for this exact throw
		accelerationVector = AIMT.AoTav[ranNum];
		forceStrength = AIMT.AoTfs[ranNum];
		curlingAngle = AIMT.AoTca[ranNum];
		
		
		// try to display trail skip position
		GameObject g;
		
		g = (GameObject)Resources.Load("skip_takeout");
		
		Vector3 pos = AIMT.AoTpos[ranNum];
		pos.x = gameController.housePos.x + 2.3f;
		GameObject thisSkip = (GameObject)Instantiate(g, pos, Quaternion.identity);
		
		
		
		skip = (skipAIRockPath)addForceOnTouch.activeRock.gameObject.AddComponent("skipAIRockPath");
		skip.rPos = AIMT.AoTpos[ranNum];
		skip.rLastPos = AIMT.AoTlpos[ranNum];
		skip.rVel = AIMT.AoTvel[ranNum];
		skip.rAVel = AIMT.AoTavel[ranNum];
		skip.GUI_HUD = GUI_HUD;
		skip.StartCoroutine(skip.ActivateInSec(2));
	}
	
	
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
	
	public int FindPathToC(int cellNum)
	{
		int best = -1;
		int n = 0;
		
		print ("AI Find Path to C" + cellNum);
		
		UnityScript.Lang.Array l_Array = new UnityScript.Lang.Array();
		for (n=0; n<AIMN.pathF.Length; n++)
		if (AIMN.pathF[n] == cellNum)
		if (AIMN.pathD[n] == -1)
		if (AIMN.pathC[n] != -1)
			l_Array.Add(n);
			
		print ("AI: Possible Throws: " + l_Array);
		
		if (l_Array.length > 0)
		{
			for (n=0; n<l_Array.length; n++)
			if (posGridA[AIMN.pathA[(int)l_Array[n]]] == 0)
			if (posGridB[AIMN.pathB[(int)l_Array[n]]] == 0)
			{
				print ("we like!");
				if (best < 0) best = (int)l_Array[n];
				else if (Random.Range(1,100) > 50) best = (int)l_Array[n];
			}
		}
		
		if (best < 0) print ("AI didn't find a good throw here...");
		
		return best;
	}
	
	public int FindPathTo(int cellNum)
	{
		int best = -1;
		int n = 0;
		
		print ("AI Find normal Path to" + cellNum);
		
		UnityScript.Lang.Array l_Array = new UnityScript.Lang.Array();
		for (n=0; n<AIMN.pathF.Length; n++)
			if (AIMN.pathF[n] == cellNum)
			{
				l_Array.Add(n);
			}
				
		print ("AI: Possible Throws: " + l_Array);
		
		if (l_Array.length > 0)
		{
			for (n=0; n<l_Array.length; n++)
			if (posGridA[AIMN.pathA[(int)l_Array[n]]] == 0)
			if (posGridB[AIMN.pathB[(int)l_Array[n]]] == 0)
			{
				print ("we like " + n);
				if (best < 0) best = (int)l_Array[n];
				else if (Random.Range(-50,50) > 0) best = (int)l_Array[n];
			}
		}

		return best;
	}
	
	public bool AnalyzeSituation()
	{
		print ("AI analyzing Situation...");
		
		// init
		for (int n=0; n<7; n++)
		{
			posGridA[n] = 0;
			posGridB[n] = 0;
			posGridC[n] = 0;
			posGridD[n] = 0;
		}
		
		// save stone cells
		foreach (GameObject thisRock in gameController.rocks)
		if (thisRock)
		{
			Transform rock = null;
			rockStats mainRockStat = null;
			
			rock = thisRock.transform.Find("rock");
			if (rock)	mainRockStat = (rockStats)rock.GetComponent("rockStats");
			
			if (mainRockStat && mainRockStat.inTheGame)
			{
				Vector3 pos = mainRockStat.returnRelativePosition(gameController.housePos);
				
				int weight = 1;
				if (mainRockStat.team == gameController.AITeam) weight = 10;
				
				int n = 0;
				if (pos.z < -1.571f) n = 0;
				else if (pos.z < -0.943f) n = 1;
				else if (pos.z < -0.314f) n = 2;
				else if (pos.z < 0.314f) n = 3;
				else if (pos.z < 0.986f) n = 4;
				else if (pos.z < 1.643f) n = 5;
				else if (pos.z < 2.300f) n = 6;
				
				if (pos.x >= 2.04f && pos.x < 6.7f)
					posGridA[n] += 1*weight;
				
				else if (pos.x >= 0.75f && pos.x < 2.04f)
					posGridB[n] += 1*weight;
				
				else if (pos.x >= -0.75f && pos.x < 0.75f)
					posGridC[n] += 1*weight;
					
				else if (pos.x >= -2.2f && pos.x < -0.75f)
					posGridD[n] += 1*weight;
				
				print (pos + " + " + weight);
			}
		}
		
		currentScore = GameControlScript.scores[gameController.currentRound];
		print ("current score: " + currentScore);
		
		return true;
	}
}
