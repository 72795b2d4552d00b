using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Jobs 1-4: main menu, buying the full version, custom match menu (behind the trial), game guide.
public class MenuTests
{
	static GUIMainMenu Menu() { return TestGame.Find<GUIMainMenu>("GUI"); }

	// behind the trial: opened as SpawnCustomMatchMenu does, the trial stays on
	static GUICustomMatchMenu OpenCustomMenu()
	{
		TestGame.Start("curling_mainMenu");
		GUIMainMenu menu = Menu();
		menu.gameObject.active = false;
		menu.customMenu.active = true;
		TestGame.Wait(1.5f);
		return menu.customMenu.GetComponent<GUICustomMatchMenu>();
	}

	[Fact]
	public void StartPlaysTheClickAndFadesTheMusicOutAsTheMenuIsLeft()
	{
		TestGame.Start("curling_mainMenu");
		AudioSource music = GameObject.Find("MusicController").audio;
		TestGame.Click(160, 224);
		TestGame.Wait(0.4f);
		Assert.Equal("click", Host.LastOneShot(GameObject.Find("AudioController").audio).name);
		Assert.InRange(music.volume, 0.1f, 0.9f);
		Assert.True(music.isPlaying);
		TestGame.Wait(0.45f);
		Assert.Equal(0f, music.volume);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void FullVersionButtonOpensTheShopInTheTrial()
	{
		TestGame.Start("curling_mainMenu");
		string printed = TestGame.Printed(() => { TestGame.Click(160, 282); TestGame.Wait(1.2f); });
		Assert.Contains("OpenURL: http://shop.gamestudio.example/ageofcurling/", printed);
		Assert.False(Menu().customMenu.activeSelf);
		Assert.Equal("curling_mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CustomMenuPlaysTheChosenPresetAndVenue()
	{
		OpenCustomMenu();
		TestGame.Click(260, 30);      // quick match preset
		TestGame.Click(90, 370);      // rounds
		TestGame.Click(250, 200);     // venue 0 -> 1 -> 2
		TestGame.Click(250, 200);
		TestGame.Click(160, 438);
		TestGame.Wait(1.5f);
		Assert.Equal("curling_winnipeg", Application.loadedLevelName);
		Assert.Equal(new[] { 3, 2, 5 }, new[] { PlayerPrefs.GetInt("lastUsedPreset"), PlayerPrefs.GetInt("venue3"), PlayerPrefs.GetInt("rounds3") });
	}

	[Fact]
	public void GameGuidePagesWithinItsScreensAndGoesBack()
	{
		TestGame.Start("curling_mainMenu");
		TestGame.Click(160, 340);
		TestGame.Wait(1.2f);
		GUI_Help guide = Menu().gameGuideGO.GetComponent<GUI_Help>();
		TestGame.Click(50, 200);
		Assert.Equal(0, guide.screen);
		for (int i = 0; i < 6; i++) TestGame.Click(250, 200);
		Assert.Equal(4, guide.screen);
		TestGame.Click(50, 200);
		Assert.Equal(3, guide.screen);
		Assert.DoesNotContain(Host.Draws, d => d.Kind == "Button" && d.Rect.y == 194);
		TestGame.Click(160, 453);
		TestGame.Wait(1.5f);
		Assert.False(Menu().gameGuideGO);
		Assert.Contains(Host.Draws, d => d.Kind == "Button" && d.Rect.y == 194);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RunningTournamentAsksToContinue(bool ok)
	{
		TestGame.Start("curling_mainMenu", prefs: new[] { "version='120'", "Tournament=3", "TournamentSlotState0=2" });
		TestGame.Wait(0.5f);
		Assert.Contains("Continue Saved Game?", TestGame.Screen());
		TestGame.Click(ok ? 230 : 90, 313);
		TestGame.Wait(1.5f);
		Assert.Equal(ok ? "curling_tournament" : "curling_mainMenu", Application.loadedLevelName);
		if (ok) return;
		Assert.False(PlayerPrefs.HasKey("Tournament") || PlayerPrefs.HasKey("TournamentSlotState0"));
		Assert.False(Menu().busy);
		Assert.DoesNotContain("Continue Saved Game?", TestGame.Screen());
	}

	// a saved match (AS_available) would ask outside the trial; in the trial it doesn't, and it blocks the tournament question
	[Fact]
	public void SavedMatchDoesNotAskInTheTrial()
	{
		TestGame.Start("curling_mainMenu", prefs: new[] { "version='120'", "AS_available=1", "AS_loadedLevel=2", "Tournament=3" });
		TestGame.Wait(0.5f);
		Assert.False(Menu().alertWaiting);
		Assert.DoesNotContain("Continue Saved Game?", TestGame.Screen());
		Assert.True(PlayerPrefs.HasKey("AS_available"));
	}

	// first start: version and the quick match's presets; a known version keeps them; an older one drops the saved match
	[Theory]
	[InlineData("launchCount=0", 1, "8 1 0 1", true)]
	[InlineData("launchCount=4,version='120',turns3=12,AS_available=1", 5, "12 0 0 0", false)]
	[InlineData("version='110',AS_available=1", 1, "0 0 0 0", true)]
	public void StartUpdatesVersionPresetsAndLaunchCount(string prefs, int launches, string turnsRoundsMatchType, bool asGone)
	{
		TestGame.Start("curling_mainMenu", prefs: prefs.Split(','));
		TestGame.Wait(0.5f);
		Assert.Equal(launches, PlayerPrefs.GetInt("launchCount"));
		Assert.Equal("120", PlayerPrefs.GetString("version"));
		Assert.Equal(turnsRoundsMatchType, PlayerPrefs.GetInt("turns3") + " " + PlayerPrefs.GetInt("rounds3") + " " + PlayerPrefs.GetInt("matchType3") + " " + PlayerPrefs.GetInt("matchType0"));
		Assert.Equal(asGone, !PlayerPrefs.HasKey("AS_available"));
	}

	[Fact]
	public void NewsAreDownloadedOnceAndCachedForLaterMenus()
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "stubs", "news", "curling.php"))) root = Path.GetDirectoryName(root);
		string news = File.ReadAllText(Path.Combine(root, "stubs", "news", "curling.php"));
		var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Task.Run(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = server.GetContext();
					byte[] body = System.Text.Encoding.UTF8.GetBytes(news);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		});
		try
		{
			TestGame.Start("curling_mainMenu", newsUrl: "http://127.0.0.1:" + port + "/curling.php");
			TestGame.Wait(0.5f);
			Assert.Equal(news, Menu().webText);
			Assert.Equal(news, PlayerPrefs.GetString("News"));
		}
		finally { server.Stop(); server.Close(); }
		TestGame.Wait(30);                       // back from a match, later in the session: no launch, no download
		Host.Load("curling_mainMenu");
		TestGame.Wait(0.5f);
		Assert.Contains("Age of Curling news:", TestGame.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("launchCount"));
	}

	[Fact]
	public void NewsAreOfflineWhenTheServerIsDown()
	{
		TestGame.Start("curling_mainMenu", prefs: "News='old news'");
		TestGame.Wait(0.5f);
		Assert.Contains("No News, you're offline...", TestGame.Screen());
		Assert.Equal("old news", PlayerPrefs.GetString("News"));
	}

	// preset 0 of the first start: rounds 2, turns 12; taps at y 370
	// (rounds on their scale, the most rounds and the fewest turns: CustomMenuPlaysTheChosenPresetAndVenue, CustomMenuSavesPresetsOnSwitchingAndLeaving)
	[Theory]
	[InlineData(10, 1, 12)]
	[InlineData(250, 2, 10)]
	[InlineData(305, 2, 16)]
	public void CustomMenuSetsRoundsAndTurnsByTouch(float x, int rounds, int turns)
	{
		GUICustomMatchMenu custom = OpenCustomMenu();
		TestGame.Click(x, 370);
		Assert.Equal(new[] { rounds, turns }, new[] { custom.rounds, custom.turns });
	}

	// preset 0 of the first start: venue 5 (the last), match type 1
	[Theory]
	[InlineData(250, 250, 200, 1, 5, 1)]
	[InlineData(50, 50, 200, 6, 0, 1)]
	[InlineData(50, 250, 200, 1, 4, 1)]
	[InlineData(250, 250, 300, 2, 5, 2)]
	[InlineData(50, 50, 300, 2, 5, 0)]
	[InlineData(250, 50, 300, 1, 5, 2)]
	public void CustomMenuPicksVenueAndMatchTypeByTapOrSwipe(float x1, float x2, float y, int times, int venue, int matchType)
	{
		GUICustomMatchMenu custom = OpenCustomMenu();
		for (int i = 0; i < times; i++)
		{
			if (x1 == x2) TestGame.Click(x1, y);
			else TestGame.Drag(x1, y, x2, y, 0.3f);
			TestGame.Wait(1.5f);
		}
		Assert.Equal(new[] { venue, matchType }, new[] { custom.venue, custom.matchType });
	}

	[Fact]
	public void CustomMenuSavesPresetsOnSwitchingAndLeaving()
	{
		GUICustomMatchMenu custom = OpenCustomMenu();
		TestGame.Click(140, 370);     // rounds 8 in preset 0
		TestGame.Click(158, 30);      // preset 1
		Assert.Equal(new[] { 8, 8, 16 }, new[] { PlayerPrefs.GetInt("rounds0"), custom.rounds, custom.turns });
		TestGame.Click(175, 370);     // turns 2 in preset 1
		TestGame.Click(20, 20);
		TestGame.Wait(1.2f);
		Assert.False(custom.gameObject.activeSelf);
		Assert.True(Menu().gameObject.activeSelf);
		Assert.Equal(new[] { 2, 1 }, new[] { PlayerPrefs.GetInt("turns1"), PlayerPrefs.GetInt("lastUsedPreset") });
	}

	// Back switches the menu off mid-fade: reopened, its fade carries on and ends instead of staying black
	[Fact]
	public void CustomMenuReopenedAfterBackShowsWithoutTheFade()
	{
		GUICustomMatchMenu custom = OpenCustomMenu();
		TestGame.Click(20, 20);
		TestGame.Wait(2);
		Menu().gameObject.active = false;
		custom.gameObject.active = true;
		TestGame.Wait(1.2f);
		Assert.True(TestGame.Drawn("customMatch"));
		Assert.False(TestGame.Drawn("BlackBox"));
		Assert.Null(custom.GetComponent<FadeFromBlackAndDestroyGameObject>());
	}

	// the quick match preset's random venue: a venue loads, the preset stays random
	[Fact]
	public void CustomMenuPlaysARandomVenueAndKeepsItRandom()
	{
		OpenCustomMenu();
		TestGame.Click(260, 30);
		TestGame.Click(160, 438);
		TestGame.Wait(1.5f);
		Assert.InRange(Application.loadedLevel, 1, 5);
		Assert.Equal(0, PlayerPrefs.GetInt("venue3"));
	}

	// match type tournament: the venue goes to the tournament, venue 0 (random) as -1
	[Theory]
	[InlineData(0, 5)]
	[InlineData(5, -1)]
	public void CustomMenuStartsATournament(int venueTapsLeft, int tournament)
	{
		OpenCustomMenu();
		TestGame.Click(250, 300);
		for (int i = 0; i < venueTapsLeft; i++) TestGame.Click(50, 200);
		TestGame.Click(160, 438);
		TestGame.Wait(1.5f);
		Assert.Equal("curling_tournament", Application.loadedLevelName);
		Assert.Equal(tournament, PlayerPrefs.GetInt("Tournament"));
	}
}
