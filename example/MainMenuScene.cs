/*
 * Builds the main menu scene: a "GUI" object with GUIMainMenu and its skin, textures, news url and
 * game guide prefab, a child account object, an inactive custom match menu that points back at the
 * menu, and the shared sound and music objects.
 */
using UnityEngine;

// Scene curling_mainMenu: the main menu "GUI" with the sign-in stand-in, the custom match menu (inactive), sound and music.
public static class MainMenuScene
{
	public static void Build()
	{
		GUISkin skin = Game.MenuSkin();
		GameObject gui = new GameObject("GUI");
		GUIMainMenu menu = gui.AddComponent<GUIMainMenu>();
		menu.mySkin = skin;
		menu.backgroundImage = Game.Tex("mainMenu", 320, 480);
		menu.backgroundImageTrial = Game.Tex("mainMenuTrial", 320, 480);
		menu.popupWindow = Game.Tex("popupWindow", 312, 156);
		// The menu keeps its own url unless NEWS_URL was given.
		if (Game.NewsUrl != null) menu.url = Game.NewsUrl;
		menu.gameGuide = Game.GameGuide(skin);
		GameObject account = new GameObject("BlackishAccount");
		account.transform.parent = gui.transform;
		account.AddComponent<BlackishAccount>();

		GameObject customGo = new GameObject("GUICustomMatch");
		GUICustomMatchMenu custom = customGo.AddComponent<GUICustomMatchMenu>();
		// The custom menu gets the GUI GameObject itself, not its GUIMainMenu component.
		custom.mainMenu = gui;
		custom.mySkin = skin;
		custom.style = new GUIStyle();
		custom.backgroundImage = Game.Tex("customMatch", 320, 480);
		custom.gfxVenues = Game.Texs("venue", 6, 320, 223);
		custom.gfxMatchType = Game.Texs("matchType", 3, 320, 57);
		// The four preset textures are all 58 high, each with its own width.
		custom.gfxPresetMenu = new[] { Game.Tex("preset0", 73, 58), Game.Tex("preset1", 46, 58), Game.Tex("preset2", 48, 58), Game.Tex("preset3", 63, 58) };
		custom.buttonGfx = Game.Tex("playButton", 253, 61);
		customGo.active = false;
		menu.customMenu = customGo; // Find("GUICustomMatch") can't see it while it is inactive
		Game.Sound();
	}

}
