/*
 * Runs a two-team curling match as a turn-phase state machine stepped in FixedUpdate. Awake reads
 * match settings from PlayerPrefs and may load an AI; Start restores or clears an autosave, sets
 * the FGZ turn limit and opens the first round. Each turn moves through phases: spawn a rock with
 * its aim controller, wait for the aim (or hand it to the AI), spawn the brooming controller, wait
 * for every rock to stop, then score the house. Phases that only wait leave turnPhase unchanged or
 * set it to -1, so an outside caller such as nextPhase must advance them. At the end of a round
 * the rocks are recorded and cleared, the score is autosaved, and at the end of the match the
 * result is shown before returning to a menu scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class GameControlScript : MonoBehaviour {

	#region >>> Public Variables <<<

	//turns per round, current turn and the team whose turn it is
	public int turns = 16;
	/// <summary>
	/// Index into rocks and rocksStats for the rock now being thrown; it is reset to 0 each round,
	/// so it must stay below the 16 slots.
	/// </summary>
	public int currentTurn = 0;
	/// <summary>
	/// Teams are encoded as -1 and 1, flipped with *= -1; -1 is team one (RockTeam1, negative
	/// scores).
	/// </summary>
	public int whosTurn = -1;

	//check flags in team 1 and team 2
	public string[] teamNames = new string[2];
	public Texture2D[] teamFlag = new Texture2D[2];
	
	//3 colors: team 1, team 2, free stuff
	public Color[] teamColor = new Color[3];
	public Color[] teamColorDarker = new Color[3];
	
	/// <summary>
	/// Current state of the FixedUpdate state machine (0 to 7); -1 matches no case and idles until
	/// something sets a new phase.
	/// </summary>
	public int turnPhase = 0;

	//number of turns the FGZ protection lasts
	public int FGZTurnLimit = 0;

	//rounds
	public int rounds = 8;
	public int currentRound = 0;
	
	// Match type
	public int matchType = 0;	
	
	//AI Stuff
	public AI AI;
	public int AITeam = -1;
		
	//end screen
	public int [] finalScore = new int[2];

	//rock slots
	public GameObject[] rocks = new GameObject[16];
	/// <summary>
	/// Cached rockStats for each slot in rocks, filled by SpawnRock at the same index.
	/// </summary>
	public rockStats[] rocksStats = new rockStats[16];
	
	//number of non still rocks
	public int movingRocksNum = 0;

	//arrays to save the backup
	//rock position
	public UnityScript.Lang.Array rockPositions = new UnityScript.Lang.Array();
	/// <summary>
	/// Snapshot arrays filled by PrepareForNewRound; entries accumulate across rounds, each tagged
	/// with its round and team at the same index.
	/// </summary>
	public Vector3[] rockPositionsBuiltin;
	//round it was spawned in
	public UnityScript.Lang.Array rockPositionsRound = new UnityScript.Lang.Array();
	public int[] rockPositionsRoundBuiltin;
	//team
	public UnityScript.Lang.Array rockPositionsTeam = new UnityScript.Lang.Array();
	public int[] rockPositionsTeamBuiltin;
	//temporary
	public UnityScript.Lang.Array tempRockPosArray = new UnityScript.Lang.Array();
	/// <summary>
	/// Positions taken at the start of each turn while FGZ protection is active; FGZFault reads
	/// them back by rock slot index.
	/// </summary>
	public Vector3[] tempRockPosArrayBuiltin;
	public UnityScript.Lang.Array tempRockInTheHouse = new UnityScript.Lang.Array();
	
	//references to the sounds
	public AudioClip hitSound;
	public AudioClip grindSound;

	//a determined transform to spawn new rocks
	public Transform spawnPoint;
	

	// We need reference for camara, hud, rocks, ...
	public Collider house;
	/// <summary>
	/// Cached in Start and used as the reference point for all distance and relative-position
	/// calculations.
	/// </summary>
	public Vector3 housePos;
	public Collider hogArea;
	public Collider farHogArea;
	public Transform theButton;

	// Prefabs
	public GameObject aimAndShootPrefab;
	public GameObject broomingPrefab;

	private GameObject broomingController;
	private BroomingControlScript broomCtrl;

	// Reference to the camera (TiltOrbit)
	public TiltOrbit camScript;
	
	// Reference to the HUD (GUI_HUD)
	public GUI_HUD GUI_HUD;
	
	// Reference to the FGZ Info Object (GUI_HUD_FGZInfo)
	public GameObject GUI_FGZInfo;

	public GameObject[] teamRockModel = new GameObject[2];
	#endregion


	#region >>> Private Variables <<<
	
	//is true if one of the rocks is moving
	public bool waiting = true;
		
	//timer
	public float timeStep = 0.5f;
	/// <summary>
	/// Time of the last movement check in phase 3; checks repeat at most every timeStep seconds.
	/// </summary>
	public float timeStamp = 0f;
	
	public bool genuine = false;
	
	/// <summary>
	/// Static, so the per-round scores are shared by every instance; negative values are points for
	/// team -1 and positive values are points for team 1.
	/// </summary>
	static public int[] scores = new int[10];
	
	#endregion


	#region >>> Awake <<<
	/// <summary>
	/// Preset values stored under keys suffixed with the preset index override the inspector
	/// defaults, so with no saved prefs turns becomes 8 and rounds becomes 2.
	/// </summary>
	public void Awake() {
		
		//load the prefs
		int loadedPreset = PlayerPrefs.GetInt("lastUsedPreset", 0);
		turns = PlayerPrefs.GetInt("turns" + loadedPreset, 8);		
		rounds = PlayerPrefs.GetInt("rounds" + loadedPreset, 2);
		matchType = PlayerPrefs.GetInt("matchType" + loadedPreset, 0);
		
		// Only loads the clips from Resources when none was assigned in the inspector.
		if(!hitSound) hitSound = (AudioClip) Resources.Load("Sounds/hit", typeof(AudioClip));
		if(!grindSound) grindSound = (AudioClip) Resources.Load("Sounds/rockgrind", typeof(AudioClip));
		
		genuine = true;
		
		//setup for a tournament match
		if(PlayerPrefs.HasKey("Tournament")){
			// A tournament takes team names and flags from the two opponent slots stored by the
			// tournament scene.
			teamNames[0] = PlayerPrefs.GetString("TournamentSlotCountryName" + PlayerPrefs.GetInt("TournamentOponent1Slot"));
			teamNames[1] = PlayerPrefs.GetString("TournamentSlotCountryName" + PlayerPrefs.GetInt("TournamentOponent2Slot"));
			
			teamFlag[0] = LoadFlag(PlayerPrefs.GetString("TournamentSlotCountry" + PlayerPrefs.GetInt("TournamentOponent1Slot"))) as Texture2D;
			teamFlag[1] = LoadFlag(PlayerPrefs.GetString("TournamentSlotCountry" + PlayerPrefs.GetInt("TournamentOponent2Slot"))) as Texture2D;	
			
			//check if one of the teams is a human player
			if(PlayerPrefs.GetInt("TournamentSlotState" + PlayerPrefs.GetInt("TournamentOponent1Slot")) == 2 &&
			PlayerPrefs.GetInt("TournamentSlotState" + PlayerPrefs.GetInt("TournamentOponent2Slot")) != 2)
			{
				// Only the first slot has state 2, so the match becomes single-player with AITeam
				// set to -1; with both or neither slot at state 2 it is player versus player.
				matchType = 1;
				AITeam = -1;
			}
			else if(PlayerPrefs.GetInt("TournamentSlotState" + PlayerPrefs.GetInt("TournamentOponent1Slot")) != 2 &&
			PlayerPrefs.GetInt("TournamentSlotState" + PlayerPrefs.GetInt("TournamentOponent2Slot")) == 2)
			{
				matchType = 1;
				AITeam = 1;
			}
			else
				matchType = 0;
					
					
			// Creates the intro flag display at runtime and wires it to this script and to a
			// DestroyOnTouch that targets it.
			GameObject introFlags = new GameObject("IntroFlags");
			IntroFlags introFlagsScript = (IntroFlags) introFlags.AddComponent("IntroFlags");
			introFlagsScript.GameControlScript = this;
			DestroyOnTouch destroyOnTouch = (DestroyOnTouch) introFlags.AddComponent("DestroyOnTouch");
			destroyOnTouch.target = introFlagsScript;
			
		}

		//if the game should be auto continued
		if(PlayerPrefs.HasKey("AS_available")){
			// A pending autosave overrides any match type chosen above.
			matchType = PlayerPrefs.GetInt("AS_matchType");
		}
		
		//is this a single player match?
		if(matchType == 1){
			// A missing AI prefab falls back to player versus player instead of leaving AI null
			// for the AI branches in FixedUpdate.
			GameObject AI_prefab = (GameObject) Resources.Load("AI");
				if(AI_prefab){		
					GameObject AI_object = (GameObject) Instantiate(AI_prefab);
					AI = (AI) AI_object.GetComponent("AI");		
				} else {
					print("Error: AI couldn't be loaded! Switching to PvP!");
					matchType = 0;
				}
		}
	}
	#endregion

	#region >>> Initialize Game <<<
	/// <summary>
	/// Runs as a coroutine after Awake, so matchType and the AI are already set before autosave
	/// data is applied here.
	/// </summary>
	public IEnumerator Start () {

		housePos = house.transform.position;
		
		GameObject cameraController = GameObject.Find("Main Camera");
		camScript = (TiltOrbit) cameraController.GetComponent("TiltOrbit");
		
		waiting = true;
		
		// Sized to the configured rounds; AutoSaveLoadAll replaces it with one sized to the saved
		// round count.
		scores = new int[rounds];
		currentRound = 0;

		//load the game
		if(PlayerPrefs.HasKey("AS_available")){
			// Yielding the returned bool only defers the rest of Start by a frame; the load itself
			// is synchronous.
			yield return AutoSaveLoadAll ();
		} else {
			AutoSaveDeleteAll ();
		}
		
		// Maps the turns per round to the number of opening turns with FGZ protection, e.g. 8
		// turns gives 2 protected turns; any value not listed disables it.
		switch(turns){
			case 6:
				FGZTurnLimit = 1;
				break;
			case 8:
				FGZTurnLimit = 2;
				break;
			case 10:
				FGZTurnLimit = 2;
				break;
			case 12:
				FGZTurnLimit = 3;
				break;
			case 14:
				FGZTurnLimit = 3;
				break;
			case 16:
				FGZTurnLimit = 4;
				break;
			default:
				FGZTurnLimit = 0;
				break;
		}

		yield return GUI_HUD.NewRound(currentRound, rounds, scores);
	}
	
	/// <summary>
	/// Returns a boxed false when the texture is missing, so callers that cast with "as Texture2D"
	/// receive null.
	/// </summary>
	public object LoadFlag(string cc){
		Texture2D returnValue = Resources.Load("flags/"+cc, typeof(Texture2D)) as Texture2D;
		if(returnValue)
			return returnValue;
		else
			return false;
	}
	#endregion




	#region >>> AutoSave Saving <<<
	
	/// <summary>
	/// Called from PrepareForNewRound with currentRound not yet incremented, so the stored round is
	/// the one just finished.
	/// </summary>
	public void AutoSaveSaveAll(){
		print ("AutoSave: Saving All!");
		PlayerPrefs.SetInt("AS_available", 1);		
		PlayerPrefs.SetInt("AS_loadedLevel", Application.loadedLevel);
		PlayerPrefs.SetInt("AS_matchType", matchType);
		PlayerPrefs.SetInt("AS_rounds", rounds);
		PlayerPrefs.SetInt("AS_currentRound", currentRound);
		PlayerPrefs.SetInt("AS_turns", turns);
		PlayerPrefs.SetInt("AS_AITeam", AITeam);
		PlayerPrefs.SetInt("AS_whosTurn", whosTurn);
		
		
		// Both branches store scores[i]; only the nonzero branch logs it. Writes indices 0 through
		// currentRound, so currentRound must be below scores.Length.
		for(int i = 0; i <= currentRound; i++){
			if(scores[i] != 0){
				PlayerPrefs.SetInt("AS_scores" + i, scores[i]);
					print ("AS: Saving scores[" + i + "] = " + scores[i]);
			} else {
				PlayerPrefs.SetInt("AS_scores" + i, 0);
			}
		}
	}
	#endregion

	#region >>> AutoSave Loading <<<
	
	/// <summary>
	/// Restores the fields written by AutoSaveSaveAll; it does not reload rock positions.
	/// </summary>
	public bool AutoSaveLoadAll(){

		print ("AutoSave: Loading Save!");
		matchType = PlayerPrefs.GetInt("AS_matchType");
		rounds = PlayerPrefs.GetInt("AS_rounds");
		// Resumes with the round after the saved one; e.g. a save taken after round 0 resumes at
		// round 1.
		currentRound = PlayerPrefs.GetInt("AS_currentRound") + 1;
		turns = PlayerPrefs.GetInt("AS_turns");
		AITeam = PlayerPrefs.GetInt("AS_AITeam");
		whosTurn = PlayerPrefs.GetInt("AS_whosTurn");
		
		scores = new int[rounds];
		for(int i = 0; i < rounds; i++){
			// A missing key falls back to the new array's value, which is 0.
			scores[i] = PlayerPrefs.GetInt("AS_scores" + i, scores[i]);
				print ("AS: Loading scores[" + i + "] = " + scores[i]);
		}
		return true;
	}
	#endregion

	#region >>> AutoSave Deleting <<<
	//deletes all saved values which have been created for AutoSave
	
	public void AutoSaveDeleteAll(){
		// Clears every key written by AutoSaveSaveAll; score keys are removed for indices 0 to 16.
		print ("AutoSave: Deleting Save!");
		PlayerPrefs.DeleteKey("AS_available");
		PlayerPrefs.DeleteKey("AS_loadedLevel");
		PlayerPrefs.DeleteKey("AS_matchType");
		PlayerPrefs.DeleteKey("AS_rounds");
		PlayerPrefs.DeleteKey("AS_currentRound");
		PlayerPrefs.DeleteKey("AS_turns");
		PlayerPrefs.DeleteKey("AS_AITeam");
		PlayerPrefs.DeleteKey("AS_whosTurn");
		
		for(int i = 0; i <= 16; i++){
			if(PlayerPrefs.HasKey("AS_scores" + i)){
				PlayerPrefs.DeleteKey("AS_scores" + i);
			}
		}
	}
	#endregion




	#region >>> Spawn Rock <<<

		// Spawn new rock
		public void SpawnRock(int team) {
			
			// Maps team -1 to prefab index 0 and team 1 to index 1, then back; a passed 0 is
			// treated as team -1 as well.
			if(team == -1) team = 0;
	
			// The rock is stored at slot currentTurn, so slots fill in throw order from 0 within a
			// round.
			rocks[currentTurn] = (GameObject) Instantiate(teamRockModel[team], spawnPoint.position, Quaternion.identity);
			rocksStats[currentTurn] = (rockStats) rocks[currentTurn].transform.Find("rock").GetComponent("rockStats");
			if(team == 0) team = -1;
			rocksStats[currentTurn].team = team;
			rocksStats[currentTurn].rockID = currentTurn;
		}
		#endregion

		#region >>> Spawn AimAndShoot <<<

		// Spawn the aim and shoot script below the target rock
		public void SpawnAimShootScriptOn(Transform targetRock) {
			
			// The tag marks the rock as the one being thrown before its aim controller is
			// attached.
			targetRock.tag = "ActiveRock";
			
			// Placed 0.3 units below the rock and parented to this object so it sits under the
			// rock in the hierarchy.
			GameObject newPrefab = (GameObject) Instantiate(aimAndShootPrefab, targetRock.position + new Vector3(0, -0.3f, 0), Quaternion.identity);
			newPrefab.transform.parent = transform;
			
			// Pass the activeRock to it so it knows where to position itself
			addForceOnTouch aimAndShoot = (addForceOnTouch) newPrefab.GetComponent("addForceOnTouch");
			aimAndShoot.activeRock = targetRock;
			
			// On the AI's turn the AI receives the aim controller so it can drive the shot itself.
			if(matchType == 1 && whosTurn == AITeam){
				AI.addForceOnTouch = aimAndShoot;
			}
			
			// Set Camera
			camScript.target = targetRock;
			// A close fixed camera on the new rock for aiming.
			camScript.distanceCurrent = 2f;
			camScript.x = 90;
			camScript.@fixed = true;
		}
		#endregion


	#region >>> Next Phase <<<
		/// <summary>
		/// Advances the state machine one phase; used to leave phases that only wait.
		/// </summary>
		public void nextPhase() {
			turnPhase += 1;
		}
		
		// Move to next turn Phase in in SEC
		public IEnumerator nextPhaseInSec(float seconds) {
			yield return new WaitForSeconds(seconds);
			nextPhase();
		}
		#endregion


	#region >>> Set Camera Target <<<
		
		/// <summary>
		/// Pulls the camera out first and assigns the target after a short 0.02-second wait.
		/// </summary>
		public IEnumerator SetCameraTarget(Transform target) {
			camScript.distanceCurrent = 6f;
			camScript.x = 90;
			yield return new WaitForSeconds(0.02f);
			camScript.target = target;
			camScript.@fixed = true;
		}
		#endregion


	#region >>> FGZ Fault <<<
		
		/// <summary>
		/// Removes the current rock and puts every earlier rock back where it was at the start of
		/// this turn, using the snapshot taken in phase 0.
		/// </summary>
		public void FGZFault() {
			waiting = true;
			Destroy(broomingController);
			
			// Assumes rocks[currentTurn] exists; only the rock child and its rockStats are
			// checked.
			Transform currentRock = rocks[currentTurn].transform.Find("rock");
			rockStats currentRockStats;
			
			if(currentRock){
				currentRockStats = (rockStats) currentRock.GetComponent("rockStats");
				if(currentRockStats){
					currentRockStats.DestroyRock();
				}
			}
			
		
			Instantiate(GUI_FGZInfo, transform.position, Quaternion.identity);
			
			// Relies on tempRockPosArray holding one entry per earlier slot, which phase 0 fills
			// while currentTurn is below FGZTurnLimit.
			for(int i = 0; i < currentTurn; i++){
				if(rocks[i]){
				Transform rockChild = rocks[i].transform.Find("rock");
				
				if(rockChild){
				rockStats rockStats = rocksStats[i];
				
					if(rockStats){
						Vector3 rockPos = (Vector3) tempRockPosArray[i];
						// Restored 0.1 units below the saved position with zero velocity, so the
						// rock does not keep sliding.
						rockChild.transform.position = rockPos - Vector3.up* 0.1f;
						rockChild.rigidbody.velocity = Vector3.zero;
						rocksStats[i].inTheGame = true;
						
						// Otherwise they're not in the house anymore
						if((bool) tempRockInTheHouse[i]) rocksStats[i].inTheHouse = true;
					}
				}
				}			
			}
		}
		#endregion


	#region >>> Load next Round <<<
		
		/// <summary>
		/// Runs in phase 6: autosaves, records the surviving rocks, destroys all of them and resets
		/// turn state for the next round.
		/// </summary>
		public void PrepareForNewRound() {
			
			// Skipped when no turn has been played, so an empty round is not saved.
			if(currentTurn > 0) AutoSaveSaveAll();
			
			// Save Rock position and team
			Transform rockChild;
			rockStats rockStats = null;
			

			
			foreach (GameObject rock in rocks) {
				if(rock){
					rockChild = rock.transform.Find("rock");
					rockStats = rockChild ? (rockStats) rockChild.GetComponent("rockStats") : null;
					if(rockStats && rockStats.inTheGame) {
					
					// Only rocks still in the game are recorded, each as a position relative to
					// the house with its round and team.
					rockPositions.Add(rockStats.returnRelativePosition(housePos));
					rockPositionsRound.Add(currentRound);
					rockPositionsTeam.Add(rockStats.team);
					}
				}
				Destroy(rock);
			}
			
			// Cache rock pos to pass to FGZ
			rockPositionsBuiltin = (Vector3[]) rockPositions.ToBuiltin(typeof(Vector3));
			
			// Converted to plain arrays after every round; each conversion includes the entries
			// from earlier rounds.
			rockPositionsRoundBuiltin = (int[]) rockPositionsRound.ToBuiltin(typeof(int));
			
			rockPositionsTeamBuiltin = (int[]) rockPositionsTeam.ToBuiltin(typeof(int));
			
			// Delete the rocks
			rocks = new GameObject[rocks.Length];
			// Both arrays are replaced so no slot refers to a destroyed rock.
			rocksStats = new rockStats[rocks.Length];

			// Prepare for next round
			currentTurn = 0;
			// Advances the round and restarts the state machine at the spawn phase.
			currentRound += 1;
			turnPhase = 0;
			GUI_HUD.NewRound(currentRound, rounds, scores);
		}
		#endregion


	#region >>> Main Function <<<
		 
		 
		/// <summary>
		/// Nothing happens while waiting is true; it is set true at start, on an FGZ fault and at
		/// the end of a round or match.
		/// </summary>
		public void FixedUpdate () {
			
			//waiting coroutine
			if(!waiting){
				
				// Each case either advances turnPhase itself or leaves it for an outside caller.
				switch (turnPhase) {
					// Spawning games pieces for this round
					case 0:
						turnPhase += 1;
						
						// The HUD shows turns counting from 1.
						GUI_HUD.NewTurn(currentTurn + 1, turns);
						
						//update all rocks of the previous turns
						for(int i = 0; i < currentTurn; i++) {
							if(rocksStats[i]){
								
								//destroy those which got hit out of the game
								if(!rocksStats[i].inTheGame) rocksStats[i].DestroyRock();
								
								//check for the FGZ protection and release it after the max ammount of turns
								if(currentTurn < FGZTurnLimit){
									// During the first FGZTurnLimit turns, protection follows
									// whether a rock is currently in the FGZ; after that it is
									// cleared on every rock.
									if(rocksStats[i].inTheFGZ) rocksStats[i].FGZProtected = true;
									if(!rocksStats[i].inTheFGZ) rocksStats[i].FGZProtected = false;
								} else {
									// From the turn index FGZTurnLimit on, every earlier rock
									// loses protection.
									rocksStats[i].FGZProtected = false;
								}
							}
						}
						
						//update the temporary save to predict the fgz
						if(currentTurn < FGZTurnLimit){
						// The snapshot is rebuilt each protected turn; rocks out of the game or
						// without a rock child store Vector3.zero so indices still line up with
						// rock slots.
						tempRockPosArray.Clear();
						tempRockInTheHouse.Clear();
						
						foreach (GameObject rock in rocks) {
						if(rock){
	
						bool inTheHouse = false;
						Transform child = rock.transform.Find("rock");
							if(child){
							rockStats rockStats = (rockStats) child.GetComponent("rockStats");
							
							if(rockStats && rockStats.inTheGame){
								tempRockPosArray.Add(child.transform.position);
								if(rockStats.inTheHouse == true) inTheHouse = true;
							} else {
								tempRockPosArray.Add(Vector3.zero);
							}
										
							} else {
								tempRockPosArray.Add(Vector3.zero);
							}
							// One house flag per non-null slot, matching tempRockPosArray entry
							// for entry.
							tempRockInTheHouse.Add(inTheHouse);
						}
						}

						
						tempRockPosArrayBuiltin = (Vector3[]) tempRockPosArray.ToBuiltin(typeof(Vector3));
						
						} else if (currentTurn <= FGZTurnLimit) {
						// Runs only on the turn where currentTurn equals FGZTurnLimit, clearing
						// the snapshot once protection ends.
						tempRockPosArray.Clear();
						tempRockInTheHouse.Clear();
						}
						
						
						
						// Spawn
						SpawnRock(whosTurn);
						
						// Spawn aim & shoot script ontop of the new rock
						SpawnAimShootScriptOn(rocks[currentTurn].transform.Find("rock"));
					break;
					
					// Aiming and selecting power
					case 1:
						
						// On the AI's turn the AI coroutine takes over the shot.
						if(matchType == 1 && whosTurn == AITeam){
							AI.StartCoroutine( AI.Play() );
							// Parks the state machine at -1, which no case handles, until
							// something sets the next phase.
							turnPhase = -1;
						}
						
					break;
					
					// Broom rock to target
					case 2:
						
						Transform currentRock = rocks[currentTurn].transform.Find("rock");
						
						// Spawn broomingController controller
						broomingController = (GameObject) Instantiate(broomingPrefab, Vector3.zero, Quaternion.identity);
						// A new brooming controller is created for each throw and destroyed once
						// the rocks stop or on an FGZ fault.
						broomingController.transform.parent = transform;
						broomCtrl = (BroomingControlScript) broomingController.GetComponent("BroomingControlScript");
						
						// Pass reference
						broomCtrl.activeRockRB = currentRock.rigidbody;
						
						if(matchType == 1 && whosTurn == AITeam){
							broomCtrl.AIControlled = true;
						}
						
						// The brooming controller receives the rock's rigidbody and curling script
						// to act on.
						broomCtrl.curlingScript = (curlingScript) currentRock.GetComponent("curlingScript");
						
						// Switch to Free Camera
						camScript.@fixed = false;
						
						turnPhase += 1;
					break;
					
					// Wait for rock to stop
					case 3:
						// If last shot was 2 secs ago
						if(Time.time > (timeStamp + timeStep)) {
						
							//calculate the number of moving rocks
							movingRocksNum = 0;
							// Scans slots from the current rock down and stops at the first moving
							// one, so movingRocksNum is only ever 0 or 1.
							for(int i = currentTurn; i >= 0; i--) {
								if(rocksStats[i]){
									rocksStats[i].CheckIfMoving();
									if(rocksStats[i].isMoving){
										movingRocksNum += 1;
										break;
									}
								}
							}
								
							//all rocks stopped
							if (movingRocksNum == 0) {
							
								// Moves to phase 4, which does nothing, so the
								// WaitForTimeoutOrInput component added below is left to resume
								// the turn.
								turnPhase += 1;
								
								// Keep the camera free
								camScript.@fixed = false;
								
								// Spawn WaitForTimeoutOrInput
								WaitForTimeoutOrInput observer = (WaitForTimeoutOrInput) gameObject.AddComponent(typeof(WaitForTimeoutOrInput));
								observer.GameControlScript = this;
								observer.GUI_HUD = GUI_HUD;
								// Gives the player a 2-second wait before the next step.
								observer.waitTime = 2;
								
								// Destroy broomingController
								Destroy(broomingController);
								

								// The thrown rock is tagged for its team once it stops: whosTurn
								// -1 gives RockTeam1, any other value RockTeam2.
								string tagname = string.Empty;
								if(whosTurn == -1) { 
									tagname = "RockTeam1";
								} else
									tagname = "RockTeam2";
								
								if(rocks[currentTurn].transform.Find("rock"))
									rocks[currentTurn].transform.Find("rock").tag = tagname;
							}
							
							timeStamp = Time.time;
						}
					
					break;
					
					// Waiting to prepare next rock
					case 4:
						// Idle phase: returns without changing anything until turnPhase is set
						// from outside.
						return;
					
					// Start over for new curlers
					case 5:
						
						// A placeholder; both branches below set the real next phase.
						turnPhase = -1;
					
						// Scores the house after every turn and overwrites scores[currentRound],
						// so the value after the last turn is the round's result.
						UnityScript.Lang.Array distanceTeam1 = new UnityScript.Lang.Array();
						UnityScript.Lang.Array distanceTeam2 = new UnityScript.Lang.Array();
						
						// Count and mearsure distance
						foreach (rockStats rs in rocksStats) {
							if(rs && rs.inTheHouse) {
								float dist = rs.returnDistance(housePos);
								
								if(rs.team == -1)
									distanceTeam1.Push(dist);
								else
									distanceTeam2.Push(dist);
							}
						}
						 
						// Sorted ascending, so index 0 is each team's closest rock.
						if(distanceTeam1.length > 0) distanceTeam1.Sort();
						if(distanceTeam2.length > 0) distanceTeam2.Sort();
						
						float[] Builtin_DistanceTeam1;
						float[] Builtin_DistanceTeam2;
						Builtin_DistanceTeam1 = (float[]) distanceTeam1.ToBuiltin(typeof(float));
						Builtin_DistanceTeam2 = (float[]) distanceTeam2.ToBuiltin(typeof(float));
						
						// No one in the house, next curler
						if (distanceTeam1.length == 0 && distanceTeam2.length == 0) {
							// Only rocks flagged inTheHouse count, so a round with none of them
							// scores 0.
							scores[currentRound] = 0;
						// If only team1 is in the house, score -x.
						} else if (distanceTeam1.length > 0 && distanceTeam2.length == 0) {
							// Team -1 scores as negative values, e.g. three team-one rocks alone
							// in the house give -3.
							scores[currentRound] = -distanceTeam1.length;
						// If only team2 is in the house, score +x.
						} else if (distanceTeam1.length == 0 && distanceTeam2.length > 0) {
							scores[currentRound] = distanceTeam2.length;
						// If both teams are in the house, df comparison
						} else {
							int score = 0;
							// The team with the closest rock scores one point per rock nearer than
							// the opponent's closest. Example: team one at 0.5 and 1.2, team two
							// at 0.8 gives -1.
							if(Builtin_DistanceTeam1[0] < Builtin_DistanceTeam2[0]) {
								score = 0;
								foreach (float dist in Builtin_DistanceTeam1) {
									if(dist < Builtin_DistanceTeam2[0]) score += 1;
								}
								scores[currentRound] = -score;
							
							}  else if (Builtin_DistanceTeam2[0] < Builtin_DistanceTeam1[0]) {
							   
								score = 0;
								foreach (float dist in Builtin_DistanceTeam2) {
									if(dist < Builtin_DistanceTeam1[0]) score += 1;
								}
								// If both closest distances are exactly equal, neither branch runs
								// and the round score keeps its earlier value.
								scores[currentRound] = score;
							}
						}
						
						// Who's turn is it on next new round?
						if (currentTurn + 1 >= turns) {
						
							// The team that scored takes the first throw next round; a 0 score
							// flips whosTurn.
							if(scores[currentRound] == 0) whosTurn *= -1;
							else if (scores[currentRound] < 0) whosTurn = -1;
							else if (scores[currentRound] > 0) whosTurn = 1;
							
							
							// If rounds have been reached, reset
							if (currentRound + 1 >= rounds) {
								
								// Calculate who won
								int winTeam1 = 0;
								int winTeam2 = 0;
								
								// Adds up negative scores for team one and positive scores for
								// team two.
								foreach (int score in scores) {
									if(score < 0) winTeam1 -= score;
									else 		winTeam2 += score;
								}
								
								finalScore[0] = winTeam1;
								finalScore[1] = winTeam2;
								
								if(winTeam1 == winTeam2) {
									// A tied match gets one extra round: scores is copied into an
									// array one longer and play continues.
									rounds += 1;
									int[] arr = new int[rounds];
									
									for(int i = 0; i < scores.Length; i++){
										arr[i] = scores[i];
									}
									
									scores = arr;
									turnPhase = 6;
									
								} else {
									// A decided match shows the final result and goes to phase 7.
									GUI_HUD.SetStatusText("Final Result: "+winTeam1+" - "+winTeam2, 0);
									GUI_HUD.NewRound(currentRound, rounds, scores);
									turnPhase = 7;
								}
								
							} else {
								turnPhase = 6;
							}
							
							// Points the free camera at theButton and stops the state machine
							// while the round result component is shown.
							camScript.target = theButton;
							camScript.distanceCurrent = 6f;
							camScript.x = 270;
							camScript.@fixed = false;
							waiting = true;
							GUI_HUD.gameObject.AddComponent("GUI_ShowRoundResult");
							
						} else {
							// Turns remain: the next slot is used and the other team throws.
							currentTurn += 1;
							
							whosTurn *= -1;
					
							turnPhase = 0;
							
							if(!genuine && PlayerPrefs.GetInt("launchCount") > 3){
								
								if((currentTurn -1) > turns*0.5f || currentRound > 1){
									print("Please buy the full version!");
									Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8");
								}
							}
								
						}
					
					break;
					
					// Prepare for next round
					case 6:
						// Runs PrepareForNewRound, which leaves turnPhase at 0 so the next
						// FixedUpdate starts the new round.
						PrepareForNewRound();
					break;
					
					case 7:
						// The match is over, so the autosave is removed and waiting stops this
						// phase from running again.
						AutoSaveDeleteAll();
						waiting = true;
						StartCoroutine(ReturnToMainMenu());
						currentTurn += 1;
					break;
				}
			}
		}

		#endregion


	#region >>> Return to main menu <<<
		
		/// <summary>
		/// Fades the screen, writes tournament results back to the opponent slots if this was a
		/// tournament match, then loads the next scene.
		/// </summary>
		public IEnumerator ReturnToMainMenu() {
			
			// Screen Fade
			FadeFromBlackAndDestroyGameObject fadeOut = (FadeFromBlackAndDestroyGameObject) gameObject.AddComponent("FadeFromBlackAndDestroyGameObject");
			
			// Fades from transparent to fully opaque over 0.9 seconds and holds opaque, so the
			// scene change happens behind a black screen.
			fadeOut.startOpacity = 0f;
			fadeOut.waitOpacity = 1f;
			fadeOut.endOpacity = 1f;
			fadeOut.lengthInSec = 0.9f;
			
			fadeOut.lengthWait = 2;
			fadeOut.lengthOutSec = 0;

			// Waits 1 second, just longer than the 0.9-second fade, before leaving the scene.
			yield return new WaitForSeconds(1.0f);

			// Load game menu
			
			if(PlayerPrefs.HasKey("Tournament")) {
				// finalScore[0] is team -1's total and finalScore[1] is team 1's, matching
				// opponent slots 1 and 2.
				PlayerPrefs.SetInt("TournamentSlotScore" + PlayerPrefs.GetInt("TournamentOponent1Slot"), finalScore[0]);
				PlayerPrefs.SetInt("TournamentSlotScore" + PlayerPrefs.GetInt("TournamentOponent2Slot"), finalScore[1]);
				
				Application.LoadLevel("curling_tournament");
			}
			else
				Application.LoadLevel("curling_mainMenu");
		}
		#endregion


}
