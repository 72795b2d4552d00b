/*
 * Draws the in-game HUD and keeps the camera layout matched to the screen. Awake chooses between
 * the native 320x480 layout with a single overlay texture and a scaled layout, where
 * ChangeScreenSetup sizes the side sheet, main and top cameras and stores the results in
 * GUIFunctions. FixedUpdate reruns Awake whenever the resolution changes. NewTurn and NewRound
 * rebuild icon-font strings that OnGUI prints along the bottom bar in team colors. The invisible
 * top-left button starts a coroutine that fades the HUD, hides it and activates an ingame menu
 * instance; SwitchOn re-enables the HUD and the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GUI_HUD : MonoBehaviour
{
    public static string statusText = "";
    public static string debugText = "";

    public GUISkin mySkin;
    public bool on = true;
    public bool fullscreen = false;
    /// <summary>
    /// Index order matters: 0 top bar, 1 bottom bar, 2 sheet, 3 main window, 4 divider, 5 menu
    /// icon, as loaded in Awake and drawn in OnGUI.
    /// </summary>
    private Texture2D[] fullscreenGUI = new Texture2D[6];
    public Texture2D mytexture;
    public Texture2D menuButtonHover;
    public GUIStyle style;
    public GUIStyle iconStyle;
    public int currentTurn = 1;
    public int turns = 16;
    public string turnsString1 = "";
    public string roundString1 = "";
    public string roundString2 = "";
    public string roundString3 = "";
    public int currentRound = 1;
    public int rounds = 8;
    public Texture2D rockCountTex;
    public int GUIDepth = 5;
    public GameObject ingameMenu;
    private Rect rectIngameMenuButton = new Rect(0,Screen.height-24,33,24);
    /// <summary>
    /// buttonPressed stays 1 from the menu click until SwitchOn, which blocks both the hover
    /// highlight and further clicks.
    /// </summary>
    private int buttonPressed = 0;
    private int buttonHover = 0;
    public GameControlScript GameControlScript;
    public Color[] teamColor = new Color[3];
    private Vector2 screenRes;

    public void Awake()
    {
        GameObject obj = GameObject.FindWithTag("GameController");
        GameControlScript = (GameControlScript)obj.GetComponent("GameControlScript");
        print(Screen.width + "x" + Screen.height);
        

        if(Screen.width != 320 || Screen.height != 480) //If the Screen is fullscreen, different Camera Setup is used
        {
            fullscreen = true;

            fullscreenGUI[0] = (Texture2D)Resources.Load("FullscreenGUI/Overlay_top", typeof(Texture2D));
            fullscreenGUI[1] = (Texture2D)Resources.Load("FullscreenGUI/Overlay_bottom", typeof(Texture2D));
            fullscreenGUI[2] = (Texture2D)Resources.Load("FullscreenGUI/Overlay_Sheet", typeof(Texture2D));
            fullscreenGUI[3] = (Texture2D)Resources.Load("FullscreenGUI/Overlay_MainWindow", typeof(Texture2D));
            fullscreenGUI[4] = (Texture2D)Resources.Load("FullscreenGUI/Overlay_divider", typeof(Texture2D));
            fullscreenGUI[5] = (Texture2D)Resources.Load("FullscreenGUI/Overlay_MenuIcon", typeof(Texture2D));

            // ChangeScreenSetup also stores screenRes, so FixedUpdate stops calling Awake once the
            // new size is handled.
            ChangeScreenSetup();
        }
        else
        {
            if (!mytexture)
            {
                mytexture = (Texture2D)Resources.Load("GUI_overlay", typeof(Texture2D));
            }
            
            fullscreen = false;
            // Recording the size here is what keeps FixedUpdate from rerunning Awake every step.
            screenRes = new Vector2(Screen.width, Screen.height);
            GUIFunctions.sheetPxWidth = 80;
            GUIFunctions.mainCamRect = Camera.main.pixelRect;
        }
    }
    
    public void Start()
    {
        // This copies the array reference, so later changes to elements of
        // GameControlScript.teamColor show up in the HUD.
        teamColor = GameControlScript.teamColor;

        GameObject top = GameObject.Find("Cam_Game/TopCamera");
        print(top.camera.pixelRect.width +" x "+top.camera.pixelRect.height);

    }
    
    public void ChangeScreenSetup() //Changes the Camera Sizes & Position to fit different Screenratios!
    {
        print("ChangeScreenSetup!");

        // The sheet takes about 18% of the height left between the 25-pixel top bar and the
        // 24-pixel bottom bar. At 768 pixels high, (768-49)*0.18315 = 131.68, which truncates to
        // 131.
        GUIFunctions.sheetPxWidth = (int)((Screen.height-49)*0.18315f);

        GameObject MainCamera = GameObject.Find("Cam_Game/Main Camera");
        // The main camera fills the rest to the right of the sheet, for example x 131, width
        // Screen.width-131 and height 719 on a 768-pixel screen.
        MainCamera.camera.pixelRect = new Rect(GUIFunctions.sheetPxWidth, 25, Screen.width-GUIFunctions.sheetPxWidth, Screen.height-49);
        GUIFunctions.mainCamRect = MainCamera.camera.pixelRect;
        print(GUIFunctions.mainCamRect.ToString());

        GameObject IntroCamera = GameObject.Find("IntroCamera");
        if(IntroCamera)
            IntroCamera.camera.pixelRect = MainCamera.camera.pixelRect;

        GameObject TopCamera = GameObject.Find("Cam_Game/TopCamera");
        TopCamera.camera.pixelRect = new Rect(0, 25, GUIFunctions.sheetPxWidth , Screen.height-49);

        screenRes = new Vector2(Screen.width, Screen.height); //Update Screenresolution

        // Both the HUD's own hierarchy and the GameController's hierarchy get
        // OnScreenResolutionChange; receivers without that method are skipped.
        gameObject.BroadcastMessage("OnScreenResolutionChange", SendMessageOptions.DontRequireReceiver);
        GameControlScript.BroadcastMessage("OnScreenResolutionChange", SendMessageOptions.DontRequireReceiver);
    }

    public static void SetStatusText(string newtext, int field)
    {
        if (field == 0) field = 0;

        // Only field 0 (status) and field 9 (debug) are stored; any other field is dropped.
        switch (field){
            case 0: statusText = newtext; break;
            case 9: debugText = newtext; break;
            default: break;
        }
    }

    public void NewTurn(int currentTurnTemp, int turnsTemp)
    {
        currentTurn = currentTurnTemp;
        turns = turnsTemp;

        turnsString1 = "";

        int i;
        // Builds one glyph per turn. For example, turn 3 of 5 gives "hh" + "n" + "mm" = "hhnmm",
        // which OnGUI draws right-aligned at 12 pixels per turn.
        for (i = 1; i < currentTurn; i++)
        {
            turnsString1 = turnsString1 + "h"; // 3-rock-empty-sheep
        }
        turnsString1 = turnsString1 + "n"; //new turn round frame

        for (i = 0; i < turns - currentTurn; i++)
        {
            turnsString1 = turnsString1 + "m";
        }
    }

    public bool NewRound(int currentRoundTemp, int roundsTemp, UnityScript.Lang.Array scores)
    {
        currentRound = currentRoundTemp;
        rounds = roundsTemp;
        roundString1 = "";
        roundString2 = "";
        roundString3 = "";

        int i;
        // scores must hold at least currentRound entries. For example, with currentRound 2, rounds
        // 5 and scores 0 and 3, roundString1 becomes "039dd", roundString2 three spaces and
        // roundString3 " c ", so a "c" marks each round won in that team's row.
        for (i = 0; i < currentRound; i++)
        {

            int roundScore = (int)scores[i];
            roundString1 = roundString1 + roundScore;
            if (roundScore < 0)
            {
                roundString2 = roundString2 + "c";
                roundString3 = roundString3 + " ";
            }
            else if (roundScore > 0)
            {
                roundString2 = roundString2 + " ";
                roundString3 = roundString3 + "c";
            }
            else
            {
                roundString2 = roundString2 + " ";
                roundString3 = roundString3 + " ";
            }
        }

        roundString1 = roundString1 + "9";
        roundString2 = roundString2 + " ";
        roundString3 = roundString3 + " ";

        // Each round after the current one gets a "d"; none are added when currentRound+1 is at
        // least rounds.
        for (i = 0; i < rounds - (currentRound + 1); i++)
        {
            roundString1 = roundString1 + "d";
        }

        return true;
    }
    
    public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
    {
        // The fade is set to go from opacity 0 to 1 over lengthIn seconds, hold for 0.1 seconds,
        // then return to 0 over lengthOut. destroyGameObjectOrNot is passed to the component
        // unchanged.
        FadeFromBlackAndDestroyGameObject fade = (FadeFromBlackAndDestroyGameObject)target.AddComponent("FadeFromBlackAndDestroyGameObject");
        
        fade.startOpacity = 0.0f;
        fade.waitOpacity = 1.0f;
        fade.endOpacity = 0.0f;
        
        fade.lengthInSec = lengthIn;
        fade.lengthWait = 0.1f;
        fade.lengthOutSec = lengthOut;
        
        fade.destroyGameObject = destroyGameObjectOrNot;
    }
    
    public IEnumerator SpawnIngameMenu()
    {
        AudioController.instance.PlaySound(0);

        GameObject go = (GameObject)Instantiate(ingameMenu, Vector3.zero, Quaternion.identity);
        
        // The menu stays inactive during the one-second wait and is activated only after the HUD
        // is switched off.
        go.active = false;

        go.transform.parent = transform;
        SpawnFade(gameObject,false,0.95f,0);

        yield return new WaitForSeconds(1);

        on = false;
        go.active = true;

    }
    
    public void SwitchOn()
    {
        on = true;
        buttonPressed = 0;
        buttonHover = 0;
    }

    public void Update ()
    {
        if(on)
        {

            buttonHover = 0;
            Vector2 mousePos = Input.mousePosition;
            // Input.mousePosition starts at the bottom-left, so this rect covers the top 24
            // pixels: the same corner where OnGUI draws the highlight and the button.
            if(new Rect(0,Screen.height-24,33,24).Contains(mousePos) && buttonPressed == 0)
                buttonHover = 1;
        }
    }

    public void FixedUpdate()
    {
        // A mismatch with screenRes means the resolution changed; Awake then reloads textures and
        // redoes the camera layout.
        if( Screen.width != screenRes.x || Screen.height != screenRes.y) //change of Screenresolution
            Awake();
    }

    public void OnGUI()
    {
        if(on)
        {
            GUI.depth = GUIDepth;
            
            if(!fullscreen)
                GUI.DrawTexture(new Rect(0,0,320,480), mytexture,ScaleMode.StretchToFill,true);
            else
            {

                // 0.00097 is close to 1/1024, so enough 1024-wide strips are drawn to span the
                // width. A 1280-pixel screen gives 1.24, so i runs 0 and 1.
                for (int i = 0; i <= Screen.width*0.00097f; i++) //Top + sides
                {
                    GUI.DrawTexture(new Rect(i*1024,0,1024,25), fullscreenGUI[0]);
                    GUI.DrawTexture(new Rect(i*1024,Screen.height-25,1024,25), fullscreenGUI[1]);
                }

                //Bottom Bar
                GUI.DrawTexture(new Rect(0,0, 45,24), fullscreenGUI[5]);

                GUI.DrawTexture(new Rect(0, 25, GUIFunctions.sheetPxWidth, Screen.height-49), fullscreenGUI[2]);
                    
                GUI.DrawTexture(new Rect(GUIFunctions.sheetPxWidth, 25, Screen.width-GUIFunctions.sheetPxWidth, Screen.height-49), fullscreenGUI[3]);

                GUI.DrawTexture(new Rect(GUIFunctions.sheetPxWidth-5,24,11, Screen.height-47), fullscreenGUI[4]);
            }

            if(buttonHover == 1)
                GUI.DrawTexture(new Rect(0,0,31,24), menuButtonHover, ScaleMode.StretchToFill, true);
                
            // The click is ignored while buttonPressed is 1, so only one menu coroutine starts
            // until SwitchOn resets it.
            if(GUI.Button(new Rect(0,0,50,50), "", mySkin.GetStyle("ButtonInvisible")) && buttonPressed == 0)
            {
                buttonPressed = 1;
                StartCoroutine(SpawnIngameMenu());
            }

            if(debugText != null)
            {
                style.alignment = TextAnchor.MiddleRight;
                GUI.Label(new Rect(Screen.width-200,3,190,20),debugText,style);
            }

            // Forces full alpha for the round labels whatever the current GUI.color alpha is.
            Color c = GUI.color;
            c.a = 1.0f;

            GUI.color = c;

            // The three round strings share one rect: the numbers in the default color and the win
            // markers in each team's color are drawn over each other.
            GUI.Label(new Rect(3,Screen.height-19, 200, 20),roundString1, iconStyle);

            GUI.color = teamColor[0];
            GUI.Label(new Rect(3,Screen.height-19, 200, 20),roundString2, iconStyle);

            GUI.color = teamColor[1];
            GUI.Label(new Rect(3,Screen.height-19, 200, 20),roundString3, iconStyle);

            GUI.color = Color.white;
            // The label is 12 pixels wide per turn and ends 5 pixels from the right edge. For
            // example, 16 turns give a 192-pixel label at Screen.width-197.
            GUI.Label(new Rect(Screen.width-turns*12-5,Screen.height-19,turns*12,20),turnsString1, iconStyle);

      


            // whosTurn -1 selects the first team's flag and 1 the second. No flag is drawn in
            // phase 6 or later, while waiting, or when the flag texture is missing.
            if(GameControlScript.turnPhase < 6 && !GameControlScript.waiting)
            {
                if(GameControlScript.whosTurn == -1 && GameControlScript.teamFlag[0]) //team 1
                {

                    GUI.DrawTexture(new Rect(Screen.width-9-23,33,23,16), GameControlScript.teamFlag[0]);
                }
                else if(GameControlScript.whosTurn == 1 && GameControlScript.teamFlag[1]) //team 2
                {
                    GUI.DrawTexture(new Rect(Screen.width-9-23,33,23,16), GameControlScript.teamFlag[1]);
                    
                }

            }

        }
    }
    public void Main () {}
}
