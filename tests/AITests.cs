using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The AI opponent (job 13), two AI players (14), the throw recorder (19), and the AI's rules: its grid, its Find* choices, its decisions.
public class AITests
{
	static GameControlScript G { get { return MatchTests.G; } }

	// venice against the AI (matchType 1: the AI plays Red, AITeam -1), one round, start window not yet tapped
	static GameControlScript Venue(int turns, int matchType = 1)
	{
		TestGame.Start("curling_venice", prefs: TestGame.Match(turns, 1, matchType));
		return G;
	}

	static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
	{
		Assert.True((expected - actual).magnitude < within, "expected " + expected + ", was " + actual);
	}

	// the index of the AI's remembered throw in "AI chose throw [Guard ]#N"
	static int Chosen(string log)
	{
		// The last such line counts when the AI chose more than once. The text after '#' must be
		// only the number, or int.Parse throws.
		string line = log.Split('\n').Last(l => l.StartsWith("AI chose throw"));
		return int.Parse(line.Substring(line.IndexOf('#') + 1));
	}

	[Fact]
	public void Job13_TheAIDecidesShowsTheSkipAndItsRockEndsWhereItRemembers()
	{
		GameControlScript g = Venue(4);
		// One second for the start window, a tap to dismiss it, then 0.1 s for the AI to decide.
		string log = TestGame.Printed(() => { TestGame.Wait(1); MatchTests.Tap(); TestGame.Wait(0.1f); });
		Assert.Contains("AI's turn", TestGame.Screen());
		Assert.Contains("AI Decision: placing guard", log);
		int k = Chosen(log);
		AIMemory m = g.AI.AIMG;
		Assert.Contains(m.pathF[k], new[] { 2, 3 });
		// Boxed floats compare exactly, so the AI must use the remembered values unchanged.
		Assert.Equal(new object[] { m.AoTav[k], m.AoTfs[k], m.AoTca[k] }, new object[] { g.AI.accelerationVector, g.AI.forceStrength, g.AI.curlingAngle });
		Assert.Equal(m.AoTpos[k], g.rocksStats[0].GetComponent<skipAIRockPath>().rPos);
		// finalPos is kept relative to the house, so world position = housePos - relative, as
		// Place below builds it.
		Vector3 end = g.housePos - m.finalPos[k];
		// A negative curl angle brings out the left skip, and any other the right one.
		GameObject skip = GameObject.Find(g.AI.curlingAngle < 0 ? "skip_left(Clone)" : "skip_right(Clone)");
		Assert.Equal(end, skip.transform.position);
		rockStats rock = g.rocksStats[0];
		Assert.Equal(g.AITeam, rock.team);
		// 25 s lets the thrown rock come to rest before the end checks.
		TestGame.Wait(25);
		Assert.False(rock.isMoving);
		Assert.Contains("next turn in", TestGame.Screen());
		Near(end, rock.transform.position);
	}

	[Fact]
	public void Job13_TheSkipPutsTheAIsRockBackOnItsRememberedPath()
	{
		GameControlScript g = Venue(4);
		string log = TestGame.Printed(() => { TestGame.Wait(1); MatchTests.Tap(); TestGame.Wait(1.5f); });
		rockStats rock = g.rocksStats[0];
		Assert.True(rock.rigidbody.velocity.x > 1);   // thrown 1 s after the decision, the skip takes over at 2 s
		// Knocks the rock 1 m off its path in z while the skip steers it. It must still end within
		// 0.05 of the remembered spot.
		rock.transform.position += new Vector3(0, 0, 1);
		TestGame.Wait(25);
		Near(g.housePos - g.AI.AIMG.finalPos[Chosen(log)], rock.transform.position);
	}

	[Fact]
	public void Job14_TwoAIPlayersLetsTheAIPlayTheOtherTeamToo()
	{
		GameControlScript g = Venue(2);
		// Added after the scene is loaded, linked to this game and switched on.
		TestGame.Add<TwoAIPlayers>("TwoAIPlayers", c => { c.on = true; c.GameControlScript = g; });
		TestGame.Wait(1);
		MatchTests.Tap();
		TestGame.Wait(25);
		// The second tap skips the next-turn countdown; by turn 1 the AI has taken over team 1.
		MatchTests.Tap();
		TestGame.Wait(0.5f);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { g.currentTurn, g.whosTurn, g.AITeam });
		Assert.Contains("AI's turn", TestGame.Screen());
		Assert.Same(g.rocksStats[1].transform, g.AI.addForceOnTouch.activeRock);
		Assert.NotNull(g.rocksStats[1].GetComponent<skipAIRockPath>());
	}

	[Fact]
	public void Job19_TheRecorderPrintsThePlayersThrowInTheMemoryFormat()
	{
		GameControlScript g = Venue(2, 0);
		TestGame.Add<TEMP_rockMotionAnalyzationScript>("TEMP_RockMotionAnalyzer", c => { });
		TestGame.Wait(1);
		MatchTests.Tap();
		TestGame.Wait(0.5f);
		rockStats rock = null;
		string log = TestGame.Printed(() => rock = MatchTests.Throw(100, 215));
		AIMemory m = new GameObject("memory").AddComponent<AIMemory>();
		// Single fails unless the recorder printed exactly one memory line.
		JsonUtility.FromJsonOverwrite(log.Split('\n').Single(l => l.StartsWith("{\"pathA\"")), m);
		Vector3 rel = rock.returnRelativePosition(g.housePos);
		Near(rel, m.finalPos[0], 0.0001f);
		Assert.Equal(new[] { 4, 4, 4, -1, 4 }, new[] { m.pathA[0], m.pathB[0], m.pathC[0], m.pathD[0], m.pathF[0] });   // rests at z 0.4: cell 4
		// Compared after rounding to whole numbers.
		Assert.Equal(266, m.AoTfs[0], 0);
		Near(m.AoTlpos[0] + m.AoTvel[0] * 0.02f, m.AoTpos[0], 0.01f);   // the take-over state: one physics step after the last position
		// Every memory field is an array with exactly one entry, for one recorded throw.
		Assert.All(typeof(AIMemory).GetFields(), f => Assert.Single((Array)f.GetValue(m)));
	}

	// a rock of the team in the game's next free slot, at this position relative to the house
	static rockStats Place(GameControlScript g, int team, float x, float z)
	{
		int turn = g.currentTurn;
		// The first free slot becomes the current turn so SpawnRock fills it. With no free slot,
		// FindIndex gives -1.
		g.currentTurn = Array.FindIndex(g.rocks, r => r == null);
		g.SpawnRock(team);
		rockStats rock = g.rocksStats[g.currentTurn];
		rock.transform.position = g.housePos - new Vector3(x, 0, z);
		// Restores the match's turn, so placed rocks do not advance it.
		g.currentTurn = turn;
		return rock;
	}

	[Fact]
	public void AnalyzeSituation_CountsRocksPerCellAndTheAIsOwnTenfold()
	{
		GameControlScript g = Venue(4);
		// relative x, z, 1 for the AI's rock: each pair probes a row or cell bound from both sides
		float[,] rocks = { { 6.69f, 2.29f, 1 }, { 6.71f, 0, 0 }, { 2.05f, -1.58f, 0 }, { 2.03f, -1.56f, 0 }, { 0.76f, -0.95f, 1 }, { 0.74f, -0.93f, 0 },
			{ -0.74f, -0.32f, 0 }, { -0.76f, -0.30f, 0 }, { -2.19f, 0.31f, 0 }, { -2.21f, 0.32f, 1 }, { 1.0f, 0.32f, 0 },
			{ 0, 0.99f, 1 }, { 0, 1.64f, 0 }, { -1.0f, 1.65f, 0 }, { 1.0f, 0.98f, 0 } };
		// Teams are +1 and -1, so -AITeam is the player.
		for (int i = 0; i < rocks.GetLength(0); i++) Place(g, rocks[i, 2] == 1 ? g.AITeam : -g.AITeam, rocks[i, 0], rocks[i, 1]);
		Place(g, 1, 4, 0).inTheGame = false;
		// currentScore is expected to mirror scores[0].
		GameControlScript.scores[0] = 2;
		g.AI.AnalyzeSituation();
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 10 }, g.AI.posGridA);
		Assert.Equal(new[] { 0, 11, 0, 0, 2, 0, 0 }, g.AI.posGridB);
		Assert.Equal(new[] { 0, 0, 2, 0, 0, 11, 0 }, g.AI.posGridC);
		Assert.Equal(new[] { 0, 0, 0, 2, 0, 0, 1 }, g.AI.posGridD);
		Assert.Equal(2, g.AI.currentScore);
	}

	// AIMN's draws to 3 (#6-8) cross A3/B3, A2/B3, A4/B3; to 2 (#3-5) A2/B2, A1/B1, A3/B2; to 4 (#9-11) A4/B4, A3/B4, A5/B5
	[Theory]
	[InlineData("FindPathTo", 3, "A3", new[] { 7, 8 })]
	[InlineData("FindPathTo", 3, "B3", new int[0])]
	[InlineData("FindPathToC", 2, "A2", new[] { 4, 5 })]
	[InlineData("FindPathToC", 4, "B4", new[] { 11 })]
	[InlineData("FindGuardForA", 5, "A5", new[] { 15, 16, 17 })]
	[InlineData("FindGuardForA", 7, "", new int[0])]
	[InlineData("FindTakeoutFor", 3, "A3 B3", new[] { 3, 4, 5 })]
	[InlineData("FindTakeoutFor", 1, "", new int[0])]
	public void Find_ChoosesOnlyThrowsThatCrossNoOccupiedCell(string method, int cell, string occupied, int[] expected)
	{
		AI ai = Venue(4).AI;
		// "A3" marks posGridA[3] occupied; the digit is the cell index.
		foreach (string c in occupied.Split(' ', StringSplitOptions.RemoveEmptyEntries)) (c[0] == 'A' ? ai.posGridA : ai.posGridB)[c[1] - '0'] = 1;
		int[] found = null;
		// Find* results vary between calls, so 40 calls are collected, duplicates dropped and the
		// rest sorted. -1 stands for no fitting throw.
		TestGame.Printed(() => found = Enumerable.Range(0, 40).Select(_ => (int)typeof(AI).GetMethod(method).Invoke(ai, new object[] { cell })).Distinct().OrderBy(n => n).ToArray());
		// An empty expectation means every call returned -1.
		Assert.Equal(expected.Length == 0 ? new[] { -1 } : expected, found);
	}

	// rocks: "pC3" a player's rock in C3, "aC2" the AI's; kind: N draw (AIMN), T takeout (AIMT); cells: where the throw ends (takeouts: the cell it clears);
	// the first throw of a longer match, a guard: Job13
	[Theory]
	[InlineData(-1, 0, 0, 2, "", "placing guard", 'N', new[] { 3 })]
	[InlineData(-1, 1, 1, 4, "pC3", "someone in C3 with no guard: Takeout", 'T', new[] { 3 })]
	[InlineData(-1, 1, 1, 4, "pC2", "someone in C2 with no guard: Takeout", 'T', new[] { 2 })]
	[InlineData(-1, 1, 1, 4, "pC4", "someone in C4 with no guard: Takeout", 'T', new[] { 4 })]
	[InlineData(-1, 0, 1, 4, "pA2", "found guard, getting behind it", 'N', new[] { 2 })]
	[InlineData(1, 1, 3, 4, "aC2 pA3", "put something in C3!", 'N', new[] { 3 })]
	public void Think_ChoosesAThrowForTheScoreAndTheHouse(int aiTeam, int score, int turn, int turns, string rocks, string decision, char kind, int[] cells)
	{
		GameControlScript g = Venue(turns);
		AI ai = g.AI;
		// Row letters A-D map to relative x, and cell digits 0-6 to relative z.
		float[] rowX = { 4, 1.4f, 0, -1.5f }, cellZ = { -1.9f, -1.25f, -0.63f, 0, 0.65f, 1.3f, 1.95f };
		// Both are set, so the turn belongs to the AI whichever team it plays.
		g.AITeam = g.whosTurn = aiTeam;
		foreach (string r in rocks.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			Place(g, r[0] == 'a' ? aiTeam : -aiTeam, rowX[r[1] - 'A'], cellZ[r[2] - '0']);
		g.currentTurn = turn;
		GameControlScript.scores[0] = score;
		g.SpawnRock(aiTeam);
		g.SpawnAimShootScriptOn(g.rocks[turn].transform.Find("rock"));
		// Think is run to its end by MoveNext alone, so its yields take no game time.
		string log = TestGame.Printed(() => { System.Collections.IEnumerator think = ai.Think(); while (think.MoveNext()) { } });
		Assert.Contains("AI Decision: " + decision, log);
		AIMemory m = kind == 'N' ? ai.AIMN : ai.AIMT;
		int k = Chosen(log);
		Assert.Equal(new object[] { m.AoTav[k], m.AoTfs[k], m.AoTca[k] }, new object[] { ai.accelerationVector, ai.forceStrength, ai.curlingAngle });
		Assert.Equal(m.AoTpos[k], g.rocksStats[turn].GetComponent<skipAIRockPath>().rPos);
		Assert.Contains(kind == 'T' ? m.pathC[k] : m.pathF[k], cells);
		// A draw's path may cross no occupied A or B cell.
		if (kind == 'N') Assert.Equal(0, ai.posGridA[m.pathA[k]] + ai.posGridB[m.pathB[k]]);
		Assert.NotNull(GameObject.Find((kind == 'T' ? "skip_takeout" : ai.curlingAngle < 0 ? "skip_left" : "skip_right") + "(Clone)"));
	}
}
