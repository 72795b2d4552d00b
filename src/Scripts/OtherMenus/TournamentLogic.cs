/*
 * Runs the tournament bracket screen: it seeds the player and AI slots with random unique
 * countries, then restores any bracket saved in PlayerPrefs. It propagates each decided match's
 * winner into the parent slot and picks the next undecided pair. AI-only matches and byes are
 * settled on the spot, and a human match saves the bracket and loads a curling scene. OnGUI draws
 * either the tree (phase 0) or the slot editor (phase 1). Update maps the mouse into the centred
 * 320x480 area and drives slot selection. FillSlot and CheckIfUnique keep the tree consistent
 * after each edit.
 */
using UnityEngine;
using System.Collections;

// keep track of npc outcomes

public class GUITournamentMenu : MonoBehaviour {
	
	public AudioController AudioController;
	

	public Texture2D imgTree;
	public Texture2D imgSlotSelection;
	public Texture2D[] imgSlotSel = new Texture2D[3];
	public Texture2D imgFlagList;
	public Texture2D imgFlag;
	public Texture2D imgSlotHighlight;
	public Texture2D imgSelArrow;
	public Texture2D imgButtonHighlight;
	public Texture2D imgOverlay;
	
	public GUISkin mySkin;
	
	//code names of countries (used to identify textures)
	public string[] countries = new string[35];
	
	//names of countries displayed
	public string[] countryNames = new string[35];
	
	public bool displayText = false;
	public GameObject setupText;
	
	public int phase = 0;
	//0 - Display tree
	//1 - Country selection
	//	1: select flag
	//	2: select AI
	//	-1: select empty
	//2 - Start the tournament!
	
	public int subPhase = 0;
	// -1 - empty
	// 0 - no one
	// 1 - someone
	// 2 - AI

	public int displayFlag = -1;
	public Rect flagRect;
	public int selectButtonState = 0;
	// 0 - no highlight
	// 1 - mouse is over the button
	// 2 - mouse clicked the button
	
	public int[] slotParent = new int[14];
	public int[] slotOponent = new int[14];
	// -1 - empty
	//  0 - no one
	//  1 - someone
	//	2 - AI
	
	//positions
	public Vector2[] slotPos = new Vector2[14];
	public string[] slotCountry = new string[14];
	public string[] slotCountryName = new string[14];
	/// <summary>
	/// Slot states as the code uses them: -1 closed (shows the "none" flag), 0 open with no country
	/// (no flag), 1 a human player, 2 an AI.
	/// </summary>
	public int[] slotState = new int[14];
	public Texture2D[] slotFlag = new Texture2D[14];
	public Texture2D slotFlagAI;
	/// <summary>
	/// Scores start at 0, so two unplayed slots compare as a tie, which CalculateAndFillTree leaves
	/// unresolved.
	/// </summary>
	public int[] slotScore = new int[14];
	
	/// <summary>
	/// Index of the slot under the mouse in phase 0, or the slot being edited in phase 1; -1 means
	/// none.
	/// </summary>
	public int currentSlot = -1;
	
	public int nextMatch = 0;
	/// <summary>
	/// (0,0) is only the initial value, because DetermineNextMatch never assigns it;
	/// CommenceTournament waits on it as the sign that the tree has not been computed yet. (-1,-1)
	/// means every match is decided.
	/// </summary>
	public Vector2 nextMatchOponents = new Vector2(0,0);
	
	/// <summary>
	/// Once set, whether by restoring saved data or by starting a match, Update no longer lets
	/// slots be clicked for editing, and OnGUI shows the next pairing.
	/// </summary>
	public bool locked = false;
	public bool allDone = false;
	
	/// <summary>
	/// Runs as a coroutine, so each step below may span several frames before the tree is shown
	/// correctly.
	/// </summary>
	public IEnumerator Start() {
		// give every player and AI slot a random country
		for (var i = 0; i < slotState.Length; i++) {
			// FillSlotRandomly finishes immediately; yielding its bool only makes the coroutine
			// wait one frame per seeded slot.
			if (slotState[i] == 2 || slotState[i] == 1)
				yield return FillSlotRandomly(i);
		}
		
		// Defaults the scene choice to 5, which CommenceTournament maps to one fixed arena; a
		// negative value there means a random arena.
		if (PlayerPrefs.HasKey("Tournament") == false) 
			PlayerPrefs.SetInt("Tournament", 5);
		
		// restore a tournament that is already running
		for (var j = 0; j < slotState.Length; j++) {
			// Saved values are read after the random seeding, so a running tournament overwrites
			// the random countries rather than being mixed with them.
			if (PlayerPrefs.HasKey("TournamentSlotState" + j)) {
				slotState[j] = PlayerPrefs.GetInt("TournamentSlotState" + j);
				locked = true;
			}
			if (PlayerPrefs.HasKey("TournamentSlotCountry" + j)) {
				slotCountry[j] = PlayerPrefs.GetString("TournamentSlotCountry" + j);
				locked = true;
			}
			if (PlayerPrefs.HasKey("TournamentSlotCountryName" + j)) {
				slotCountryName[j] = PlayerPrefs.GetString("TournamentSlotCountryName" + j);
				locked = true;
			}
			if (PlayerPrefs.HasKey("TournamentSlotScore" + j)) {
				slotScore[j] = PlayerPrefs.GetInt("TournamentSlotScore" + j);
				locked = true;
			}
			
			if (setupText)
				Destroy(setupText);
		}
		
		yield return StartCoroutine(CalculateAndFillTree());
		
		if (displayFlag >= 0)
			DisplayFlag(8);
	}
	
	/// <summary>
	/// Walks every slot and, where one side of a pair outscores the other, copies the winner's
	/// country, name and state into the shared parent slot. Afterwards it picks the next match and
	/// reloads flags to match the updated states.
	/// </summary>
	public IEnumerator CalculateAndFillTree() {
		
		for (var i = 0; i < slotState.Length; i++) {
			var slot = i;
			// Indices 0-6 are used as they are, and 7-13 are visited in reverse: i=7 gives 6+7=13,
			// i=8 gives 12, down to i=13 giving 7.
			if (i > 6)
				slot = 6 + Mathf.Abs (i - slotState.Length);
			
			// A pair where both sides are closed has nothing to promote.
			if (slotState[slot] < 0 && slotState[slotOponent[slot]] < 0) {
				yield return null;
				continue;
			}
			// Equal scores fall through both branches, so the parent keeps whatever it already
			// holds.
			if (slotScore[slot] > slotScore[slotOponent[slot]]) {
				if (slotParent[slot] >= 0) {
					slotCountry[slotParent[slot]] = slotCountry[slot];
					slotCountryName[slotParent[slot]] = slotCountryName[slot];
					slotState[slotParent[slot]] = slotState[slot];
			
					print(slot + " vs " + slotOponent[slot] + " = " + slot);
				}
			} else if (slotScore[slot] < slotScore[slotOponent[slot]]) {
				if (slotParent[slot] >= 0) {
					slotCountry[slotParent[slot]] = slotCountry[slotOponent[slot]];
					slotCountryName[slotParent[slot]] = slotCountryName[slotOponent[slot]];
					slotState[slotParent[slot]] = slotState[slotOponent[slot]];
			
					print(slot + " vs " + slotOponent[slot] + " = " + slotOponent[slot]);
				}
			}
			yield return null;
		}
		
		print("###");
		//check tournament low, up, left, right
		nextMatch = DetermineNextMatch();
		
		// Flags are reloaded here because the promotions above change slotCountry and slotState
		// without touching slotFlag.
		for (var j = 0; j < slotState.Length; j++) {
			if (slotState[j] == -1)
				CloseSlot(j);
			if (slotState[j] == 1) {
				slotFlag[j] = LoadFlag(slotCountry[j]) as Texture2D;
			}
			// An AI slot with no country yet keeps its current flag instead of trying to load
			// "flags/".
			if (slotState[j] == 2 && slotCountry[j] != string.Empty) {
				slotFlag[j] = LoadFlag(slotCountry[j]) as Texture2D;
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Redraws a random country until no other slot with a non-empty country holds the same code.
	/// </summary>
	public bool FillSlotRandomly(int id) {
		
		do {
			var randomCountry = Random.Range(0,countries.Length);
			slotCountry[id] = countries[randomCountry];
			slotCountryName[id] = countryNames[randomCountry];
		} while (CheckIfUnique(id) == false);
		
		return true;
	}
	
	/// <summary>
	/// Resets a slot to closed with the "none" flag and the "No one" label; its score is left
	/// unchanged.
	/// </summary>
	public void CloseSlot(int id) {
		slotState[id] = -1;
		slotFlag[id] = LoadFlag("none") as Texture2D;
		slotCountry[id] = string.Empty;
		slotCountryName[id] = "No one";
	}
	
	public bool CheckIfUnique(int id) {
		return CheckIfUnique (id, false);
	}
	
	/// <summary>
	/// Compares the slot's country against every other slot's. When closeDuplicates is true, the
	/// other matching slots are closed and slot id keeps the country.
	/// </summary>
	public bool CheckIfUnique(int id, bool closeDuplicates) {
		var isUnique = true;
		//check up te tree
		for (var j = 0; j < slotState.Length; j++) {
			if (j == id)
				continue;
			// Empty countries never count as duplicates, so any number of open or closed slots can
			// coexist.
			if (slotCountry[j] != string.Empty)
			if (slotCountry[id] == slotCountry[j]) {
				if (closeDuplicates) CloseSlot(j);
				isUnique = false;
			}
		}
		
		if (isUnique)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Reloads and plays the sound only when the index changes, so holding the mouse over one flag
	/// does not retrigger them.
	/// </summary>
	public void DisplayFlag (int id) {
		if (id != displayFlag) {
			imgFlag = LoadFlag(countries[id]) as Texture2D;
			
			displayFlag = id;
			AudioController.PlaySound(0);
		}
	}
	
	/// <summary>
	/// Returns false when no texture exists under Resources/flags, so callers' "as Texture2D"
	/// yields null and OnGUI skips drawing that slot.
	/// </summary>
	public object LoadFlag (string cc) {
		var tx = Resources.Load("flags/" + cc, typeof(Texture2D)) as Texture2D;
		if (tx) return tx;
		return false;
	}
	
	/// <summary>
	/// Sets a slot's state and country (cID -1 means no country) and picks the matching flag. It
	/// then repairs the bracket in both directions so no slot keeps a result that depended on the
	/// old occupant.
	/// </summary>
	public void FillSlot (int slotID, int cID, int state) {
		if (slotID < 0) return;
		
		slotState[slotID] = state;
		
		if (cID >= 0) {
			slotCountry[slotID] = countries[cID];
			slotCountryName[slotID] = countryNames[cID];
		} else {
			slotCountry[slotID] = string.Empty;
			slotCountryName[slotID] = "No one";
		}
		
		if (slotState[slotID] == -1) slotFlag[slotID] = LoadFlag("none") as Texture2D;
		if (slotState[slotID] == 1) slotFlag[slotID] = LoadFlag(slotCountry[slotID]) as Texture2D;
		if (slotState[slotID] == 2) slotFlag[slotID] = LoadFlag(slotCountry[slotID]) as Texture2D;
		if (slotState[slotID] == 0) slotFlag[slotID] = null;
		
		if (state == -1 || state == 1 || state == 2) {
			//delete all upper matches
			for (var i = 0; i < slotParent.Length; i++) {
				if (i == slotID) continue;
				if (slotParent[i] == slotID) FillSlot(i, -1, -1);
			}
		}
		
		// A filled (non-closed) slot reopens its parent as state 0. That call climbs again,
		// resetting each ancestor that is closed or occupied until it reaches one already at 0,
		// where it stops.
		if (state != -1 && slotParent[slotID] >= 0) {
			if (slotState[slotParent[slotID]] == -1 || slotState[slotParent[slotID]] == 1 || slotState[slotParent[slotID]] == 2) {
			
			} else {
				
				return;
			}
		
			print("Make Parents available!");
			FillSlot(slotParent[slotID], -1, 0);
		}
	}
	
	/// <summary>
	/// Falls back to 0, the index of the first country, when the code is not found.
	/// </summary>
	public int GetCIDFromCC(string cc) {
		for (var i = 0; i < countries.Length; i++) {
			if (countries[i] == cc) return i;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Checks pairs in a fixed order: the four first-round pairs (0,1), (2,3), (10,11), (12,13),
	/// then (4,5) and (8,9), then (6,7). It returns 0-6 for the first pending pair, or 7 once every
	/// pair is decided.
	/// </summary>
	public int DetermineNextMatch() {
		//check remaining matches
		//up
		if (DetermineWinner (0,1) == 0) {
			nextMatchOponents = new Vector2(0,1);
			print(nextMatchOponents.ToString());
			return 0;
		}
		//right
		if (DetermineWinner (2,3) == 0) {
			nextMatchOponents = new Vector2(2,3);
			print(nextMatchOponents.ToString());
			return 1;
		}
		//bottom
		if (DetermineWinner (10,11) == 0) {
			nextMatchOponents = new Vector2(10,11);
			print(nextMatchOponents.ToString());
			return 2;
		}
		//left
		if (DetermineWinner (12,13) == 0) {
			nextMatchOponents = new Vector2(12,13);
			print(nextMatchOponents.ToString());
			return 3;
		}
		
		//finals
		//up
		if (DetermineWinner (4,5) == 0) {
			nextMatchOponents = new Vector2(4,5);
			print(nextMatchOponents.ToString());
			return 4;
		}
		//bottom
		if (DetermineWinner (8,9) == 0) {
			nextMatchOponents = new Vector2(8,9);
			print(nextMatchOponents.ToString());
			return 5;
		}
		
		//almost the finale!
		//left
		if (DetermineWinner (6,7) == 0) {
			nextMatchOponents = new Vector2(6,7);
			print(nextMatchOponents.ToString());
			return 6;
		}
		
		// Must run before returning 7 so that OnGUI's next-pair highlight (x >= 0) turns off.
		nextMatchOponents = new Vector2(-1,-1);
		
		//finals
		return 7;
	}
	
	/// <summary>
	/// Returns 1 or 2 for the higher score. A tie returns 1 only when both sides are closed,
	/// counting the pair as settled; otherwise a tie returns 0, meaning still to be played. For
	/// example, an AI against a player at 0:0 gives 0.
	/// </summary>
	public int DetermineWinner (int op1, int op2) {
		
		var winner = 0;
		if (slotScore[op1] == slotScore[op2]) {
			//draw
			if (slotState[op1] < 0 && slotState[op2] < 0) {
				winner = 1;
				// no score has been put in yet
			} else {
				// valid scores are entered
				winner = 0;
			}
			
		} else if (slotScore[op1] > slotScore[op2]) {
			//winner is op1
			winner = 1;
		} else if (slotScore[op1] < slotScore[op2]) {
			//winner is op2
			winner = 2;
		}
		
		return winner;
	}
	
	/// <summary>
	/// Settles or launches the next match. Each call handles one match, so AI games and byes need
	/// the start button pressed again to advance.
	/// </summary>
	public IEnumerator CommenceTournament() {
		print("CommenceTournament");
		// wait until Start has filled the tree and found the next match
		while (nextMatchOponents == Vector2.zero)
			yield return null;
		// determine the next match
		if (!locked)
			nextMatch = DetermineNextMatch();
		
		// lock game state
		locked = true;
		
		//check what the setup is
		if (nextMatch < 7) {
			// Two AI slots get random scores from 0 to 15 (the upper bound of the integer
			// Random.Range is excluded), redrawn until they differ so that a winner can be
			// promoted.
			if (slotState[(int)nextMatchOponents.x] == 2 && slotState[(int)nextMatchOponents.y] == 2) {
				print("AI vs AI");
				// random score till they don't draw
				while (slotScore[(int)nextMatchOponents.x] == slotScore[(int)nextMatchOponents.y]) {
					slotScore[(int)nextMatchOponents.x] = Random.Range(0, 16);
					slotScore[(int)nextMatchOponents.y] = Random.Range(0, 16);
				}
				
				yield return StartCoroutine(CalculateAndFillTree());
			}
			else if (slotState[(int)nextMatchOponents.x] < 1) {
				print("Noone vs Someone");
				slotScore[(int)nextMatchOponents.y] = 1;
				yield return StartCoroutine(CalculateAndFillTree());
			}
			else if (slotState[(int)nextMatchOponents.y] < 1) {
				print("Someone vs Noone");
				slotScore[(int)nextMatchOponents.x] = 1;
				yield return StartCoroutine(CalculateAndFillTree());
			}
			else {
				//someone vs someone
				
				//determine competition
				PlayerPrefs.SetInt("TournamentOponent1Slot",(int)nextMatchOponents.x);
				PlayerPrefs.SetInt("TournamentOponent2Slot",(int)nextMatchOponents.y);
				
				//determine if it's the finale
				if (nextMatch == 6) PlayerPrefs.SetInt("TournamentFinale", 1);
				else PlayerPrefs.DeleteKey("TournamentFinale");
				
				// save all match data just in case
				for (var i = 0; i < slotState.Length; i++) {
					// These keys are what Start restores, so the bracket survives the scene change
					// to the match.
					PlayerPrefs.SetInt("TournamentSlotState" + i, slotState[i]);
					PlayerPrefs.SetString("TournamentSlotCountry" + i, slotCountry[i]);
					PlayerPrefs.SetString("TournamentSlotCountryName" + i, slotCountryName[i]);
					PlayerPrefs.SetInt("TournamentSlotScore" + i, slotScore[i]);
				}
				
				
				//determine what scene to go to
				var loadLevel = PlayerPrefs.GetInt("Tournament");
				
				// Random.Range(1,6) gives 1 to 5, matching the five scenes in the switch below.
				if (loadLevel < 0) {
					//generate random
					loadLevel = Random.Range(1,6);
				}
					
				// load the level dude!
				var tournamentGoOut = gameObject.AddComponent("FadeFromBlackAndDestroyGameObject") as FadeFromBlackAndDestroyGameObject;
				// Fades the screen to black in 0.9 s and holds it there, so the scene load below
				// happens behind the black screen.
				tournamentGoOut.startOpacity = 0;
				tournamentGoOut.waitOpacity = 1;
				tournamentGoOut.endOpacity = 1;
				tournamentGoOut.lengthInSec = 0.9f;
				tournamentGoOut.lengthWait = 2;
				tournamentGoOut.lengthOutSec = 0;
				
				
				// Gives the 0.9 s fade time to complete before the level changes.
				yield return new WaitForSeconds(1);
				
				// Only 1 to 5 select a scene; any other value leaves this scene loaded.
				switch (loadLevel) {
					case 1:
						Application.LoadLevel("curling_scotland");
						break;
					case 2:
						Application.LoadLevel("curling_winnipeg");
						break;
					case 3:
						Application.LoadLevel("curling_venice");
						break;
					case 4:
						Application.LoadLevel("curling_bygdoy");
						break;
					case 5:
						Application.LoadLevel("curling_apollo");
						break;
				}
			}
			
			
		} else if (nextMatch == 7) {
			//finals reached
			allDone = true;
		
			//when all done
			if (allDone) {
				
				var tournamentGoOut = gameObject.AddComponent("FadeFromBlackAndDestroyGameObject") as FadeFromBlackAndDestroyGameObject;
				tournamentGoOut.startOpacity = 0;
				tournamentGoOut.waitOpacity = 1;
				tournamentGoOut.endOpacity = 1;
				tournamentGoOut.lengthInSec = 0.9f;
				tournamentGoOut.lengthWait = 2;
				tournamentGoOut.lengthOutSec = 0;
				
				// The added component is looked up by type name, and the loop waits until that
				// component no longer exists before leaving.
				var deleter = gameObject.AddComponent("DeleteTournamentData") as MonoBehaviour;
				while (deleter) {
					yield return null;
				}
				
				yield return new WaitForSeconds(1);
				
				// Returns to the main menu once the whole bracket has been played out.
				Application.LoadLevel("curling_mainMenu");
			}
		}
	}
	
	
	
	/// <summary>
	/// Highlights the edited slot's country in the flag grid. Resetting displayFlag first makes
	/// DisplayFlag reload and play the sound even when the index has not changed.
	/// </summary>
	public void AutoSelectFlag() {
		//select flag in the right place
		for (var i = 0; i < countries.Length; i++) {
			if (countries[i] == slotCountry[currentSlot]) {
				displayFlag = -1;
				DisplayFlag(i);
			}
		}
	}
	
	public void OnGUI () {
		GUI.depth = 0;
		// Larger screens get a centred 320x480 group, and every rectangle below uses coordinates
		// inside that group; Update subtracts the same offset from the mouse.
		if (Screen.width > 320 || Screen.height > 480)
			GUI.BeginGroup(new Rect(Screen.width/2 - 320/2, Screen.height/2 - 480/2, 320, 480));
		GUI.skin = mySkin;
		
		switch (phase) {
			case 0:
				//display tournament tree with two finalists missing
				GUI.DrawTexture(new Rect(0,0,320,480), imgTree);
				for (var i = 0; i < slotState.Length; i++) {
					if (slotFlag[i]) {
						Color colorDetail;
						// AI and closed slots are drawn at 20% opacity, with alpha restored
						// afterwards so later draws are unaffected.
						if (slotState[i] == 2 || slotState[i] == -1) {
							colorDetail = GUI.color;
							colorDetail.a = 0.2f;
							GUI.color = colorDetail;
						}
						GUI.DrawTexture(new Rect(slotPos[i].x, slotPos[i].y, slotFlag[i].width, slotFlag[i].height), slotFlag[i]);
					
						colorDetail = GUI.color;
						colorDetail.a = 1;
						GUI.color = colorDetail;
						
						// The AI marker is drawn at full opacity over the faded flag.
						if (slotState[i] == 2)
							GUI.DrawTexture(new Rect(slotPos[i].x, slotPos[i].y, slotFlag[i].width, slotFlag[i].height), slotFlagAI);
					}
				}
				
				if (currentSlot >= 0)
					GUI.DrawTexture(new Rect(slotPos[currentSlot].x-14, slotPos[currentSlot].y-14, imgSlotHighlight.width, imgSlotHighlight.height), imgSlotHighlight);
				// The highlight is drawn 14 px up and left of the 46x33 slot so that the frame
				// surrounds it.
				if (locked && nextMatchOponents.x >= 0) {
					GUI.DrawTexture(new Rect(slotPos[(int)nextMatchOponents.x].x-14, slotPos[(int)nextMatchOponents.x].y-14, imgSlotHighlight.width, imgSlotHighlight.height), imgSlotHighlight);
					GUI.DrawTexture(new Rect(slotPos[(int)nextMatchOponents.y].x-14, slotPos[(int)nextMatchOponents.y].y-14, imgSlotHighlight.width, imgSlotHighlight.height), imgSlotHighlight);
				}
				
				// After the final, the champion is whichever of slots 6 and 7 scored higher, with
				// slot 7 also taking a tie.
				if (nextMatch == 7) {
					if (slotScore[6] > slotScore[7])
						GUI.DrawTexture(new Rect(slotPos[6].x-14, slotPos[6].y-14, imgSlotHighlight.width, imgSlotHighlight.height), imgSlotHighlight);
					else
						GUI.DrawTexture(new Rect(slotPos[7].x-14, slotPos[7].y-14, imgSlotHighlight.width, imgSlotHighlight.height), imgSlotHighlight);
					GUI.Label(new Rect(0,213,320,52), slotCountryName[6] + " -vs- " + slotCountryName[7] + "\n" + slotScore[6] + " : " + slotScore[7]);
				}
				else if (locked) {
					GUI.Label(new Rect(0,213,320,52), slotCountryName[(int)nextMatchOponents.x] + " -vs- " + slotCountryName[(int)nextMatchOponents.y]);
				}
				
				//start the tournament button
				if (GUI.Button(new Rect(89,435,143,38),"", mySkin.GetStyle("ButtonSmallOnlyHighlight"))) {
					// Runs as a coroutine because CommenceTournament can wait for the tree,
					// animate a fade and load a scene.
					AudioController.PlaySound(0);
					StartCoroutine(CommenceTournament());
				}
				
				break;
			case 1:
				//display flags
				GUI.DrawTexture(new Rect(0,0,320,480), imgSlotSelection);
				if (subPhase == 1 || subPhase == 2) {
					GUI.DrawTexture(new Rect(0,121,320,302), imgFlagList);
					
					// which arrow?
					if (subPhase == 1)
						GUI.DrawTexture(new Rect(151,109,21,24), imgSelArrow);
					else GUI.DrawTexture(new Rect(73,109,21,24), imgSelArrow);
					
					// Maps a flag index to a grid of 5 columns spaced 52 px and rows 39 px apart.
					// Index 7 gives column 2 and row 1, so x=34+104=138 and y=139+39=178.
					flagRect = new Rect(34 + ((displayFlag - (displayFlag/5)*5)*52), 139 + (displayFlag/5)*39,46,33);
					if (imgFlag)
					if (displayFlag >= 0) {
						GUI.DrawTexture(flagRect, imgFlag);
						GUI.DrawTexture(new Rect(flagRect.x-14, flagRect.y-14, 74, 61), imgSlotHighlight);
						
						if (displayText) {
							GUI.DrawTexture(new Rect(0,480-52,320,52), imgOverlay);
							GUI.Label(new Rect(0,480-52,320,52), countryNames[displayFlag]);
						}
					}
				}
				
				// Applies the edit: subPhase becomes the slot state, and a state below 1 drops the
				// flag so the slot gets no country.
				if (GUI.Button(new Rect(89,435,143,38),"", mySkin.GetStyle("ButtonSmallOnlyHighlight"))) {
					AudioController.PlaySound(0);
					selectButtonState = 0;
					// set the flag?
					if (subPhase < 1) displayFlag = -1;
					FillSlot(currentSlot, displayFlag, subPhase);
					// Other slots holding the same country are closed so that each country appears
					// only once in the bracket.
					CheckIfUnique(currentSlot, true);
					
					phase = 0;
					currentSlot = -1;
				}
				
				// Marks the chosen state button: subPhase 1 at x=126, 2 at x=49 and -1 at x=203;
				// state 0 draws no marker.
				switch (subPhase) {
					case 1:
						GUI.DrawTexture(new Rect(126,63, 70,57), imgSlotSel[0]);
						break;
					case 2:
						GUI.DrawTexture(new Rect(49,63, 70,57), imgSlotSel[1]);
						break;
					case -1:
						GUI.DrawTexture(new Rect(203,63, 70,57), imgSlotSel[2]);
						break;
				}
				
				break;
			
			
			case 2:
				break;
		}
		
		
		if (Screen.width > 320 || Screen.height > 480)
			GUI.EndGroup();
	}// OnGUI
	
	
	/// <summary>
	/// Each frame it clears the hover flags and converts the mouse position to the coordinate space
	/// used by OnGUI, then handles the input for the current phase.
	/// </summary>
	public void Update () {
		
		displayText = false;
		selectButtonState = 0;
		
		//calculate the relative mouse position
		var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		// Input.mousePosition has its origin at the bottom left, so y is flipped first, and then
		// half of each border is removed to match OnGUI's centred group.
		if (Screen.width > 320 || Screen.height > 480) { //there are large black borders
			//substract black border size
			mouse.x = mouse.x - 0.5f* (Screen.width-320);
			mouse.y = mouse.y - 0.5f* (Screen.height-480);
		}
		
		
		//check if mouse over tree, then that button one is being tracked
		if (phase == 0) {
			
			// Reset every frame, so the highlight follows the mouse and disappears when the mouse
			// is over no slot.
			currentSlot = -1;
			
			if (!locked)
				for (var i = 0; i < slotPos.Length; i++) {
					// The 46x33 hit area is the size of a flag, placed at the slot's top-left
					// corner.
					if (new Rect(slotPos[i].x, slotPos[i].y, 46, 33).Contains(mouse)) {
						//view this trackedState
						currentSlot = i;
						
						// Opens the editor preset to the slot's current state; for state 0,
						// neither a marker nor the flag grid is shown until a button is chosen.
						if (Input.GetMouseButtonUp(0)) {
							phase = 1;
							subPhase = slotState[i];
							if (subPhase != 2) AudioController.PlaySound(0);
							AutoSelectFlag();
						}
					}
				}
			// check top text display
			if (mouse.y < 420) displayText = true;
			
		} // phase zero
		else if (phase == 1) {
			
			//check buttons noone/someone/ai/empty
			if (Input.GetMouseButton(0)) {
				// Checked while the button is held, so dragging across the buttons or the grid
				// keeps updating the choice.
				if (new Rect(49, 63, 70, 57).Contains(mouse)) {
					// AI
					if (subPhase != 2) AudioController.PlaySound(0);
					subPhase = 2;
					//if nothing is selected, show the first flag
					if (displayFlag < 0) DisplayFlag(0);
				} else if (new Rect(127, 63, 70, 57).Contains(mouse)) {
					// noone
					if (subPhase != 1) AudioController.PlaySound(0);
					subPhase = 1;
					if (displayFlag < 0) DisplayFlag(0);
				} else if (new Rect(203, 63, 70, 57).Contains(mouse)) {
					// empty
					if (subPhase != -1) AudioController.PlaySound(0);
					subPhase = -1;
				} else if (subPhase == 1 || subPhase == 2) {
					// we're on flag selection mode
					
					//check if we're over flag button
					if (new Rect(34, 139,259,272).Contains(mouse)) {
						
						//only take mouse.x till next flag
						var column = (int)((mouse.x - 34)/52);
						// Inverts flagRect's layout: mouse (150,200) gives column 116/52=2 and row
						// 61/39=1, so index 7. The 259x272 area allows columns 0-4 and rows 0-6,
						// which covers 35 indices, the length of countries.
						var row = (int)((mouse.y - 139)/39);
						
						displayText = true;
						DisplayFlag((row*5)+column);
						
					}
					
				}// flag selection mode
			}
			
			
			
			
		} // phase one
		else if (phase == 2) {
		} // phase two
		
		
		
	}// Update, u know
}
