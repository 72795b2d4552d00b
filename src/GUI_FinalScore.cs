/*
 * Builds and draws the end-of-game screen. Start finds the GameController object, adds up the
 * per-round scores into two team totals, picks the winning team, and prepares its darker
 * background texture, label style and caption. It then turns itself on and the HUD off. OnGUI
 * draws the 320x480 layout, centered in a group when the Frame prefab was spawned for a screen of
 * another size, plus a one-shot button that clears GameControlScript.waiting.
 */
using UnityEngine;

[System.Serializable]
public class GUI_FinalScore : MonoBehaviour
{
    public GameControlScript GameControlScript;
    public bool on = false;
    public bool showFinalScore = false;
    public Texture2D finalResultFrame;
    public Texture2D buttonGfx;
    public Rect rectPlayButton = new Rect(34, 9, 253, 58);
    public int playButtonState = 0;
    public Texture2D[] teamTexDarker = new Texture2D[3];
    public Color[] teamColorDarker = new Color[3];
    /// <summary>
    /// This stays 2 when both totals are equal, so teamNames and teamTexDarker need a third entry
    /// for a draw.
    /// </summary>
    public int overallWinner = 2;
    public string winnerString = "Game Over";
    public GUIStyle myStyle;
    private GameObject frame;

    public GUISkin mySkin;

    public void Start()
    {
        GameObject controller = GameObject.FindWithTag("GameController");
        GameControlScript = (GameControlScript)controller.GetComponent("GameControlScript");
        
        mySkin = GameControlScript.GUI_HUD.mySkin;
        
        //BECAUSE 320x480 is Manipulated.
        if(Screen.width != 320 || Screen.height != 480)
        {
            frame = (GameObject)Instantiate(Resources.Load("Frame"), Vector3.zero, Quaternion.identity);
            frame.transform.parent = transform;
        }

        teamColorDarker = GameControlScript.teamColorDarker;

        int i;
        Color[] colors;
        int c;
        // Each 1x1 texture is filled with one darker team color and later stretched over the whole
        // 320x480 area. teamColorDarker needs at least as many entries as this array.
        for(i=0; i< teamTexDarker.Length; i++)
        {
            teamTexDarker[i] = new Texture2D(1,1);
            colors = teamTexDarker[i].GetPixels();
            for (c = 0; c < colors.Length; c++) {
                  colors[c] = teamColorDarker[i];
            }
            teamTexDarker[i].SetPixels(colors);
            teamTexDarker[i].Apply();
        }

        // The final-results frame is loaded only on the last round; otherwise whatever texture was
        // assigned stays.
        if(GameControlScript.currentRound+1 == GameControlScript.rounds)
            finalResultFrame = (Texture2D)Resources.Load("GUI_finalResults");

        //Load GUI Textures
        buttonGfx = (Texture2D)Resources.Load("helpscreenBottomActiveResource");

        int team2Score = 0;
        int team1Score = 0;
        
        // Negative round scores count for the first team and positive ones for the second. For
        // example, scores -3, 2, -1 give totals 4 and 2, so overallWinner becomes 0.
        foreach(int roundScore in GameControlScript.scores) {
            if (roundScore < 0)
                team1Score -= roundScore;
            else
                team2Score += roundScore;
        }

        if (team1Score > team2Score) overallWinner = 0;
        else if (team2Score > team1Score) overallWinner = 1;

        winnerString = "Team " + GameControlScript.teamNames[overallWinner] + " wins!";

        myStyle = new GUIStyle();
        myStyle.alignment = TextAnchor.MiddleCenter;
        myStyle.font = (Font)Resources.Load("Myriad");
        myStyle.normal.textColor = new Color(0.6f,0.6f,0.6f);

        on = true;
        GameControlScript.GUI_HUD.on = false;
    }
    
    public void Update () 
    {
    }

    public void OnGUI () 
    {
        if(on)
        {
            // Depth 0 sorts this above the HUD, which uses GUIDepth 5.
            GUI.depth = 0;
         
            //BECAUSE 320x480 is Manipulated.
            if(frame)
                GUI.BeginGroup(new Rect ((Screen.width/2)-160,(Screen.height/2)-240,320,480));
            GUI.DrawTexture(new Rect(0, 0, 320, 480),teamTexDarker[overallWinner]);
            GUI.DrawTexture(new Rect(0, 0, 320, 480),finalResultFrame);
            
            GUI.Label(new Rect (0,65,320,30),winnerString,myStyle);
            

            // Setting playButtonState to 2 makes later clicks do nothing, so the sound and state
            // change happen once.
            if (GUI.Button (new Rect (88,436,142,35), "", mySkin.GetStyle("ButtonSmallOnlyHighlight")) && playButtonState != 2)
            {
                playButtonState = 2;
                AudioController.instance.PlaySound(0);
                GameControlScript.GUI_HUD.on = false;
                GameControlScript.waiting = false;   
            }
            
            //BECAUSE 320x480 is Manipulated.
            if(frame)
                GUI.EndGroup();
        }
    }

    public void Main () {}
}
