/*
 * Draws a fixed 320x480 main menu with three buttons, a news text area and a "Continue Saved
 * Game?" popup, and turns the chosen button into a coroutine that fades out and then loads a
 * scene, opens the custom-match menu or shop page, or shows the game guide. OnGUI only records a
 * choice in buttonPressed. Update acts on it only while busy is false, then sets busy and
 * schedules EnableInSec to clear it, so one press starts one action. Start builds the news query,
 * seeds PlayerPrefs defaults on first run, waits for busy to clear, and then offers to resume a
 * saved game. State kept between runs lives in PlayerPrefs keys such as launchCount, version,
 * AS_available, Tournament and NewsOff.
 */
using System;
using System.Collections;
using UnityEngine;


[System.Serializable]
public class GUIMainMenu : MonoBehaviour
{
	//This game's ID - This will need to be changed for EVERY GAME
	private int		game_id = 3;
	/// <summary>
	/// Compared in Start with the stored "version" pref; when they differ, AS_available is deleted
	/// so an older savegame is not offered.
	/// </summary>
	public string	version = "120";

	//reference to the account
	public	GUISkin 		mySkin;
	
	public	Texture2D		backgroundImage;
	public	Texture2D		backgroundImageTrial;
	
	public	string 			url = "http://news.gamestudio.example/curling.php";	//BASE URL
	public	string			webText = "News";
	public	float			wwwTimeoutSec = 5.0f;
	
	public	Rect			rectButton1 = new Rect(37, 225, 253, 58);
	public	Rect			rectButton2 = new Rect(37, 167, 253, 58);
	public	Rect			rectButton3 = new Rect(37, 109, 253, 58);
				
	
	public 	BlackishAccount	account;
	
	public 	GameObject		customMenu;
	public	GameObject		gameGuide;
	public	GameObject		gameGuideGO;
	
	/// <summary>
	/// Values 1 to 4 select an action in Update, and 0 means idle. -1 is set once an action has
	/// started; no case in Update handles it.
	/// </summary>
	public int			buttonPressed = 0;
	public Texture2D	buttonGfx;
	
	private GameObject	topCam;
	private GameObject	mainCam;
	private GameObject	menuCam;
	

	public	bool			newsOn = false;
	public	Texture2D		newsOnTex;
	public	Texture2D		newsOffTex;
	public	Texture2D		newsHighlightTex;

	//primitive GUI drawing
	public	Rect			rectNewsButton = new Rect(252, 27, 69, 62);
	
	public	Texture2D		popupWindow;
	public	bool			alertWaiting = false;
	/// <summary>
	/// Only the OK button sets this to 0. Start treats any other value, including the initial -1
	/// left by Cancel, as declining the savegame.
	/// </summary>
	public	int				alertButton = -1;
	
	public	bool[]			buttonOn = new bool[4];
	
	public	int				launchCount = 0;
	
	/// <summary>
	/// While true, OnGUI hides the main buttons and Update ignores buttonPressed.
	/// </summary>
	public	bool			busy = false;
	
	public	bool			trial = true;
	/// <summary>
	/// In trial mode SwitchToGame always uses this venue instead of the stored "venue3".
	/// </summary>
	public	int				trialVenue = 3;
	
	
	//base functions
	public void Awake()
	{
		print( Time.realtimeSinceStartup );
		
		// Counts a launch only during the first 30 seconds after the app starts, so returning to
		// this menu later in a session does not count again.
		if( Time.realtimeSinceStartup < 30.0f )
		{
			//check launch count
			if( PlayerPrefs.HasKey("launchCount") ) launchCount = PlayerPrefs.GetInt("launchCount");
			launchCount += 1;
			
			//save launch count
			PlayerPrefs.SetInt("launchCount", launchCount );
		}
	}

	public IEnumerator Start()
	{
		//get the account
		if( !account )
		{
			GameObject account_go = GameObject.Find("/GUI/BlackishAccount");
			if( account_go ) account = account_go.GetComponent("BlackishAccount") as BlackishAccount;
			if( account ) game_id = account.gameID;
		}
		

		if( !customMenu ) customMenu = GameObject.Find("GUICustomMatch");
		
		//create text from the url / server
		url += "?id=web&g="+game_id+"&v="+version;
		print( url );
		

		//check time and get game status as text
		if( PlayerPrefs.HasKey("NewsOff") ) newsOn = false;
		else newsOn = true;

						
		StartCoroutine( DownloadText() );
		
		
		//update the idea of the current game
		string lastVersion = "100"; //legacy version
		// A missing version key is treated as a first run, which seeds preset 3: match type 0
		// selected, 8 turns, 1 round and venue 0, which SwitchToGame turns into a random venue.
		if( PlayerPrefs.HasKey("version") ) lastVersion = PlayerPrefs.GetString("version");
		else
		{
			print("no older version found");
			
			PlayerPrefs.SetInt("matchType0", 1);
			PlayerPrefs.SetInt("matchType1", 0);
			PlayerPrefs.SetInt("matchType2", 0);
			PlayerPrefs.SetInt("matchType3", 0);
			PlayerPrefs.SetInt("turns3", 8);

			PlayerPrefs.SetInt("rounds3", 1);
			
			PlayerPrefs.SetInt("venue3", 0);
		}


		//update the game
		if( lastVersion != version )
		{
			PlayerPrefs.SetString("version", version );
			PlayerPrefs.DeleteKey("AS_available");
		}
		
		
		//freeze till busy has disappeared (coming from a game)
		while( busy )
		{
			yield return null;
		}
		
		
		//now check if we have a savegame!
		if( ( !trial && PlayerPrefs.HasKey("AS_available") ) || ( !PlayerPrefs.HasKey("AS_available") && PlayerPrefs.HasKey("Tournament") ) )
		{
			print("savegame found!");
			
			buttonPressed = -1;
			alertWaiting = true;
			
			//disable menu button
			busy = true;
			
			
			// Polls until the OnGUI popup clears alertWaiting through OK or Cancel.
			while( alertWaiting == true )
			{
				yield return new WaitForSeconds(0.1f);
			}
			
			
			if( alertButton == 0 )
			{
				print("Load!");
				if( !PlayerPrefs.HasKey("AS_available") && PlayerPrefs.HasKey("Tournament") )
				{
					print("Tournament");
					//spawn fade
					SpawnFade( gameObject, true, 0.95f, 0.0f );
					
					yield return new WaitForSeconds(1.0f);
					Application.LoadLevel("curling_tournament");
				}
				else
				if( PlayerPrefs.HasKey("AS_available") )
				{
					int lvl = PlayerPrefs.GetInt("AS_loadedLevel");
					print("Level" + lvl);
					// A stored level index of 0 is not loaded, so the menu stays up.
					if( lvl > 0 )
					{
						//spawn fade
						SpawnFade( gameObject, true, 0.95f, 0.0f );
						
						yield return new WaitForSeconds(1.0f);
						Application.LoadLevel(lvl);
					}
				}
			}
			else
			{
				print("Don't Load");
				//unlock menu
				buttonPressed = 0;
				
				// Declining clears both kinds of save, the AS_available flag here and the
				// tournament data through the DeleteTournamentData component.
				PlayerPrefs.DeleteKey("AS_available");
				gameObject.AddComponent("DeleteTournamentData");
			}
			

			yield return new WaitForSeconds(0.2f);
			
			busy = false;
		}
	}


	public IEnumerator DownloadText()
	{
		//get the content from the www
		if( newsOn )
		{
			PlayerPrefs.DeleteKey("NewsOff");
			
			// Once 20 seconds have passed and news is cached, the cached text is reused, so the
			// server is asked only early in a session.
			if( Time.realtimeSinceStartup > 20 && PlayerPrefs.HasKey("News") )
			{
				webText = PlayerPrefs.GetString("News");
			}		
			else
			{
				
				webText = "Loading News...\n\n\n\n\n";
				
				
				WWW www = new WWW(url);
				
				float time = Time.time;
				// Polling stops on completion, on an error, or once wwwTimeoutSec elapses; with
				// the default of 5 seconds and 0.2-second waits, that is about 25 checks.
				while (!www.isDone && (www.error == null) && (Time.time - time) <= wwwTimeoutSec)
				{
				    yield return new WaitForSeconds(0.2f);
				}
				
				if( www.error != null ) Debug.Log( www.error );		
								
				// After a timeout isDone is still false, so the offline text is shown and the
				// cache is left unchanged.
				if (www.isDone && (www.error == null))
				{
				    webText = www.data;
				    
				    //save it
				    PlayerPrefs.SetString("News", webText );
				}
				else
				{
				    webText = "No News, you're offline...\n\n\n\n\n";
				}
			}
		}
		else
		{
			webText = "News disabled                                             go online >>\n\nIf enabled, news are downloaded once per session.\nA unique ID is used to allow for personalized messages.";
			// Persists the choice so that Start keeps news off on later launches.
			PlayerPrefs.SetInt("NewsOff", 1);
		}
		
		//wait for the stuff to appear
		yield return new WaitForSeconds(0.3f);
		
		//unlock menu
		buttonPressed = 0;
	}


	/// <summary>
	/// Mirrors the trial flag into the "Special" pref: it is set when trial mode is on and deleted
	/// when it is off.
	/// </summary>
	public void SwitchTrialMode( bool on )
	{
		if( on )
		{
			trial = true;
			PlayerPrefs.SetInt("Special", 1);
		}
		else
		{
			trial = false;
			PlayerPrefs.DeleteKey("Special");
		}
	}
	/// <summary>
	/// Adds a fader to target that goes from opacity 0 to 1 over lengthIn seconds, holds for 0.1
	/// seconds, then fades back over lengthOut; destroyGameObjectOrNot is passed to the fader.
	/// </summary>
	public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
	{
		FadeFromBlackAndDestroyGameObject fader = target.AddComponent("FadeFromBlackAndDestroyGameObject") as FadeFromBlackAndDestroyGameObject;
		fader.startOpacity = 0.0f;
		fader.waitOpacity = 1.0f;
		fader.endOpacity = 0.0f;
		
		fader.lengthInSec = lengthIn;
		fader.lengthWait = 0.1f;
		fader.lengthOutSec = lengthOut;
		fader.destroyGameObject = destroyGameObjectOrNot;
	}
	
	public IEnumerator BuyGame()
	{
		//spawn fade
		SpawnFade( gameObject, false, 1.0f, 0.0f );
		
		
		//wait 1 sec for fade
		yield return new WaitForSeconds(1);
		
		//OPEN URL
		Application.OpenURL("http://shop.gamestudio.example/ageofcurling/");
		
	}


	public IEnumerator SpawnCustomMatchMenu()
	{
		//spawn fade
		SpawnFade( gameObject, false, 1.0f, 0.0f );
		
		
		//wait 1 sec for fade
		yield return new WaitForSeconds(1);
		
		//reset button
		buttonPressed = 0;
		
		//Move to custom menu
		gameObject.active = false;
		// This object is deactivated first, so OnDisable also disables the account component
		// before the custom menu appears.
		customMenu.active = true;
	}

	public IEnumerator SwitchToGame()
	{
		//set prefs
		PlayerPrefs.SetInt("lastUsedPreset", 3);
		
		
		//check if ti is a savegame
		MonoBehaviour tournamentDataDeleter = gameObject.AddComponent("DeleteTournamentData") as MonoBehaviour;
		// The added component is awaited until Unity destroys it, which makes the reference
		// compare as false, so tournament data is cleared before the new match is set up.
		while( tournamentDataDeleter )
		{
			yield return null;
		}
		
		int venue = PlayerPrefs.GetInt("venue3");
		if( trial ) venue = trialVenue;


		//if is a tournament
		if( PlayerPrefs.GetInt("matchType"+3, 0) == 2 )
		{
			print( "Tournament" );
			
			
			PlayerPrefs.SetInt("Tournament", venue );
			// Venue 0 is stored as -1 in the Tournament key.
			if( venue == 0 ) PlayerPrefs.SetInt("Tournament", -1 );
			
			//fade out the music
			MusicController.instance.StartCoroutine( MusicController.instance.FadeOutMusic(0.75f) );
	
			
			//spawn fade
			SpawnFade( gameObject, true, 0.95f, 0.0f );
			
			

			//wait 1 sec for fade
			yield return new WaitForSeconds(1);
			
			
			//load level
			Application.LoadLevel("curling_tournament");
		}
		
		//if no tournament
		else
		{
			//random level
			if( venue == 0 ) venue = UnityEngine.Random.Range(1, 6);	
			
			
			//fade out the music
			if( MusicController.instance ) MusicController.instance.StartCoroutine( MusicController.instance.FadeOutMusic(0.75f) );
						
			
			//spawn fade
			SpawnFade( gameObject, true, 0.95f, 0.0f );
			
			

			//wait 1 sec for fade
			yield return new WaitForSeconds(1);
				
			
			//load level
			switch( venue )
			{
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
	}
	
	public IEnumerator SpawnGameGuide()
	{
		// The guide is created inactive and parented under the menu, then shown only after the
		// fade. While gameGuideGO exists, OnGUI hides the main buttons.
		gameGuideGO = Instantiate(gameGuide, Vector3.zero, Quaternion.identity ) as GameObject;
		gameGuideGO.active = false;
		gameGuideGO.transform.parent = transform;
		
		//spawn fade
		SpawnFade( gameObject, false, 0.95f, 0.0f );
		
		
		//wait 1 sec for fade
		yield return new WaitForSeconds(1);
		
		gameGuideGO.active = true;
	}

	public void SwitchOn()
	{
		buttonPressed = 0;
	}

	public void Update()
	{
		//disable automatically on pressed
		if( buttonPressed != 0 && busy == false )
	    {
			//play sound
			switch( buttonPressed )
			{
				case 1: //start
					AudioController.instance.PlaySound(0);
					StartCoroutine( SwitchToGame() );
					break;
				
				case 2: //custom
					AudioController.instance.PlaySound(0);
					
					if( !trial ) StartCoroutine( SpawnCustomMatchMenu() );
					else StartCoroutine( BuyGame() );
					break;
					
				case 3: //game guide html
					AudioController.instance.PlaySound(0);
					StartCoroutine( SpawnGameGuide() );
					break;
					
				case 4: //news on/off
					AudioController.instance.PlaySound(0);
					StartCoroutine( DownloadText() );
					break;
			}

			//disable EVERYTHING
			GUIFunctions.fullscreenMenu = false;
		
			
			//disable menu button
			busy = true;
			// Clears busy and buttonPressed after 0.2 seconds, which lets the next press through.
			StartCoroutine( EnableInSec(0.2f) );
			
			
			//reset button
			buttonPressed = -1;
	    }
	}

	public void OnGUI()
	{
		// On other screen widths the 320x480 layout is centred; a 768x1024 screen, for example,
		// puts its origin at (224, 272).
		if( Screen.width != 320 )
		{
			GUI.BeginGroup(new Rect((Screen.width/2-320/2), (Screen.height/2 - 480/2), 320, 480));	
		}
		      


		GUI.depth = 0;

		if( !trial ) GUI.DrawTexture(new Rect(0, 0, 320, 480), backgroundImage, ScaleMode.StretchToFill, true);
		else GUI.DrawTexture(new Rect(0, 0, 320, 480), backgroundImageTrial, ScaleMode.StretchToFill, true);
		
		
		GUI.color = new Color( 1.0f, 1.0f, 1.0f );
	
		
		//MAIN button panel
		if( !gameGuideGO && !busy && !alertWaiting )
		{
			if( GUI.Button(new Rect(37, 194, 253, 61), "", mySkin.GetStyle("ButtonOnlyHighlight") ) ) buttonPressed = 1;
			if( GUI.Button(new Rect(37, 252, 253, 61), "", mySkin.GetStyle("ButtonOnlyHighlight") ) ) buttonPressed = 2;
			if( GUI.Button(new Rect(37, 310, 253, 61), "", mySkin.GetStyle("ButtonOnlyHighlight") ) ) buttonPressed = 3;
		}


		GUI.color = new Color( 0.45f, 0.45f, 0.45f );

		GUI.Label(new Rect(6, 408, 312, 80), webText);


		//alert
		if( alertWaiting )
		{
			GUI.color = new Color( 1.0f, 1.0f, 1.0f );
			
			GUI.DrawTexture(new Rect(4, 203, 312, 156), popupWindow );
			
			//use menu skin
			GUI.skin = mySkin;
			GUI.Label(new Rect(20, 215, 300, 76), "Continue Saved Game?");
			
			// Cancel leaves alertButton at -1, so Start takes the "Don't Load" branch, and it
			// clears busy after 1 second.
			if( GUI.Button(new Rect(40, 275, 100, 76), "Cancel") )
			{
				AudioController.instance.PlaySound(0);
				alertWaiting = false;
				
				StartCoroutine( EnableInSec( 1.0f ) );
			}
			
			if( GUI.Button(new Rect(180, 275, 100, 76), "OK") )
			{
				AudioController.instance.PlaySound(0);
				alertButton = 0;
				alertWaiting = false;		
			}
		}

		      
		if( Screen.width != 320 )
		{
			GUI.EndGroup();
		}
	}

	public IEnumerator EnableInSec(float sec)
	{
		yield return new WaitForSeconds(sec);
		busy = false;
		
		//reset button
		buttonPressed = 0;
	}
	
	/// <summary>
	/// Sets busy rather than clearing it, which hides the buttons and blocks Update, and also
	/// resets buttonPressed to 0.
	/// </summary>
	public IEnumerator DisableInSec(float sec)
	{
		yield return new WaitForSeconds(sec);
		busy = true;
		
		//reset button
		buttonPressed = 0;
	}
	
	/// <summary>
	/// The account component is switched off and on together with this menu.
	/// </summary>
	public void OnDisable()
	{
		if( account ) account.enabled = false;
	}
	
	public void OnEnable()
	{
		if( account ) account.enabled = true;
	}
	
	public void Main() {}
}
