using System.Linq;
using UnityEngine;
using Xunit;

// The venue scenes' user paths: one test per job (6-12, 15-18), played with the mouse.
public class MatchTests
{
	// quick match from the main menu (venue 3, preset 3), start window tapped away: team Red's first rock is up; more: prefs over the preset's
	internal static GameControlScript QuickMatch(int turns, int rounds, params string[] more)
	{
		TestGame.Start("curling_mainMenu", prefs: TestGame.Match(turns, rounds).Concat(more).ToArray());
		TestGame.Click(150, 220);
		TestGame.Wait(1.5f);
		Tap();
		TestGame.Wait(0.5f);
		return G;
	}

	internal static GameControlScript G { get { return TestGame.Find<GameControlScript>("GameController"); } }
	internal static void Tap() { TestGame.Click(200, 300); }

	// drag from the rock up to (x, y), then wait until it rests
	internal static rockStats Throw(float y, float x = 200, float rest = 24)
	{
		rockStats rock = G.rocksStats[G.currentTurn];
		TestGame.Drag(200, 369, x, y, 0.5f);
		TestGame.Wait(rest);
		return rock;
	}


	[Fact]
	public void Job06_QuickMatchSetsUpThePresetsMatch()
	{
		// last used preset 1, preset 3's venue scotland, a tournament's score left: the trial plays preset 3 in its venue, venice
		GameControlScript g = QuickMatch(6, 3, "lastUsedPreset=1", "venue3=1", "TournamentSlotScore3=2");
		Assert.Equal("curling_venice", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("lastUsedPreset"));
		Assert.False(PlayerPrefs.HasKey("TournamentSlotScore3"));
		Assert.Equal(new[] { 6, 3, 0, 1, -1 }, new[] { g.turns, g.rounds, g.matchType, g.FGZTurnLimit, g.AITeam });
		Assert.Null(g.AI);
		Assert.Equal(new[] { "Red", "Yellow" }, g.teamNames);
		Assert.Equal(-1, g.rocksStats[0].team);
		Assert.StartsWith("RockRed", g.rocks[0].name);
	}

	[Fact]
	public void Job07_DragFromTheRockThrowsItWithCurlAndTheCameraFollows()
	{
		QuickMatch(2, 1);
		TestGame.Click(160, 330);   // curl left
		rockStats rock = Throw(100, rest: 2);
		Assert.Null(TestGame.Find<addForceOnTouch>("AimAndShoot(Clone)"));
		Assert.True(rock.rigidbody.velocity.x > 5);
		Assert.True(rock.GetComponent<curlingScript>().curlingAmount < 0);
		Assert.Same(rock.transform, TestGame.Find<TiltOrbit>("Main Camera").target);
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x, rock.transform.position.x - 7, rock.transform.position.x);
		TestGame.Wait(22);
		Assert.False(rock.isMoving);
		Assert.True(rock.inTheHouse, "at " + rock.transform.position);
		Assert.True(rock.transform.position.z > 0.05f);
	}

	[Fact]
	public void Job08_SweepingCarriesTheRockFurtherAndCurlsLess()
	{
		QuickMatch(2, 1);
		TestGame.Click(300, 400);   // curl right
		rockStats rock = Throw(230, rest: 5);
		curlingScript curl = rock.GetComponent<curlingScript>();
		float before = curl.curlingAmount;
		Assert.Equal(106.8f / 120, before, 2);
		TestGame.Drag(150, 200, 250, 250, 2);
		Assert.InRange(curl.curlingAmount, 0.01f, before * 0.8f);
		TestGame.Wait(20);
		Assert.True(rock.transform.position.x > -4.5f, "swept rock rests at " + rock.transform.position);
	}

	[Fact]
	public void Job09_AfterTheRocksStopTheCountdownRunsAndATapBringsTheNextTeam()
	{
		GameControlScript g = QuickMatch(4, 1);
		Throw(100);
		Assert.Contains("next turn in 2 sec", TestGame.Screen());
		Assert.Equal(0, g.currentTurn);
		Tap();
		TestGame.Wait(0.1f);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { g.currentTurn, g.whosTurn, g.rocksStats[1].team });
		Assert.Contains("hnmm", TestGame.Screen());
	}

	// two throws of a two-turn round: Red's rock nearest the button; the round result is up
	static void PlayRound()
	{
		Throw(100);
		Tap();
		TestGame.Wait(0.5f);
		Throw(120);
		Tap();
		TestGame.Wait(1);
	}

	[Fact]
	public void Job10_TheRoundIsScoredAndItsResultShown()
	{
		GameControlScript g = QuickMatch(4, 2);
		Throw(100);                          // Red, next to the button
		Tap();
		TestGame.Wait(0.5f);
		Throw(120);                          // Yellow, 0.9 m short of it
		Tap();
		TestGame.Wait(0.5f);
		rockStats aside = Throw(100, 250);   // Red, 1.3 m aside: in the house, but further than Yellow's rock
		Tap();
		TestGame.Wait(0.5f);
		Throw(230);                          // Yellow, a guard short of the house
		Tap();
		TestGame.Wait(1);
		Assert.True(aside.inTheHouse);
		Assert.Equal(-1, GameControlScript.scores[0]);
		Assert.Equal(-1, g.whosTurn);
		string screen = TestGame.Screen();
		foreach (string s in new[] { "Round 1/2", "1 Point for Team Red", "1", "0" }) Assert.Contains(s, screen.Split('\n'));
	}

	[Fact]
	public void Job11_TheLastRoundShowsTheFinalResultAndItsButtonReturnsToTheMenu()
	{
		GameControlScript g = QuickMatch(2, 2);
		PlayRound();
		Tap();
		TestGame.Wait(0.5f);
		Assert.True(PlayerPrefs.HasKey("AS_available"));
		PlayRound();
		Tap();
		TestGame.Wait(1.5f);
		Assert.Contains("Team Red wins!", TestGame.Screen());
		Assert.Equal(new[] { 2, 0 }, g.finalScore);
		Assert.Equal(2, g.rounds);
		Assert.Equal("Final Result: 2 - 0", GUI_HUD.statusText);
		TestGame.Click(150, 450);
		TestGame.Wait(0.5f);
		Assert.NotNull(g.GetComponent<FadeFromBlackAndDestroyGameObject>());
		TestGame.Wait(1);
		Assert.Equal("curling_mainMenu", Application.loadedLevelName);
		Assert.DoesNotContain(Host.Prefs().Keys, k => k.StartsWith("AS_"));
	}

	[Fact]
	public void Job12_TakingOutAProtectedGuardIsAFault()
	{
		GameControlScript g = QuickMatch(8, 1);
		rockStats guard = Throw(230);
		Vector3 guardAt = guard.transform.position;
		Assert.True(guard.inTheFGZ);
		Tap();
		TestGame.Wait(0.5f);
		Throw(15, rest: 8);
		Assert.True(TestGame.Drawn("FGZInfo"));
		Assert.True(guard.inTheGame);
		Assert.Equal(guardAt.x, guard.transform.position.x, 2);
		Assert.False(g.rocks[1].transform.Find("rock"));
		Tap();
		TestGame.Wait(3);
		Assert.False(TestGame.Drawn("FGZInfo"));
		Assert.Equal(2, g.currentTurn);
	}

	[Theory]
	[InlineData(320, 480, 80, "GUI_overlay")]
	[InlineData(1024, 768, 131, "Overlay_MainWindow")]
	public void Job15_TheHudShowsTurnsAndRoundsOnEachScreen(int width, int height, int sheet, string overlay)
	{
		TestGame.Start("curling_venice", width, height, prefs: TestGame.Match(6, 2));
		TestGame.Wait(0.5f);
		TestGame.Click(width / 2, height / 2);
		TestGame.Wait(0.5f);
		Assert.Equal(sheet, GUIFunctions.sheetPxWidth);
		Assert.Equal(new Rect(sheet, 25, width - sheet, height - 49), GameObject.Find("Main Camera").camera.pixelRect);
		Assert.True(TestGame.Drawn(overlay));
		GUIDraw turns = Host.Draws.Single(d => d.Text == "nmmmmm");
		Assert.Equal(new Rect(width - 77, height - 19, 72, 20), turns.Rect);
		Assert.Contains("9d", TestGame.Screen().Split('\n'));
	}

	[Fact]
	public void Job16_TheIngameMenuResumesOrLeavesForTheMainMenu()
	{
		QuickMatch(2, 1);
		PlayerPrefs.SetInt("AS_available", 1);   // a saved round of a running tournament, as the menu will find them
		PlayerPrefs.SetInt("Tournament", 5);
		GUI_HUD hud = TestGame.Find<GUI_HUD>("GUI_HUD");
		TestGame.Click(20, 20);
		TestGame.Wait(1.2f);
		Assert.False(hud.on);
		Assert.True(TestGame.Drawn("ingameMenu"));
		TestGame.Click(150, 140);
		TestGame.Wait(1.2f);
		Assert.True(hud.on);
		Assert.False(TestGame.Drawn("ingameMenu"));
		TestGame.Click(20, 20);
		TestGame.Wait(1.2f);
		TestGame.Click(150, 340);
		TestGame.Wait(1.5f);
		Assert.Equal("curling_mainMenu", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("AS_available"));
		Assert.False(PlayerPrefs.HasKey("Tournament"));
	}

	[Fact]
	public void IngameMenuOpensTheGameGuideAndItsBackButtonReturnsToTheMenu()
	{
		QuickMatch(2, 1);
		TestGame.Click(20, 20);
		TestGame.Wait(1.2f);
		TestGame.Click(150, 200);
		TestGame.Click(150, 200);   // pressed again during the fade: still one guide
		TestGame.Wait(1.5f);
		Assert.Single(Host.Draws, d => d.Texture == "helpScreen0");
		TestGame.Click(160, 453);
		TestGame.Wait(2.5f);
		Assert.False(TestGame.Drawn("helpBackground"));
		Assert.True(TestGame.Drawn("ingameMenu"));
		TestGame.Click(150, 140);
		TestGame.Wait(1.2f);
		Assert.True(TestGame.Find<GUI_HUD>("GUI_HUD").on);
	}

	[Fact]
	public void Job17_ARoundIsSavedAndTheVenueContinuesIt()
	{
		QuickMatch(2, 2);
		Throw(15);    // Red, past the house and out
		Tap();
		TestGame.Wait(0.5f);
		Throw(100);   // Yellow scores and throws first next round
		Tap();
		TestGame.Wait(1);
		Tap();
		TestGame.Wait(0.5f);
		var p = Host.Prefs();
		foreach (var kv in new[] { ("AS_available", 1), ("AS_loadedLevel", 3), ("AS_matchType", 0), ("AS_AITeam", -1), ("AS_currentRound", 0), ("AS_rounds", 2), ("AS_turns", 2), ("AS_whosTurn", 1), ("AS_scores0", 1) })
			Assert.Equal(kv.Item2, p[kv.Item1]);
		PlayerPrefs.SetInt("turns3", 6);   // the quick match's preset changed since: the saved match is continued
		PlayerPrefs.SetInt("rounds3", 3);
		PlayerPrefs.SetInt("matchType3", 1);
		Host.Load("curling_venice");
		TestGame.Wait(0.1f);
		GameControlScript g = G;
		Assert.Equal(new[] { 0, 2, 1, 2, 0, 1 }, new[] { g.matchType, g.rounds, g.currentRound, g.turns, g.FGZTurnLimit, g.whosTurn });
		Assert.Null(g.AI);
		Assert.Equal(new[] { 1, 0 }, GameControlScript.scores);
		Assert.Contains("19", TestGame.Screen().Split('\n'));
	}

	[Fact]
	public void Job18_FadesAndSoundsOfTheVenue()
	{
		TestGame.Start("curling_venice", prefs: TestGame.Match(2, 1));
		System.Func<float> opacity = () => Host.Draws.Single(d => d.Texture == "BlackBox").Alpha;
		Assert.True(GameObject.Find("MusicController").audio.isPlaying);
		Assert.Equal(1f, opacity());   // 0.2 s black, then 1 s fade
		TestGame.Wait(0.7f);
		Assert.InRange(opacity(), 0.4f, 0.6f);
		TestGame.Wait(0.8f);
		Assert.Null(GameObject.Find("FadeIn"));
		GUIDraw help = Host.Draws.Single(d => d.Texture == "starterHelp");
		Assert.Equal(172f, help.Rect.x, 0);
		Assert.Equal(342f, help.Rect.y, 0);
		Assert.Equal(56f, help.Rect.width, 0);
		Tap();
		TestGame.Wait(4);
		Assert.Null(GameObject.Find("StarterHelp"));
		rockStats rock = Throw(100, rest: 2);
		Assert.True(rock.audio.isPlaying);
		Assert.Equal("rockgrind", rock.audio.clip.name);
		TestGame.Wait(22);
		Assert.False(rock.audio.isPlaying);
	}
}
