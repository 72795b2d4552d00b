/*
 * Runs a paged help screen on a 320x480 canvas. Taps step the page index left or right, clamped to
 * the available pages, and Update eases a horizontal offset toward that page so OnGUI draws the
 * pages sliding. The play button sets playButtonState to 2; the next Update starts SwitchToGame
 * and sets 3, so the coroutine starts once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GUI_Help : MonoBehaviour
{
    public GUISkin mySkin;
    public Texture2D[] helpScreens;
    public Texture2D backgroundImage;
    public Texture2D buttonGfx;
    public Rect rectScreens = new Rect(0,260,320,159);
    public Rect rectPlayButton = new Rect(34,9,253,58);
    public int playButtonState = 0;
    
    public int screen = 0;
    
    private float imageXPos = 0;
    private float imageXTouchStartPos = 0f;
    private float imageLastXPos = 0;
    private float xVelocity;
    
    public void Start()
    {
        
    }
    
    /// <summary>
    /// Sets opacity to run 0, then 1 over lengthIn, hold 0.1 s, then 0 over lengthOut, passing the
    /// destroy choice to the fade.
    /// </summary>
    public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
    {
        FadeFromBlackAndDestroyGameObject fade = (FadeFromBlackAndDestroyGameObject)target.AddComponent("FadeFromBlackAndDestroyGameObject");
        
        fade.startOpacity = 0.0f;
        fade.waitOpacity = 1.0f;
        fade.endOpacity = 0.0f;
        
        fade.lengthInSec = lengthIn;
        fade.lengthWait = 0.1f;
        fade.lengthOutSec = lengthOut;
        
        fade.destroyGameObject = destroyGameObjectOrNot;
    }
    
    public IEnumerator SwitchToGame()
    {
        SpawnFade(gameObject, true, 1, 0);
        // Waiting 0.9 s lets this object's 1 s fade nearly finish before the parent fade starts
        // and SwitchOn is sent.
        yield return new WaitForSeconds(0.9f);
        SpawnFade(transform.parent.gameObject, false, 0.1f, 0.95f);
        transform.parent.gameObject.SendMessage("SwitchOn");
    }

    public void Update ()
    {
        bool returnValue = false;
        
        if(playButtonState == 1)
            playButtonState = 0;

            if (Input.GetMouseButtonUp (0)) 
            {
                if(Input.mousePosition.y > Screen.height*0.5f - 190) //Tap on arrows
                {
                    if(Input.mousePosition.x > Screen.width*0.5f) // Tap on right arrow
                    {
                        AudioController.instance.PlaySound(0);
                        screen += 1;
                        
                        if(screen >= helpScreens.Length)
                            screen = helpScreens.Length - 1;

                    }
                    else if(!(Input.mousePosition.x > Screen.width*0.5f)) //Tap on left arrow
                    {
                        AudioController.instance.PlaySound(0);
                        screen -= 1;

                        if(screen < 0)
                            screen = 0;
                    }
                }
            }
        
        
        if(returnValue == false)
        {
            // Pages are 320 px wide, so page 2 targets -640; xVelocity carries across frames and
            // the move settles in about 0.3 s.
            imageXPos = Mathf.SmoothDamp(imageXPos, screen*(-320), ref xVelocity, 0.3f);
        }

        if(playButtonState == 2)
        {
            StartCoroutine(SwitchToGame());

            playButtonState = 3;
        }
        
        
    
        
    }
    
    public void OnGUI()
    {
        //BECAUSE 320x480 is Manipulated.
        if(Screen.width != 320)
            GUI.BeginGroup(new Rect ((Screen.width/2)-160,(Screen.height/2)-240,320,480));
        GUI.depth = -2;

        GUI.DrawTexture(new Rect(0, 0, 320, 480), backgroundImage,ScaleMode.StretchToFill,true);


        int pos;

        for (int i = 0; i < helpScreens.Length; i++) 
        {
            // Page i sits 320*i right of the offset, and only pages overlapping the canvas are
            // drawn: offset -400 draws page 1 at -80 and page 2 at 240.
            pos = (int)(imageXPos + 320*i);

            if(pos > -320 && pos < 320)
            {
                GUI.DrawTexture(new Rect(pos, 0, 320, 429),helpScreens[i]);
            }
            
        }
        
        if(GUI.Button(new Rect (88,436,142,35), "", mySkin.GetStyle("ButtonSmallOnlyHighlight")))
        {
            playButtonState = 2;
            AudioController.instance.PlaySound(0);
        }
        
        //BECAUSE 320x480 is Manipulated.
        if(Screen.width != 320)
            GUI.EndGroup();
    }
    
    public void OnDisable()
    {
    }

    public void Main () {}
}
