/*
 * Builds the tournament scene. Sound is made first so the tournament menu can be handed its
 * AudioController. The menu then gets its textures, the country code and name lists, and four
 * 14-entry arrays that describe the bracket slots by index.
 */
using UnityEngine;

// Scene curling_tournament: the tree of 14 slots with the 35 countries, sound and music.
public static class TournamentScene
{
	/// <summary>
	/// Codes and Names are paired by index: 35 entries each, with "sco" at 29 matching Scotland and
	/// "wal" at 34 matching Wales.
	/// </summary>
	static readonly string[] Codes = "at au be br ca ch cn cz de dk ee es fi fr gb gr hu ie is it jp kr lv nl no nz pl pt ru sco se sk ua us wal".Split(' ');
	static readonly string[] Names = { "Austria", "Australia", "Belgium", "Brazil", "Canada", "Switzerland", "China", "Czech Republic",
		"Germany", "Denmark", "Estonia", "Spain", "Finland", "France", "Great Britain", "Greece", "Hungary", "Ireland", "Iceland", "Italy",
		"Japan", "Korea", "Latvia", "Netherlands", "Norway", "New Zealand", "Poland", "Portugal", "Russia", "Scotland", "Sweden", "Slovakia",
		"Ukraine", "USA", "Wales" };

	public static void Build()
	{
		AudioController sounds = Game.Sound();
		GameObject gui = new GameObject("GUI");
		GUITournamentMenu t = gui.AddComponent<GUITournamentMenu>();
		t.AudioController = sounds;
		t.mySkin = Game.MenuSkin();
		t.imgTree = Game.Tex("tournamentTree", 320, 480);
		t.imgSlotSelection = Game.Tex("slotSelection", 320, 480);
		t.imgSlotSel = Game.Texs("slotSel", 3, 70, 57);
		t.imgFlagList = Game.Tex("flagList", 320, 302);
		t.imgSlotHighlight = Game.Tex("slotHighlight", 74, 61);
		t.imgSelArrow = Game.Tex("selArrow", 21, 24);
		t.imgOverlay = Game.Tex("overlay", 320, 52);
		t.slotFlagAI = Game.Tex("flagAI", 46, 33);
		t.countries = Codes;
		t.countryNames = Names;
		// pairs 0-1, 2-3, 10-11, 12-13 play first; their winners meet in 4-5 (top half) and 8-9 (bottom half); the final is 6-7
		t.slotParent = new[] { 4, 4, 5, 5, 6, 6, -1, -1, 7, 7, 8, 8, 9, 9 };
		// Each slot's opponent is its index with the lowest bit flipped: 4 plays 5, and 13 plays
		// 12.
		t.slotOponent = new[] { 1, 0, 3, 2, 5, 4, 7, 6, 9, 8, 11, 10, 13, 12 };
		// Pixel positions on the 320x480 tree: the first round sits at y 20 and y 400, and both
		// final slots sit at x 137.
		t.slotPos = new[] {
			new Vector2(14, 20), new Vector2(74, 20), new Vector2(200, 20), new Vector2(260, 20),
			new Vector2(44, 95), new Vector2(230, 95), new Vector2(137, 165), new Vector2(137, 280),
			new Vector2(44, 345), new Vector2(230, 345),
			new Vector2(14, 400), new Vector2(74, 400), new Vector2(200, 400), new Vector2(260, 400) };
		// The later-round slots start at 0. Every first-round slot starts at 2 except slot 12,
		// which starts at 1.
		t.slotState = new[] { 2, 2, 2, 2, 0, 0, 0, 0, 0, 0, 2, 2, 1, 2 };
		t.slotCountry = new string[14];
		t.slotCountryName = new string[14];
		// Each slot starts with empty strings, not null.
		for (int i = 0; i < 14; i++) t.slotCountry[i] = t.slotCountryName[i] = "";
	}
}
