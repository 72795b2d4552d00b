/*
 * A touch menu for setting up a custom curling match, where the player picks a preset slot, venue,
 * match type, rounds and turns, then starts the matching scene. The four preset slots are stored
 * in PlayerPrefs under keys formed as name plus slot number, and are written with defaults on the
 * very first run. Update reads the pointer, turns drags and taps into field values, and eases the
 * venue and match-type carousels toward their selected pages. OnGUI draws everything in a fixed
 * 320x480 layout and sets playButtonState, which Update then turns into the SwitchToGame
 * coroutine. Disabling the component writes the current values back to the active slot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUICustomMatchMenu : MonoBehaviour 
{
	public GameObject mainMenu;
	public GUISkin mySkin;
	
	/// <summary>
	/// Index of the preset slot whose values are being edited; Start loads it from "lastUsedPreset"
	/// and OnDisable saves it there.
	/// </summary>
	public int activePreset = 0;
	public int venue = 0;
	public bool venueLocked = false;
	public bool randomVenue = false;
	public int matchType = 0;
	public bool matchTypeLocked = false;
	public bool randomMatchType = false;
	public int rounds = 2;
	public bool roundsLocked = false;
	public bool randomRounds = false;
	public int turns = 8;
	public bool turnsLocked = false;
	public bool randomTurns = false;
	public int ruleset = 1;
	public bool rulesetLocked = false;
	public bool randomRuleset = false;
	 
	public Texture2D backgroundImage;
	/// <summary>
	/// One 320-pixel page per venue; its Length is the upper bound when tapping or swiping through
	/// venues.
	/// </summary>
	public Texture2D[] gfxVenues;
	public Texture2D[] gfxMatchType;
	public Texture2D[] gfxPresetMenu;
	public Texture2D buttonGfx;
	
	private Camera[] cameras;
		
	public GUIStyle style;
	
	private Rect rectMainMenu = new Rect(0,431,40,48);
	private Rect rectMenu01 = new Rect(62,421,73,58);
	private Rect rectMenu02 = new Rect(135,421,46,58);
	private Rect rectMenu03 = new Rect(181,421,48,58);
	private Rect rectMenu04 = new Rect(229,421,63,58);
	
	/// <summary>
	/// These hit rects are in Input.mousePosition space, whose origin is the bottom-left corner, so
	/// they mirror the top-left OnGUI drawing; e.g. the venue strip drawn at y 59 with height 223
	/// ends 480-282 = 198 pixels above the bottom, close to this rect's y of 197.
	/// </summary>
	private Rect rectVenue = new Rect(0, 197, 320, 222);
	private Rect rectMatchType = new Rect(0, 140, 320, 57);
	private Rect rectAllRounds = new Rect(0, 81, 150, 61);
	private Rect rectRounds = new Rect(31, 81, 94, 61);
	private Rect rectRoundsMin = new Rect(0, 81, 30, 61);
	private Rect rectRoundsMax = new Rect(127, 81, 20, 61);
	private Rect rectAllTurns = new Rect(191, 81, 150, 61);
	private Rect rectTurns = new Rect(191, 81, 98, 61);
	private Rect rectTurnsMin = new Rect(163, 81, 28, 61);
	private Rect rectTurnsMax = new Rect(290, 81, 30, 61);
	
	private Rect rectPlayButton = new Rect(34, 9, 253, 58);
	/// <summary>
	/// Update turns state 2 into 3 after starting the game, so SwitchToGame starts only once and
	/// the pressed image stays drawn.
	/// </summary>
	private int playButtonState = 0;//0 = not Pressed, 1 = Pressed this Frame, 2 = Play
	
	private int[] fingerStartArea = new int[5];
	
	//Vars Venue Scroll
	private float venueImageXPos = 0;
	/// <summary>
	/// Pointer x minus the carousel offset at touch-down, so the carousel follows the finger
	/// without jumping.
	/// </summary>
	private float venueImageXTouchStartPos = 0;
	
	private float venueLastXPos = 0;
	/// <summary>
	/// Shared with SmoothDamp as its velocity; a swipe release seeds it so the snap keeps the
	/// swipe's momentum.
	/// </summary>
	private float xVelocity = 0f;
	
	//Vars MatchType Scroll
	private float matchTypeImageXPos = 0;
	private float matchTypeImageXPosFloat = 0;
	private float matchTypeImageXTouchStartPos = 0;
	
	private float matchTypeLastXPos = 0;
	private float matchTypeXVelocity = 0f;
	
	/// <summary>
	/// Touch-down point shared by both carousels, used to tell a tap (under 5 pixels of movement)
	/// from a drag.
	/// </summary>
	private Vector2 mStartPos = Vector2.zero;
	
	/*------------------------------------------*/
	/* Presets                                  */
	/*------------------------------------------*/

	public int LoadPreset ( string presetKey , int presetID )
	{
		// Keys are the name with the slot appended, e.g. "venue" and 2 give "venue2"; a missing
		// key reads as 0.
		return PlayerPrefs.GetInt ( presetKey + presetID , 0 );
	}
	
	public void SavePreset ( string presetKey , int presetID , int presetValue )
	{
		PlayerPrefs.SetInt ( presetKey + presetID , presetValue );
	}
	
	public void InitializePresets ()
	{
		//Preset_01
		SavePreset ( "venue" , 0 , 5 );
		SavePreset ( "matchType" , 0, 1 );
		SavePreset ( "turns" , 0 , 12 );
		SavePreset ( "rounds" , 0 , 2 );
		//Preset_02
		SavePreset ( "venue" , 1 , 0 );
		SavePreset ( "matchType" , 1, 0 );
		SavePreset ( "turns" , 1 , 16 );
		SavePreset ( "rounds" , 1 , 8 );
		//Preset_03
		SavePreset ( "venue" , 2 , 0 );
		SavePreset ( "matchType" , 2 , 0 );
		SavePreset ( "turns" , 2 , 8 );
		SavePreset ( "rounds" , 2 , 4 );
		//Preset_04
		SavePreset ( "venue" , 3 , 0 );
		SavePreset ( "matchType" , 3 , 0 );
		SavePreset ( "turns" , 3 , 8 );
		SavePreset ( "rounds" , 3 , 1 );
		
		// Start checks this flag, so the defaults above are written once and later edits are not
		// overwritten.
		PlayerPrefs.SetInt ( "notTheFirstTime" , 1);//Just for the first time
	}
	
	/*------------------------------------------*/
	/*Custom Matches                            */
	/*------------------------------------------*/
	
	public void Start()
	{
		int notTheFirstTime = PlayerPrefs.GetInt ( "notTheFirstTime" , 0 );
		
		if ( notTheFirstTime == 0 )
		{
			InitializePresets ();
		}
		
		// A slot number outside 0 to 3 would load all zeros, because LoadPreset falls back to 0.
		activePreset = PlayerPrefs.GetInt ( "lastUsedPreset" , 0 );//Update GUI ONLY
		
		//Temp fix
		if(activePreset == 3)
		{
			// A stored slot of 3 is opened as slot 0 instead.
			activePreset = 0;
		}
		
		venue = LoadPreset ( "venue" , activePreset );
		matchType = LoadPreset ( "matchType" , activePreset );
		turns = LoadPreset ( "turns" , activePreset );
		rounds = LoadPreset ( "rounds" , activePreset );
		
		//Adjust Rects for iPhone5
		if(Screen.height > 480 || Screen.width > 320)
		{
			rectMainMenu = AdjustRect(rectMainMenu);
			rectMenu01 = AdjustRect(rectMenu01);
			rectMenu02 = AdjustRect(rectMenu02);
			rectMenu03 = AdjustRect(rectMenu03);
			rectMenu04 = AdjustRect(rectMenu04);
			rectVenue = AdjustRect(rectVenue);
			rectVenue.x = 0;
			rectVenue.width = Screen.width;
			rectMatchType = AdjustRect(rectMatchType);
			rectMatchType.x = 0;
			rectMatchType.width = Screen.width;
			rectAllRounds = AdjustRect(rectAllRounds);
			rectRounds = AdjustRect(rectRounds);
			rectRoundsMin = AdjustRect(rectRoundsMin);
			rectRoundsMax = AdjustRect(rectRoundsMax);
			rectAllTurns = AdjustRect(rectAllTurns);
			rectTurns = AdjustRect(rectTurns);
			rectTurnsMin = AdjustRect(rectTurnsMin);
			rectTurnsMax = AdjustRect(rectTurnsMax);
		}
		
	}
	
	public Rect AdjustRect(Rect inputRect)
	{
		// Centers the 320x480 base layout on a larger screen; e.g. on 640x1136 the offset is
		// 320-160 = 160 in x and 568-240 = 328 in y.
		inputRect = new Rect(Screen.width * 0.5f - 160 + inputRect.x , Screen.height * 0.5f - 240 + inputRect.y , inputRect.width , inputRect.height);
		return inputRect;
	}
	
	public void SpawnFade( GameObject target , bool destroyGameObjectOrNot ,  float lengthIn , float lengthOut)
	{
		// Adds a new fade component to target on every call, with the in and out lengths taken
		// from the arguments.
		FadeFromBlackAndDestroyGameObject fade = target.AddComponent<FadeFromBlackAndDestroyGameObject>();
		
		fade .startOpacity  = 0;
		fade .waitOpacity   = 1;
		fade .endOpacity    = 0;
		fade .lengthInSec   = lengthIn;
		fade .lengthWait    = 0.1f;
		fade .lengthOutSec  = lengthOut;
		fade .destroyGameObject  = destroyGameObjectOrNot;
	}
	
	
	
	public IEnumerator SwitchToGame()
	{
		print ( "Start Game: " + matchType);
		
		//FADE MUSIC OUT
		MusicController.instance.StartCoroutine( MusicController.instance.FadeOutMusic( 0.9f ) );
		
		//STARTS FADE OUT BEFORE SWITCHING IF SOUND REALLY CATCHED :D
		SpawnFade ( gameObject , true , 1 , 1 );
		
		// Waits slightly longer than the 1-second fade so the fade finishes before a scene loads.
		yield return new WaitForSeconds(1.2f);//MIND THE .2 SECONDS TO LITTLE FADE OUT TIME ON HALF FINISHED GAMES
		
		if(matchType == 2)
		{
			print ("Tournament");
			//Put venueID of the first stage in Player Prefs for LoadLevel of the first Stage
			PlayerPrefs.SetInt ( "Tournament" , venue );
			
			//If Tournament starts at random stage, make it -1 so loadlevel will randomly decide the start stage
			if ( randomVenue == true )
			{
				PlayerPrefs.SetInt ( "Tournament" , -1 );
			}
			
			Application.LoadLevel ( "curling_tournament" );
		}
		
		//remove Tournament Data Payloads
		else
		{
			// DeleteTournamentData is expected to remove itself when done; the loop yields each
			// frame until Unity's destroyed-object check makes the reference false.
			MonoBehaviour deleteTournamentData = gameObject.AddComponent<DeleteTournamentData>();
			while(deleteTournamentData)
			{
				yield return null;
			}
			
			PlayerPrefs.DeleteKey( "AS_available" );
			
			//Generate Random Venue
			if(randomVenue == true)
			{
				// Integer Random.Range excludes its upper bound, so this picks one of venues 1 to
				// 5; venue 0 is the random choice itself.
				venue = UnityEngine.Random.Range(1, 6);
			}
			
			//Check which curling hall to load
			
			if ( venue == 1 )
			{
				Application.LoadLevel ( "curling_scotland" );
			}
			else if ( venue == 2 )
			{
				Application.LoadLevel ( "curling_winnipeg" );
			}
			else if ( venue == 3 )
			{
				Application.LoadLevel ( "curling_venice" );
			}
			else if ( venue == 4 )
			{
				Application.LoadLevel ( "curling_bygdoy" );
			}
			else if ( venue == 5 )
			{
				Application.LoadLevel ( "curling_apollo" );
			}
			
			//the preset keeps its random venue
			if(randomVenue == true)
			{
				// Restores 0 so that the saved preset still means random venue rather than the
				// venue just rolled.
				venue = 0;
			}
		}
		
		yield return null;
	}
	
	public IEnumerator SwitchToMainMenu()
	{
		SpawnFade ( gameObject , false , 1 , 0 );
		
		yield return new WaitForSeconds(1);
		
		// Deactivating this object afterwards runs OnDisable, which saves the current slot and
		// last-used preset.
		mainMenu .active = true;
		SpawnFade ( mainMenu , false , 0 , 1 );
		gameObject.active = false;
		
		yield return null;
	}
	
	/// <summary>
	/// The argument must be a boxed int, because the unboxing cast below throws for any other type.
	/// </summary>
	public void ChangePresets(object newPresetID)
	{
		//UPDATE AudioController if is in scene
		if ( AudioController.instance )
			AudioController.instance.PlaySound(0);
		
		//SAVE CURRENT PRESET DATA
		SavePreset ( "venue" , activePreset , venue );
		// Values are written to the old slot before activePreset changes, so edits are kept;
		// passing the current slot just saves and reloads it.
		SavePreset ( "matchType" , activePreset , matchType );
		SavePreset ( "turns" , activePreset , turns );
		SavePreset ( "rounds" , activePreset , rounds );
		
		//ASSIGN NEW PRESET & LOAD
		activePreset = (int)newPresetID;
		venue = LoadPreset ( "venue" , activePreset );
		matchType = LoadPreset ( "matchType" , activePreset );
		turns = LoadPreset ( "turns" , activePreset );
		rounds = LoadPreset ( "rounds" , activePreset );
	}
	
		
	public void Update()
	{
		bool venueHit = false;
		bool matchTypeHit = false;
		
		//Update playButtonPush
		//------------------------------------------------
		if(playButtonState == 1){playButtonState = 0;}
		
		//Set Touch
		//------------------------------------------------
		Vector2 pointer = Input.mousePosition;
		//------------------------------------------
		// Input: WAITING
		//------------------------------------------
		if ( Input.GetMouseButton ( 0 ) || Input.GetMouseButtonUp( 0 ) )
		{
			if(rectRounds.Contains(pointer))
			{
				// Maps the x position across the bar onto 1 to 8; e.g. x 78 in rect x 31 width 94
				// gives 0.5, Lerp gives 4.5, and RoundToInt rounds halves to even, giving 4.
				rounds = Mathf.RoundToInt( Mathf.Lerp( 1 , 8 , ( pointer.x - rectRounds.x )*( 1 / rectRounds.width ) ) );
			}
			else if(rectRoundsMin.Contains(pointer))
			{
				rounds = 1;
			}
			else if(rectRoundsMax.Contains(pointer))
			{
				rounds = 8;
			}
				
			if(rectTurns.Contains(pointer))
			{
				// Same 1 to 8 mapping doubled, so turns are always even from 2 to 16.
				turns = Mathf.RoundToInt( Mathf.Lerp( 1 , 8 , ( pointer.x - rectTurns.x )*( 1 / rectTurns.width ) ) ) * 2;
			}
			else if(rectTurnsMin.Contains(pointer))
			{
				turns = 2;
			}
			else if(rectTurnsMax.Contains(pointer))
			{
				turns = 16;
			}	
				
			if(rectVenue.Contains(pointer))
			{
				venueHit = true;
				if(Input.GetMouseButtonDown(0))
				{
					mStartPos = pointer;
					// Captured only on the frame the button goes down; later frames reuse it while
					// the finger stays in the strip.
					venueImageXTouchStartPos = pointer.x - venueImageXPos;
				}
				
				//move menu with the touch
				venueImageXPos = pointer.x - venueImageXTouchStartPos; 
				
				//do this when you release your finger
				if(Input.GetMouseButtonUp(0))
				{
					if((pointer - mStartPos).sqrMagnitude < 25)
					{
						// A tap on the left half steps back and one on the right half steps
						// forward, clamped to the available pages.
						if(pointer.x < Screen.width * 0.5f)
						{
							venue--;
							if(venue < 0)
							{
								venue = 0;
							}
						}
						else 
						{
							venue++;
							if(venue >= gfxVenues.Length)
							{
								venue = gfxVenues.Length-1;
							}
						}
					}
					else
					{
						// Integer division truncates toward zero, so only whole 320-pixel pages of
						// drag shift the index; e.g. venue 1 at x -400 gives -80, so venue stays
						// 1.
						int clickOffsetX = (int)(venueImageXPos + 320 * venue);
						
						venue -= (clickOffsetX / 320);
						
						// The leftover offset past 50 pixels moves one more page; in the example
						// above, -400 + 320 = -80 is below -50, so venue becomes 2.
						if(venueImageXPos + 320 * venue < -50)
						{
							venue++;
							xVelocity = (venueImageXPos - venueLastXPos) * 10;
							if(venue >= gfxVenues.Length)
							{
								venue = gfxVenues.Length-1;
							}
						}
						else if(venueImageXPos + 320 * venue > 50)
						{
							venue--;
							xVelocity = (venueLastXPos - venueImageXPos) * -10;
							if(venue < 0)
							{
								venue = 0;
							}
						}
					}
				}
				// Previous frame's position, used only to compute the release velocity.
				venueLastXPos = venueImageXPos;
			}
			
			if(rectMatchType.Contains(pointer))
			{
				matchTypeHit = true;
				if(Input.GetMouseButtonDown(0))
				{
					mStartPos = pointer;
					matchTypeImageXTouchStartPos = pointer.x - matchTypeImageXPos;
				}
				
				//move menu with the touch
				matchTypeImageXPos = pointer.x - matchTypeImageXTouchStartPos; 
				
				//do this when you release your finger
				if(Input.GetMouseButtonUp(0))
				{
					if((pointer - mStartPos).sqrMagnitude < 25)
					{
						if(pointer.x < Screen.width * 0.5f)
						{
							matchType--;
							if(matchType < 0)
							{
								matchType = 0;
							}
						}
						else 
						{
							matchType++;
							if(matchType >= gfxMatchType.Length)
							{
								matchType = gfxMatchType.Length-1;
							}
						}
					}
					else
					{
						// Same page snapping as the venue carousel, applied to match types.
						int matchTypeclickOffsetX = (int)(matchTypeImageXPos + 320 * matchType);
						
						matchType -= (matchTypeclickOffsetX / 320);
						
						if(matchTypeImageXPos + 320 * matchType < -50)
						{
							matchType++;
							matchTypeXVelocity = (matchTypeImageXPos - matchTypeLastXPos) * 10;
							if(matchType >= gfxMatchType.Length)
							{
								matchType = gfxMatchType.Length-1;
							}
						}
						else if(matchTypeImageXPos + 320 * matchType > 50)
						{
							matchType--;
							matchTypeXVelocity = (matchTypeLastXPos - matchTypeImageXPos) * -10;
							if(matchType < 0)
							{
								matchType = 0;
							}
						}
					}
				}
				matchTypeLastXPos = matchTypeImageXPos;
			}
			
		}
		//------------------------------------------
		// Input: OFF
		//------------------------------------------
		if(!venueHit)
		{
			// While the strip is not touched, eases the carousel toward page venue, whose resting
			// x is venue * -320, over about 0.3 seconds.
			venueImageXPos = Mathf.SmoothDamp(venueImageXPos, (venue * -320), ref xVelocity, 0.3f);
		}
		
		if(!matchTypeHit)
		{
			matchTypeImageXPos = Mathf.SmoothDamp(matchTypeImageXPos, (matchType * -320), ref matchTypeXVelocity, 0.3f);
		}
		
		if(playButtonState == 2)//Play != playbuttonPressed
		{
			// Venue 0 stands for a random venue, so randomVenue is set from it just before the
			// game starts.
			if(venue == 0)
			{
				randomVenue = true;
			}
			else
			{
				randomVenue = false;
			}
			
			StartCoroutine(SwitchToGame());
			playButtonState = 3;
		}
	}
	
	public void OnGUI()
	{
		// The group shifts drawing so all coordinates below stay in the 320x480 base layout; it
		// must be closed with the matching EndGroup at the end.
		if(Screen.height > 480 || Screen.width > 320)
			GUI.BeginGroup ( new Rect(Screen.width/2 - 160 , Screen.height/2 - 240 , 320 , 480 ));
			
		//Draw Background
		GUI.depth = -2;
		GUI.DrawTexture( new Rect(0,0,320,480), backgroundImage , ScaleMode.StretchToFill , true );
		
		//invisible MainMenu Button
		if (GUI.Button( new Rect(0,0,50,50), string.Empty , mySkin.GetStyle( "ButtonInvisible" ) ) ) 
		{
			StartCoroutine(SwitchToMainMenu());
			AudioController.instance.PlaySound(0);
		}
		
		//------------------------------------------
		//Preset Menu
		//SLOT 1 - DEFAULT TOURNAMENT
		if (GUI.Button( new Rect(62,1,73,58), string.Empty , mySkin.GetStyle( "ButtonInvisible" ) ) ) 
		{
			// Each slot button saves the current slot and loads its own, then sets the lock flags
			// for that slot.
			ChangePresets ( 0 );
			
			//LOCK AND UNLOCK OPTIONS
			turnsLocked = false;
			roundsLocked = false;
			matchTypeLocked = false;
		}
		
		//SLOT 2 - TOURNAMENT
		if (GUI.Button( new Rect(135,1,46,58), string.Empty , mySkin.GetStyle( "ButtonInvisible" ) ) ) 
		{
			ChangePresets ( 1 );
			
			turnsLocked = true;
			roundsLocked = true;
			matchTypeLocked = false;
		}
		
		//SLOT 3 - 8THE GREAT
		if (GUI.Button( new Rect(181,1,48,58), string.Empty , mySkin.GetStyle( "ButtonInvisible" ) ) ) 
		{
			ChangePresets ( 2 );
			
			turnsLocked = true;
			roundsLocked = true;
			matchTypeLocked = false;
		}
		
		
		//SLOT 4 - QUICK MATCH
		if (GUI.Button( new Rect(229,1,63,58), string.Empty , mySkin.GetStyle( "ButtonInvisible" ) ) ) 
		{
			ChangePresets ( 3 );
			
			turnsLocked = false;
			roundsLocked = false;
			matchTypeLocked = false;
		}
		
		//Update Preset Menu GFX
		switch ( activePreset ) 
		{
			// Highlights only the active slot; a value outside 0 to 3 draws no highlight.
			case 0:
				GUI.DrawTexture( new Rect(62,1,73,58) , gfxPresetMenu[0] );
				break;
			case 1:
				GUI.DrawTexture( new Rect(135,1,46,58) , gfxPresetMenu[1] );
				break;
			case 2:
				GUI.DrawTexture( new Rect(181,1,48,58) , gfxPresetMenu[2] );
				break;
			case 3:
				GUI.DrawTexture( new Rect(229,1,63,58) , gfxPresetMenu[3] );
				break;
		}

		
		//Draw Rounds
		//------------------------------------------
		string rundenOutput = string.Empty;
		for(int i = 1; i <= rounds; i++)
		{
			// One glyph per round in the custom style, so the row grows with rounds.
			rundenOutput += "a";
		}
		
		GUI.Label(new Rect(31 ,372 ,100 , 26) , rundenOutput , style);
		GUI.Label(new Rect(75 ,344 ,100 , 20 ) , rounds.ToString());
		
		//Draw Turns
		//------------------------------------------
		string turnOutput = string.Empty;
		// One glyph per two turns, drawn in two stacked rows below.
		for(int j = 1; j <= turns * 0.5f; j++)
		{
			turnOutput += "b";
		}
		
		GUI.Label(new Rect(191, 365 ,100 , 16) , turnOutput , style);
		GUI.Label(new Rect(191, 376 ,100 , 16) , turnOutput , style);
		GUI.Label(new Rect(222 ,344 ,100 , 20 ) , turns.ToString());
		
		//Draw Venues
		//------------------------------------------
		int offsetVenue = 0;
		
		for( int k = 0 ; k < gfxVenues.Length ; k++ )
		{
			// Page k sits 320 pixels to the right of page k-1; only pages that overlap the screen
			// are drawn, so at most two per frame.
			offsetVenue = (int)(venueImageXPos + 320*k);
			
			if(offsetVenue > -320 && offsetVenue < 320)
			{
				GUI.DrawTexture( new Rect(offsetVenue,59,320,223) , gfxVenues[k] );
			}
		}
		
		//Draw Match Types
		//------------------------------------------
		int offsetMatchType = 0;
		
		for( int l = 0 ; l < gfxMatchType.Length ; l++ )
		{
			offsetMatchType = (int)(matchTypeImageXPos + 320*l);
			
			if(offsetMatchType > -320 && offsetMatchType < 320)
			{
				GUI.DrawTexture( new Rect(offsetMatchType,283,320,57) , gfxMatchType[l] );
			}
		}
		
		//Draw Play
		//------------------------------------------
		//startGameButtonImage
		if(playButtonState > 0)GUI.DrawTexture( new Rect(37,408,253,61) , buttonGfx );
		
		//startGameButton
		if (GUI.Button( new Rect(37,408,253,61) , string.Empty , mySkin.GetStyle( "ButtonOnlyHighlight" ) ) ) 
		{
			// Only flags the press; Update starts the game on its next run.
			playButtonState = 2;
			AudioController.instance.PlaySound(0);
		}
		
		if(Screen.height > 480 || Screen.width > 320)
			GUI.EndGroup ();
	}
	
	public void OnEnable()
	{
		SpawnFade ( gameObject , false , 0 , 1 );
	}
	
	public void OnDisable()
	{
		// Saving through ChangePresets with the same slot writes the current values before the
		// last-used slot is stored.
		ChangePresets ( activePreset );
		PlayerPrefs.SetInt ( "lastUsedPreset" , activePreset );
	}
}
