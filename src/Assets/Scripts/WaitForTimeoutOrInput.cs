/*
 * Shows a per-second countdown in HUD status slot 9 and, once startDelay has passed, advances the
 * game phase when waitTime runs out or the left mouse button is released, then removes itself.
 * Start records the time and launches the countdown. Update arms the component and starts
 * Progress, which calls nextPhase and destroys the component.
 */
using UnityEngine;
using System.Collections;

// usage: attach this script as a component to any game object

public class WaitForTimeoutOrInput : MonoBehaviour
{

    private float startTime = 0.0f;
    public float waitTime = 3.0f; // Wait and show the message
    public float startDelay = 0.2f;
    public GameControlScript GameControlScript;
    public GUI_HUD GUI_HUD;
    public bool on = false;

    void Start ()
	{
        startTime = Time.time;
        StartCoroutine(ShowTimeout());
    }
	
    public IEnumerator ShowTimeout ()
	{
        while(true){
            yield return new WaitForSeconds(0.1f);
            string prefix = "next turn in ";
            if (GameControlScript.currentTurn == GameControlScript.turns-1) prefix = "end of round in ";
            int x = (int)waitTime;
            GUI_HUD.SetStatusText(prefix+waitTime+" sec",9);
            // With waitTime 3 the text reads 3, 2, 1 and 0 sec at about 0.1, 1.05, 2.0 and 2.95
            // seconds; the cast drops any fraction of waitTime.
            for(x--; x > -1; x--) {
                yield return new WaitForSeconds(0.95f);
                GUI_HUD.SetStatusText(prefix+x+" sec",9);
            }
			GUI_HUD.SetStatusText(string.Empty,9);
            yield break;
        }
    }

    public IEnumerator Progress()
    {
        while(true) {
            if(on) {
                // Clearing `on` first stops Update, which still runs every frame during the 0.02 s
                // wait, from starting a second Progress.
                on = false;
                yield return new WaitForSeconds(0.02f);
                if(GameControlScript) GameControlScript.nextPhase();
                GUI_HUD.SetStatusText(string.Empty,9);
                Destroy(this);
            }
            yield break;
        }
    }

    public void Update()
    {
        if(on){
            if(Time.time > startTime + waitTime) StartCoroutine(Progress());
            else if(Input.GetMouseButtonUp(0)) StartCoroutine(Progress());
        }else{
            if(Time.time > startTime + startDelay){
                on = true;
                // Raising startDelay after arming keeps the else branch from setting `on` again
                // once Progress has cleared it.
                startDelay = 10000.0f;
            }
        }
    }
    public void Main ()
	{
	}
}
