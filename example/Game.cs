using System.IO;
using UnityEngine;

// The host's shared part: scene table, prefabs and blank placeholders for what the inspector would hand the scripts.
public static class Game
{
	public static string NewsUrl;

	public static void Setup(string prefsFile, int seed, int width, int height, string newsUrl)
	{
		Host.Reset();
		Host.ResourcesFolder = Path.Combine(Root(), "src");
		Host.PlayerPrefsFile = prefsFile;
		Host.SetSeed(seed);
		Host.SetScreen(width, height);
		NewsUrl = newsUrl;
		Host.AddScene("curling_mainMenu", MainMenuScene.Build);
		foreach (string venue in new[] { "curling_scotland", "curling_winnipeg", "curling_venice", "curling_bygdoy", "curling_apollo" })
			Host.AddScene(venue, VenueScene.Build);
		Host.AddScene("curling_tournament", TournamentScene.Build);
		GameObject frame = Host.MakePrefab(new GameObject("Frame"));
		frame.AddComponent<GUI_showtexture>().mytexture = Tex("frame", width, height);
		Host.RegisterPrefab("Frame", frame);
		AIPrefabs.Register();
	}

	static string Root()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), System.AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources"))) return d.FullName;
		throw new DirectoryNotFoundException("no src/Assets/Resources above " + Directory.GetCurrentDirectory());
	}

	public static Texture2D Tex(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	public static Texture2D[] Texs(string name, int count, int width, int height)
	{
		var list = new Texture2D[count];
		for (int i = 0; i < count; i++) list[i] = Tex(name + i, width, height);
		return list;
	}

	// the menus' skin: the default styles plus the custom ones the menus ask for by name
	public static GUISkin MenuSkin()
	{
		return new GUISkin { name = "MenuSkin", customStyles = new[] {
			new GUIStyle { name = "ButtonOnlyHighlight" }, new GUIStyle { name = "ButtonInvisible" }, new GUIStyle { name = "ButtonSmallOnlyHighlight" } } };
	}

	// the game guide prefab the menus instantiate: help screens paged by taps, a back button
	public static GameObject GameGuide(GUISkin skin)
	{
		GameObject guide = Host.MakePrefab(new GameObject("GameGuide"));
		GUI_Help help = guide.AddComponent<GUI_Help>();
		help.mySkin = skin;
		help.backgroundImage = Tex("helpBackground", 320, 480);
		help.helpScreens = Texs("helpScreen", 5, 320, 429);
		return guide;
	}

	// "AudioController" (menu click as sound 0) and "MusicController" (looping music)
	public static AudioController Sound()
	{
		GameObject sounds = new GameObject("AudioController");
		sounds.AddComponent<AudioSource>();
		AudioController controller = sounds.AddComponent<AudioController>();
		controller.sounds = new[] { new AudioClip { name = "click" } };
		GameObject music = new GameObject("MusicController");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		music.AddComponent<MusicController>();
		return controller;
	}
}
