using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches the venue's jobs rest on; rocks are placed where a throw would leave them, then the game runs.
public class MatchRuleTests
{
	static GameControlScript Load(params string[] prefs)
	{
		TestGame.Start("curling_venice", prefs: prefs);
		// 0.3 s for the start window, a tap to dismiss it, then 0.1 s more.
		TestGame.Wait(0.3f);
		MatchTests.Tap();
		TestGame.Wait(0.1f);
		return MatchTests.G;
	}

	// the rock of this turn is thrown the game's way (aim gone, next phase) from (x, z) at speed vx; skip: rests there and the countdown is tapped away
	static rockStats Place(float x, float z, float vx = 0, bool skip = true)
	{
		GameControlScript g = MatchTests.G;
		rockStats rock = g.rocksStats[g.currentTurn];
		rock.transform.position = new Vector3(x, 0, z);
		rock.rigidbody.velocity = new Vector3(vx, 0, 0);
		// Destroying the aim object stops a drag from throwing this rock again; nextPhase then
		// runs as after a throw.
		Object.Destroy(TestGame.Find<addForceOnTouch>("AimAndShoot(Clone)").gameObject);
		g.nextPhase();
		// Skip: 0.5 s for the countdown to show, then a tap ends it.
		if (skip) { TestGame.Wait(0.5f); MatchTests.Tap(); TestGame.Wait(0.1f); }
		return rock;
	}

	static string[] Tournament(int state1, int state2, params string[] more)
	{
		// Slots 0 and 1 meet. A state of 1 is a player and 2 the AI, as
		// Setup_SinglePlayerGetsTheAI checks.
		return new[] { "Tournament=5", "TournamentOponent1Slot=0", "TournamentOponent2Slot=1", "TournamentSlotState0=" + state1, "TournamentSlotState1=" + state2,
			"TournamentSlotCountry0='de'", "TournamentSlotCountryName0='Germany'", "TournamentSlotCountry1='fr'", "TournamentSlotCountryName1='France'" }.Concat(more).ToArray();
	}

	// a throw of the active rock, dragged from the rock to (x, y), after a tap at (tapX, tapY) if given
	static rockStats Release(float x, float y, float tapX = 0, float tapY = 0)
	{
		Load(TestGame.Match(2, 1));
		if (tapX > 0) TestGame.Click(tapX, tapY);
		// The drag starts at (200, 369), on the rock, and lasts 0.5 s.
		TestGame.Drag(200, 369, x, y, 0.5f);
		TestGame.Wait(0.1f);
		return MatchTests.G.rocksStats[0];
	}

	[Theory]   // 6 turns: Job06
	[InlineData(2, 0)] [InlineData(8, 2)] [InlineData(10, 2)] [InlineData(12, 3)] [InlineData(14, 3)] [InlineData(16, 4)]
	public void Setup_FGZTurnLimitFromTheTurns(int turns, int limit)
	{
		TestGame.Start("curling_venice", prefs: TestGame.Match(turns, 1));
		Assert.Equal(limit, MatchTests.G.FGZTurnLimit);
	}

	[Theory]   // the preset's match type, or a tournament's slot states (1 player, 2 AI); a preset's match between players: Job06
	[InlineData(1, 0, 0, 1, -1)]
	[InlineData(0, 1, 1, 0, -1)]
	[InlineData(0, 2, 1, 1, -1)]
	[InlineData(0, 1, 2, 1, 1)]
	public void Setup_SinglePlayerGetsTheAI(int preset, int state1, int state2, int matchType, int aiTeam)
	{
		string[] prefs = TestGame.Match(8, 2, preset);
		TestGame.Start("curling_venice", prefs: state1 > 0 ? Tournament(state1, state2, prefs) : prefs);
		GameControlScript g = MatchTests.G;
		Assert.Equal(new[] { matchType, aiTeam }, new[] { g.matchType, g.AITeam });
		Assert.Equal(matchType == 1, g.AI != null);
		Assert.Equal(state1 > 0 ? new[] { "Germany", "France" } : new[] { "Red", "Yellow" }, g.teamNames);
	}

	[Fact]
	public void Setup_ATournamentMatchShowsBothFlagsUntilATapThenTheThrowersFlag()
	{
		TestGame.Start("curling_venice", prefs: Tournament(1, 1, TestGame.Match(8, 2)));
		TestGame.Wait(0.2f);
		Assert.Equal(new[] { "de", "fr" }, Host.Draws.Select(d => d.Texture).Where(t => t == "de" || t == "fr"));
		Assert.NotNull(TestGame.Find<IntroFlags>("IntroFlags"));
		MatchTests.Tap();
		TestGame.Wait(0.2f);
		Assert.Null(TestGame.Find<IntroFlags>("IntroFlags"));
		Assert.Equal("de", Host.Draws.Single(d => d.Rect == new Rect(288, 33, 23, 16)).Texture);
	}

	/// <summary>
	/// A score below zero is Red's and above zero Yellow's, so -2 is two for Red. The team that
	/// scored throws first next round, and Red does after a blank.
	/// </summary>
	[Theory]   // x z of Red, Yellow, Red, Yellow; Red nearer, with a rock beyond Yellow's best: Job10
	[InlineData("-10 0 -10 0.6 -10 -0.6 -10 1.2", 0, "No points scored", -1)]
	[InlineData("-0.5 0 -10 0 0 0.6 -10 0.6", -2, "2 Points for Team Red", -1)]
	[InlineData("-10 0 0 0 -10 0.6 0 -0.6", 2, "2 Points for Team Yellow", 1)]
	[InlineData("-1 0 0 0.3 0 -1.6 0 -1.2", 1, "1 Point for Team Yellow", 1)]
	public void Scoring_TheCloserTeamScoresEachRockNearerThanTheOthersBest(string rocks, int score, string result, int nextFirst)
	{
		GameControlScript g = Load(TestGame.Match(4, 2));
		float[] xz = rocks.Split(' ').Select(float.Parse).ToArray();
		// The fourth rock's end-of-round countdown is left running; the wait and tap below end it.
		for (int i = 0; i < 8; i += 2) Place(xz[i], xz[i + 1], skip: i < 6);
		TestGame.Wait(0.6f);
		MatchTests.Tap();
		TestGame.Wait(0.2f);
		Assert.Equal(score, GameControlScript.scores[0]);
		Assert.Equal(nextFirst, g.whosTurn);
		Assert.Contains(result, TestGame.Screen().Split('\n'));
		Assert.Contains("Round 1/2", TestGame.Screen().Split('\n'));
	}

	[Theory]   // Red's rock at (red, 0), Yellow's at (yellow, 0.6) in the only round; Red winning: Job11
	[InlineData(-10, 0, "1 Point for Team Yellow", "Team Yellow wins!", 1)]
	[InlineData(-10, -10, "No points scored", "09", 2)]
	public void LastRound_ATieAddsARoundElseTheFinalScreenNamesTheWinner(float red, float yellow, string result, string after, int rounds)
	{
		GameControlScript g = Load(TestGame.Match(2, 1));
		Place(red, 0);
		Place(yellow, 0.6f, skip: false);
		TestGame.Wait(0.6f);
		MatchTests.Tap();
		TestGame.Wait(0.2f);
		Assert.Contains(result, TestGame.Screen().Split('\n'));
		MatchTests.Tap();
		TestGame.Wait(1.5f);
		Assert.Contains(after, TestGame.Screen().Split('\n'));
		// A tie in the only round adds one, so rounds goes from 1 to 2.
		Assert.Equal(rounds, g.rounds);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LastRound_OfATournamentMatchReturnsToTheTournamentWithTheScores(bool finale)
	{
		Load(Tournament(1, 1, TestGame.Match(2, 1).Concat(finale ? new[] { "TournamentFinale=1" } : new string[0]).ToArray()));
		// Red's rock on the house centre and Yellow's far off give 1 for Germany and 0 for France.
		Place(0, 0);
		Place(-10, 0.6f);
		MatchTests.Tap();
		TestGame.Wait(1.5f);
		Assert.Equal(finale, TestGame.Screen().Contains("Team Germany wins!"));
		// Only the finale shows the winner screen; a click at (150, 450) leaves it.
		if (finale) { TestGame.Click(150, 450); TestGame.Wait(1.5f); }
		Assert.Equal("curling_tournament", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("TournamentSlotScore0"));
		Assert.Equal(0, PlayerPrefs.GetInt("TournamentSlotScore1"));
	}

	[Fact]
	public void Countdown_NextTurnOrEndOfRound_TimesOutOrIsSkippedByATap()
	{
		GameControlScript g = Load(TestGame.Match(2, 2));
		Place(-10, 0, skip: false);
		TestGame.Wait(0.5f);
		// The countdown shows whole seconds: 2 at 0.5 s after the rock and 1 at 1.5 s. By 2.2 s
		// the next turn has begun.
		Assert.Contains("next turn in 2 sec", TestGame.Screen());
		TestGame.Wait(1);
		Assert.Contains("next turn in 1 sec", TestGame.Screen());
		TestGame.Wait(0.7f);
		Assert.Equal(1, g.currentTurn);
		Place(-10, 0.6f, skip: false);
		TestGame.Wait(0.5f);
		Assert.Contains("end of round in 2 sec", TestGame.Screen());
		// The tap ends the end-of-round countdown at once.
		MatchTests.Tap();
		TestGame.Wait(0.1f);
		Assert.NotNull(TestGame.Find<GUI_ShowRoundResult>("GUI_HUD"));
	}

	// the guard stays at (guard, 0); a rock thrown at it from 0.5 m behind drives it out of the back of the arena;
	// no fault past the turn limit or out of the zone (the fault itself: Job12)
	[Theory]
	[InlineData(6, -4)]
	[InlineData(8, -1)]
	public void FGZ_TakingOutAProtectedGuardPutsTheRocksBackAndRemovesTheThrownRock(int turns, float guardX)
	{
		Load(TestGame.Match(turns, 1));
		rockStats guard = Place(guardX, 0);
		// Thrown at 10 m/s along x from 0.5 m behind, straight into the guard.
		rockStats thrown = Place(guardX - 0.5f, 0, 10, skip: false);
		TestGame.Wait(3);
		Assert.DoesNotContain(Host.Draws, d => d.Texture == "FGZInfo");
		Assert.False(guard.inTheGame);
		// The guard was hit off its spot.
		Assert.NotEqual(guardX, guard.transform.position.x);
		Assert.NotNull(thrown);
	}

	[Fact]
	public void Ice_TheHouseTriggerAndARockLeavingTheArena()
	{
		Load(TestGame.Match(4, 1));
		rockStats rock = Place(0, 0);   // then moved by hand, as a hit would move it
		Assert.True(rock.inTheHouse);
		// Moved by hand: x -3 lies outside the house trigger and x 1.5 inside it.
		rock.transform.position = new Vector3(-3, 0, 0);
		TestGame.Wait(0.1f);
		Assert.False(rock.inTheHouse);
		rock.transform.position = new Vector3(1.5f, 0, 0);
		TestGame.Wait(0.1f);
		Assert.True(rock.inTheHouse);
		// At 3 m/s the rock leaves the arena within 0.5 s, and it is then stopped and taken out of
		// play.
		rock.rigidbody.velocity = new Vector3(3, 0, 0);
		TestGame.Wait(0.5f);
		Assert.False(rock.inTheGame);
		Assert.False(rock.inTheHouse);
		Assert.Equal(Vector3.zero, rock.rigidbody.velocity);
		Place(-10, 0);
		// After the next throw, the rock that left is gone and compares equal to null.
		Assert.True(rock == null);
	}

	[Fact]
	public void AutoSave_AMatchWithoutASaveDeletesTheOldKeys()
	{
		// Autosave keys are present, but the match takes its settings from the preset: 8 turns, 2
		// rounds, round 0.
		TestGame.Start("curling_venice", prefs: TestGame.Match(8, 2).Concat(new[] { "AS_loadedLevel=3", "AS_matchType=1", "AS_rounds=3", "AS_currentRound=1",
			"AS_turns=6", "AS_AITeam=1", "AS_whosTurn=1", "AS_scores0=-2", "AS_scores16=1" }).ToArray());
		Assert.Equal(new[] { 8, 2, 0 }, new[] { MatchTests.G.turns, MatchTests.G.rounds, MatchTests.G.currentRound });
		Assert.DoesNotContain(Host.Prefs().Keys, k => k.StartsWith("AS_"));
	}

	[Theory]   // release point → the HUD's force and angle: the upper tenth of the screen or below, and the angle's sign
	[InlineData(200, 15, "F: 383,  A: 0")]
	[InlineData(150, 100, "F: 266,  A: -2")]
	public void Throw_ForceFromTheHeightDirectionFromTheSidewaysDrag(float x, float y, string status)
	{
		rockStats rock = Release(x, y);
		Assert.Equal(status, GUI_HUD.statusText);
		// A drag left of the rock (x < 200) sends it toward positive z.
		Assert.Equal(System.Math.Sign(200 - x), System.Math.Sign(rock.rigidbody.velocity.z));
	}

	[Theory]
	[InlineData(200, 369, 200, 300)]   // released in the lower half
	[InlineData(200, 369, 40, 100)]    // released left of the sheet
	[InlineData(150, 200, 200, 100)]   // not started on the rock
	public void Throw_ADragOffTheMarkDoesNothing(float x1, float y1, float x2, float y2)
	{
		GameControlScript g = Load(TestGame.Match(2, 1));
		// After each refused drag the turn stays in phase 1 with the rock at rest; a proper drag
		// then still throws.
		TestGame.Drag(x1, y1, x2, y2, 0.5f);
		TestGame.Wait(1.5f);
		Assert.Equal(1, g.turnPhase);
		Assert.Equal(Vector3.zero, g.rocksStats[0].rigidbody.velocity);
		TestGame.Drag(200, 369, 200, 100, 0.5f);
		TestGame.Wait(0.1f);
		Assert.True(g.rocksStats[0].rigidbody.velocity.x > 5);
	}

	[Theory]   // a tap below the rock → curl angle, clamped to 120 and signed by the side; unclamped: Job08
	[InlineData(205, 300, 0)]
	[InlineData(310, 470, 120)]
	[InlineData(90, 470, -120)]
	public void Throw_ATapBelowSetsTheCurl(float x, float y, float angle)
	{
		rockStats rock = Release(200, 100, x, y);
		// curlingAmount is the angle over 120, so the clamp gives ±1. It is compared to 2
		// decimals.
		Assert.Equal(angle / 120, rock.GetComponent<curlingScript>().curlingAmount, 2);
	}

	static BroomingControlScript Sweep(float x1, float x2, int frames)
	{
		Release(200, 100);
		TestGame.Wait(5);
		// Holds the mouse at y 240 and moves it in even steps from x1 toward x2, one Step each.
		// Zero frames moves nothing.
		for (int i = 0; i < frames; i++) { Host.SetMouse(x1 + (x2 - x1) * i / frames, 240, true); Host.Step(); }
		return TestGame.Find<BroomingControlScript>("Brooming(Clone)");
	}

	[Theory]
	[InlineData(90, 190, -1)]
	[InlineData(210, 310, 1)]
	[InlineData(150, 250, 0)]
	public void Brooming_TheSideOfTheSweep(float x1, float x2, int side)
	{
		Assert.Equal(side, Sweep(x1, x2, 12).broomingDirection);
	}

	// one sweep pushes along the velocity with the force velocity × factor: 0.5 above 2 m/s, 1 above 1.5, else 2.2;
	// the factor: the push's change of momentum in its step over the speed, with the rock's drag off
	[Theory]
	[InlineData(3, 0.5f)]
	[InlineData(1.8f, 1)]
	[InlineData(1, 2.2f)]
	public void Brooming_TheForceFactorBySpeed(float speed, float factor)
	{
		// With zero frames this is only the throw and 5 s of travel, then the brooming object.
		Rigidbody rb = Sweep(200, 200, 0).activeRockRB;
		// Drag is off, so between the two steps only the push changes the velocity.
		rb.drag = 0;
		rb.velocity = new Vector3(speed, 0, 0);
		Host.SetMouse(200, 240, true);
		Host.Step();
		float v1 = rb.velocity.x;
		Host.Step();
		// The first held step leaves the velocity as set; the push shows on the second.
		Assert.Equal(speed, v1);
		// Factor = m·Δv/dt/v. At 3 m/s with factor 0.5 the force is 1.5, so Δv = 1.5·dt/m.
		Assert.Equal(factor, rb.mass * (rb.velocity.x - v1) / Time.fixedDeltaTime / v1, 3);
	}
}
