/*
 * Shows an in-game pause menu laid out for a fixed 320x480 area, with three buttons that resume
 * the game, open a game guide, or return to the main menu after a fade. OnGUI only records which
 * button was clicked in buttonPressed. Update then acts on that value once, plays a sound and
 * starts a coroutine. It sets buttonPressed to -1 so later clicks are ignored until SwitchOn or
 * SpawnCustomMatchMenu resets it to 0. On any other screen size a frame object is spawned and the
 * layout is centred.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIIngameMenu : MonoBehaviour
{
	public GUISkin mySkin;

	public Texture2D backgroundImage;

	public string url = "http://games.studio.example/curling.php";

	private Rect rectButton1 = new Rect(37,305,253,58);

	private Rect rectButton2 = new Rect(37,247,253,58);

	private Rect rectButton3 = new Rect(37,109,253,58);

	public GameObject gameGuide;

	public int buttonPressed = 0;

	public Texture2D buttonGfx;

	private GameObject topCam;

	private GameObject mainCam;

	private GameObject menuCam;

	private GameObject frame;

	private int GUIDepth = 0;

	public GUIIngameMenu()
	{
	}

	public void Awake()
	{
	}

	public void Start()
	{
		// The frame is loaded only for non-320x480 screens, the same case in which OnGUI centres
		// its layout in a group.
		if (Screen.width != 320 || Screen.height != 480)
		{
			frame = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Frame"), Vector3.zero, Quaternion.identity);
			frame.transform.parent = transform;
		}
	}

	/// <summary>
	/// Adds a fade that goes from opacity 0 to 1 over lengthIn, holds for 0.1 s, then returns to 0
	/// over lengthOut, optionally destroying target afterwards.
	/// </summary>
	public void SpawnFade(GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
	{
		FadeFromBlackAndDestroyGameObject fadeFromBlackAndDestroyGameObject = (FadeFromBlackAndDestroyGameObject)target.AddComponent("FadeFromBlackAndDestroyGameObject");
		fadeFromBlackAndDestroyGameObject.startOpacity = 0f;
		fadeFromBlackAndDestroyGameObject.waitOpacity = 1f;
		fadeFromBlackAndDestroyGameObject.endOpacity = 0f;
		fadeFromBlackAndDestroyGameObject.lengthInSec = lengthIn;
		fadeFromBlackAndDestroyGameObject.lengthWait = 0.1f;
		fadeFromBlackAndDestroyGameObject.lengthOutSec = lengthOut;
		fadeFromBlackAndDestroyGameObject.destroyGameObject = destroyGameObjectOrNot;
	}

	public System.Collections.IEnumerator SpawnCustomMatchMenu()
	{
		SpawnFade(gameObject, false, 1f, 0f);
		yield return new WaitForSeconds(1f);
		buttonPressed = 0;
		gameObject.active = false;
	}

	public System.Collections.IEnumerator SwitchToGame()
	{
		SpawnFade(gameObject, true, 0.95f, 0f);
		// The parent is faded as well; after 1 s it receives SwitchOn and this menu object is
		// destroyed.
		SpawnFade(transform.parent.gameObject, false, 1f, 0.95f);
		yield return new WaitForSeconds(1f);
		transform.parent.gameObject.SendMessage("SwitchOn");
		UnityEngine.Object.Destroy(gameObject);
	}

	public System.Collections.IEnumerator SpawnGameGuide()
	{
		GameObject gameGuideCopy = (GameObject)UnityEngine.Object.Instantiate(gameGuide, Vector3.zero, Quaternion.identity);
		// The guide copy stays inactive under this menu until the 1 s fade has covered the screen.
		gameGuideCopy.active = false;
		gameGuideCopy.transform.parent = transform;
		SpawnFade(gameObject, false, 0.95f, 0f);
		yield return new WaitForSeconds(1f);
		gameGuideCopy.active = true;
	}

	public System.Collections.IEnumerator SwitchToMainMenu()
	{
		SpawnFade(gameObject, true, 0.95f, 0f);
		gameObject.AddComponent("DeleteTournamentData");
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("curling_mainMenu");
	}

	public void SwitchOn()
	{
		buttonPressed = 0;
	}

	public void Update()
	{
		if (buttonPressed != 0)
		{
			switch (buttonPressed)
			{
			case 1:
				AudioController.instance.PlaySound(0);
				StartCoroutine(SwitchToGame());
				break;
			case 2:
				AudioController.instance.PlaySound(0);
				StartCoroutine(SpawnGameGuide());
				break;
			case 3:
				// The saved key is removed before the fade and the main menu level load.
				PlayerPrefs.DeleteKey("AS_available");
				AudioController.instance.PlaySound(0);
				StartCoroutine(SwitchToMainMenu());
				break;
			}
			GUIFunctions.fullscreenMenu = false;
			// -1 stops OnGUI from accepting further clicks, since it only accepts them while
			// buttonPressed is 0.
			buttonPressed = -1;
		}
	}

	public void OnGUI()
	{
		GUI.depth = GUIDepth;
		if (Screen.width != 320 || Screen.height != 480)
		{
			// For example, on a 1024x768 screen the group origin is (352, 144), which centres the
			// 320x480 layout.
			GUI.BeginGroup(new Rect((float)(Screen.width / 2 - 160), (float)(Screen.height / 2 - 240), 320f, 480f));
		}
		GUI.DrawTexture(new Rect(0f, 0f, 320f, 480f), backgroundImage);
		if (GUI.Button(new Rect(37f, 114f, 253f, 61f), string.Empty, mySkin.GetStyle("ButtonOnlyHighlight")) && buttonPressed == 0)
		{
			buttonPressed = 1;
		}
		if (GUI.Button(new Rect(37f, 172f, 253f, 61f), string.Empty, mySkin.GetStyle("ButtonOnlyHighlight")) && buttonPressed == 0)
		{
			buttonPressed = 2;
		}
		if (GUI.Button(new Rect(37f, 310f, 253f, 61f), string.Empty, mySkin.GetStyle("ButtonOnlyHighlight")) && buttonPressed == 0)
		{
			buttonPressed = 3;
		}
		// This uses the same condition as BeginGroup so that each group opened above is closed.
		if (Screen.width != 320 || Screen.height != 480)
		{
			GUI.EndGroup();
		}
	}

	public void OnDisable()
	{
	}

	public void Main()
	{
	}
}
