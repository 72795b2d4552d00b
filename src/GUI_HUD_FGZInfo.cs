/*
 * Shows a texture overlay until any left mouse button release, then plays sound 0, clears the game
 * controller's waiting flag and destroys its own GameObject.
 */
using UnityEngine;

[System.Serializable]
public class GUI_HUD_FGZInfo : MonoBehaviour
{
    public Texture2D tex;
    private GameControlScript GameControlScript;
    private Rect myRect;

    public void Awake()
    {
    }
    public void Start()
    {
        GameObject obj = GameObject.FindWithTag("GameController");
        GameControlScript = (GameControlScript)obj.GetComponent("GameControlScript");

        // A 211x274 box centred horizontally on the main camera area past sheetPxWidth; the +137
        // and -137 cancel, so the top sits at 10% of camera height.
        myRect = new Rect(GUIFunctions.sheetPxWidth + GUIFunctions.mainCamRect.width*0.5f - 105, 137 + GUIFunctions.mainCamRect.height*0.1f - 137,211,274);

    }
    public void Update ()
    {    
        if(Input.GetMouseButtonUp(0))
        {
            AudioController.instance.PlaySound(0);
            GameControlScript.waiting = false;
            Destroy(gameObject); //Destroy self
        }
    }

    public void OnGUI()
    {
        if(tex)
            GUI.DrawTexture(myRect, tex);
    }
    public void Main () {}
}
