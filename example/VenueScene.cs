/*
 * Builds each of the five venue scenes from code. Trigger colliders for the house, the free guard
 * zone, the arena and both hog lines are laid out along x from the constants. Two cameras split
 * the screen between them, and a HUD carries an in-game menu. A tagged GameControlScript is wired
 * to these objects and to prefabs for the rocks, aiming, brooming and the FGZ info window. Last
 * come the start info window, a fade-in, a timed starter help and the shared sound and music.
 */
using UnityEngine;

// The five venue scenes: the sheet along +x (button at the origin), the game controller, cameras, HUD and the prefabs they spawn.
public static class VenueScene
{
	// metres: the rock starts 45.5 before the button; far hog line 6.4 before it, back line 1.83 behind it
	const float SpawnX = -45.5f, NearHog = -35.5f, FarHog = -6.4f, BackLine = 1.83f, HouseRadius = 1.83f, HalfWidth = 2.3f;
	/// <summary>
	/// RockDrag is the Rigidbody's linear drag. AimLever is how far ahead of the AimAndShoot root,
	/// along its local x, the direction control sits.
	/// </summary>
	const float RockRadius = 0.145f, RockMass = 0.5f, RockDrag = 0.234f, AimLever = 8f;

	public static void Build()
	{
		Color red = new Color(0.85f, 0.1f, 0.1f), yellow = new Color(0.95f, 0.8f, 0.1f), free = new Color(0.6f, 0.6f, 0.6f);

		GameObject house = new GameObject("House");
		// The house is a sphere trigger of radius 1.83 left at the origin. rockStats sets and
		// clears inTheHouse on entering and leaving this collider.
		house.AddComponent<SphereCollider>().radius = HouseRadius;
		house.collider.isTrigger = true;
		GameObject button = new GameObject("TheButton");
		GameObject spawn = new GameObject("SpawnPoint");
		spawn.transform.position = new Vector3(SpawnX, 0, 0);
		// From the far hog line (-6.4) to the front of the house (-1.83): a box 4.57 long, centred
		// at -4.115.
		Zone("FreeGuardZone", FarHog, -HouseRadius).AddComponent<FreeGuardZoneScript>();
		// From 2 behind the spawn point (-47.5) to the back line (1.83): 49.33 long, centred at
		// -22.835.
		Zone("Arena", SpawnX - 2f, BackLine).AddComponent<DestroyStonesOutsideArena>();

		GameObject cams = new GameObject("Cam_Game");
		GameObject main = Child(cams, "Main Camera", Vector3.zero);
		main.tag = "MainCamera";
		// The main camera takes pixels 80 to 320 across, and the top camera takes the 80-pixel
		// strip on the left. Both start at y 25 and are 431 high.
		main.AddComponent<Camera>().pixelRect = new Rect(80, 25, 240, 431);
		// The main camera orbits the spawn point until something else is assigned as its target.
		main.AddComponent<TiltOrbit>().target = spawn.transform;
		// The top view sits 20 above the rig and 2 back along x.
		GameObject top = Child(cams, "TopCamera", new Vector3(-2f, 20f, 0));
		top.AddComponent<Camera>().pixelRect = new Rect(0, 25, 80, 431);

		GameObject hudGo = new GameObject("GUI_HUD");
		GUI_HUD hud = hudGo.AddComponent<GUI_HUD>();
		hud.mySkin = Game.MenuSkin();
		hud.menuButtonHover = Game.Tex("menuButtonHover", 31, 24);
		hud.style = new GUIStyle { name = "status", font = new Font { name = "Myriad" } };
		hud.iconStyle = new GUIStyle { name = "icons", font = new Font { name = "CurlingIcons" } };
		hud.ingameMenu = IngameMenu();
		hudGo.AddComponent<GUIFunctions>();

		GameObject gc = new GameObject("GameController");
		// rockStats and the throw recorder find the controller by this tag.
		gc.tag = "GameController";
		GameControlScript g = gc.AddComponent<GameControlScript>();
		g.teamNames = new[] { "Red", "Yellow" };
		// The third colour and darker shade follow the two team colours and are grey.
		g.teamColor = new[] { red, yellow, free };
		g.teamColorDarker = new[] { new Color(0.43f, 0.05f, 0.05f), new Color(0.48f, 0.4f, 0.05f), new Color(0.3f, 0.3f, 0.3f) };
		g.house = house.collider;
		// Each hog line is a 0.1-wide box: the near one runs from -35.55 to -35.45, centred on
		// -35.5.
		g.hogArea = Zone("HogLine", NearHog - 0.05f, NearHog + 0.05f).collider;
		g.farHogArea = Zone("FarHogLine", FarHog - 0.05f, FarHog + 0.05f).collider;
		g.theButton = button.transform;
		g.spawnPoint = spawn.transform;
		g.GUI_HUD = hud;
		// Index 0 is the red team's rock and index 1 the yellow team's, matching teamNames.
		g.teamRockModel = new[] { Rock("RockRed"), Rock("RockYellow") };
		g.aimAndShootPrefab = AimAndShoot();
		GameObject brooming = Host.MakePrefab(new GameObject("Brooming"));
		brooming.AddComponent<BroomingControlScript>().mySkin = new GUISkin { name = "BroomSkin",
			customStyles = new[] { new GUIStyle { name = "BroomBox", normal = new GUIStyleState { background = Game.Tex("broomBox", 236, 431) } } } };
		g.broomingPrefab = brooming;
		g.GUI_FGZInfo = Host.MakePrefab(new GameObject("GUI_FGZInfo"));
		g.GUI_FGZInfo.AddComponent<GUI_HUD_FGZInfo>().tex = Game.Tex("FGZInfo", 211, 274);

		// the match waits (GameControlScript.waiting) until this window is tapped away
		new GameObject("GUI_StartInfo").AddComponent<GUI_HUD_FGZInfo>().tex = Game.Tex("startInfo", 211, 274);
		// With no fade-in and startOpacity 1, the screen stays fully black for 0.2 s. It then
		// fades out over the default 1 s, after which the object is destroyed.
		FadeFromBlackAndDestroyGameObject fadeIn = new GameObject("FadeIn").AddComponent<FadeFromBlackAndDestroyGameObject>();
		fadeIn.lengthInSec = 0;
		fadeIn.lengthWait = 0.2f;
		fadeIn.destroyGameObject = true;
		GameObject help = new GameObject("StarterHelp");
		FadeFromBlackAndDestroyGameObject helpFade = help.AddComponent<FadeFromBlackAndDestroyGameObject>();
		// The starter help fades in from 0 over 0.5 s, holds for 3 s and fades out over 1 s, so it
		// is gone after 4.5 s. Its non-zero 73x73 rect stops Awake from stretching it to the full
		// screen.
		helpFade.startOpacity = 0;
		helpFade.lengthInSec = 0.5f;
		helpFade.lengthWait = 3;
		helpFade.destroyGameObject = true;
		helpFade.texture = Game.Tex("starterHelp", 73, 73);
		helpFade.positionRect = new Rect(0, 0, 73, 73);
		helpFade.GUIDepth = 3;
		SetFadeRectSpecials place = help.AddComponent<SetFadeRectSpecials>();
		place.fader = helpFade;
		place.type = special.starterHelp;
		place.relPos = new Vector2(0.5f, 0.8f);
		Game.Sound();
	}

	/// <summary>
	/// The parent is set before localPosition, so the offset is measured from the parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	// a trigger box across the sheet from x0 to x1
	static GameObject Zone(string name, float x0, float x1)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3((x0 + x1) / 2, 0, 0);
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The box is 4 high and 4.6 wide (twice HalfWidth) across the sheet. Its length is x1 - x0
		// and it is centred at their midpoint.
		box.size = new Vector3(x1 - x0, 4f, 2 * HalfWidth);
		box.isTrigger = true;
		return go;
	}

	// a team's rock: the root and the child "rock" that moves
	static GameObject Rock(string name)
	{
		// rockStats uses the Rigidbody and AudioSource on the same child, so all three go on
		// "rock" rather than on the root.
		GameObject root = Host.MakePrefab(new GameObject(name));
		GameObject rock = Child(root, "rock", Vector3.zero);
		rock.AddComponent<SphereCollider>().radius = RockRadius;
		Rigidbody body = rock.AddComponent<Rigidbody>();
		body.mass = RockMass;
		body.drag = RockDrag;
		rock.AddComponent<rockStats>();
		rock.AddComponent<AudioSource>();
		return root;
	}

	// spawned 0.3 below the rock: power by dragging up from the rock, direction by its child ahead of the rock, curl below
	static GameObject AimAndShoot()
	{
		GameObject root = Host.MakePrefab(new GameObject("AimAndShoot"));
		addForceOnTouch aim = root.AddComponent<addForceOnTouch>();
		GameObject arrow = Child(root, "directionArrow", new Vector3(0, 0.3f, 0));
		// The arrow is turned 90 degrees about y.
		arrow.transform.localRotation = Quaternion.Euler(0, 90, 0);
		aim.directionArrow = arrow.transform;
		aim.selectionRing = Child(root, "selectionRing", new Vector3(0, 0.3f, 0));
		aim.selectionRing.AddComponent<Renderer>();
		aim.speedMarker = Game.Tex("speedMarker", 32, 12);
		aim.speedoMeter = Game.Tex("speedoMeter", 14, 244);
		aim.speedMarkerStyle = new GUIStyle { name = "speedMarker" };
		// The direction control sits 8 ahead of the root along x at arrow height. Its own child is
		// the arrow that controlDirection is given.
		GameObject direction = Child(root, "controlDirection", new Vector3(AimLever, 0.3f, 0));
		direction.AddComponent<controlDirection>().thisArrow = Child(direction, "arrow", Vector3.zero);
		GameObject angle = Child(root, "controlAngle", new Vector3(0, 0.3f, 0));
		controlAngle curl = angle.AddComponent<controlAngle>();
		curl.leftArrow = Child(angle, "leftArrow", Vector3.zero);
		curl.rightArrow = Child(angle, "rightArrow", Vector3.zero);
		return root;
	}

	// the HUD's menu: resume, game guide (its own prefab), main menu
	static GameObject IngameMenu()
	{
		// The in-game menu builds its own skin and its own game guide prefab, separate from the
		// main menu's.
		GameObject menu = Host.MakePrefab(new GameObject("IngameMenu"));
		GUIIngameMenu m = menu.AddComponent<GUIIngameMenu>();
		m.mySkin = Game.MenuSkin();
		m.backgroundImage = Game.Tex("ingameMenu", 320, 480);
		m.buttonGfx = Game.Tex("ingameMenuButton", 253, 61);
		m.gameGuide = Game.GameGuide(m.mySkin);
		return menu;
	}
}
