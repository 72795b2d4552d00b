using System.Linq;
using UnityEngine;
using Xunit;

// Job 5: the tournament tree. Slots 0-3 and 10-13 play first (player in 12), then 4-5 and 8-9, the final is 6-7.
public class TournamentTests
{
	static GUITournamentMenu Tree() { return TestGame.Find<GUITournamentMenu>("GUI"); }

	// a running tournament: slots given in `won` have a score of 1 (their opponents 0), plus more prefs
	static GUITournamentMenu Load(string won, params string[] more)
	{
		// "0 3" gives TournamentSlotScore0=1 and TournamentSlotScore3=1. An empty string gives
		// none.
		string[] scores = won.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(s => "TournamentSlotScore" + s + "=1").ToArray();
		TestGame.Start("curling_tournament", prefs: scores.Concat(more).ToArray());
		// Half a second lets a restored tree fill before the test reads it.
		TestGame.Wait(0.5f);
		return Tree();
	}

	/// <summary>
	/// The button at the bottom of the 320x480 screen.
	/// </summary>
	static void Next() { TestGame.Click(160, 454); TestGame.Wait(0.5f); }

	/// <summary>
	/// Indexed by match number: 0-3 first round, 4-5 the semifinals, 6 the final.
	/// </summary>
	static int[][] Pairs = { new[] { 0, 1 }, new[] { 2, 3 }, new[] { 10, 11 }, new[] { 12, 13 }, new[] { 4, 5 }, new[] { 8, 9 }, new[] { 6, 7 } };

	[Fact]
	public void AIMatchesArePlayedUntilThePlayersMatchLoads()
	{
		GUITournamentMenu t = Load("", "TournamentFinale=1");   // a flag left from a finale: this match is none
		// Matches 0-2 are AI pairings. Match 3 is the player's (slots 12 and 13).
		for (int i = 0; i < 3; i++) Next();
		Assert.Equal(3, t.nextMatch);
		Assert.Contains(t.slotCountryName[12] + " -vs- " + t.slotCountryName[13], TestGame.Screen());
		Next();
		TestGame.Wait(0.6f);
		Assert.Equal("curling_apollo", Application.loadedLevelName);     // Tournament=5 from the first start
		Assert.Equal(new[] { 12, 13, 1 }, new[] { "TournamentOponent1Slot", "TournamentOponent2Slot", "TournamentSlotState12" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.NotEqual(PlayerPrefs.GetInt("TournamentSlotScore0"), PlayerPrefs.GetInt("TournamentSlotScore1"));
		Assert.False(PlayerPrefs.HasKey("TournamentFinale"));
	}

	// tapped while a restored tournament's tree is still filling: the match the tree gives is played
	[Fact]
	public void RestoredTournamentTappedEarlyWaitsForItsTree()
	{
		TestGame.Start("curling_tournament", prefs: new[] { "TournamentSlotState0=1", "TournamentSlotState1=2" });
		// Shorter than Load's wait, so the tap comes while the tree is still filling.
		TestGame.Wait(0.3f);
		Next();
		TestGame.Wait(0.6f);
		Assert.Equal(new[] { 0, 1 }, new[] { "TournamentOponent1Slot", "TournamentOponent2Slot" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	// no one entered: nothing to play (the winner by the scores: TreeIsFilledFromTheScores)
	[Fact]
	public void WinnerOfAPairing()
	{
		GUITournamentMenu t = Load("");
		// -1 marks an empty slot.
		t.slotState[0] = -1; t.slotState[1] = -1;
		t.slotScore[0] = 0; t.slotScore[1] = 0;
		Assert.Equal(1, t.DetermineWinner(0, 1));
	}

	// match 3: AIMatchesArePlayedUntilThePlayersMatchLoads; the final: PlayersFinaleIsFlagged; the end: AllAITournamentEndsWithoutDrawsAndIsDeleted
	[Theory]
	[InlineData("", 0)]
	[InlineData("0", 1)]
	[InlineData("0 3", 2)]
	[InlineData("0 3 11 12", 4)]
	[InlineData("0 3 11 12 5", 5)]
	public void NextMatchesGoRoundByRound(string won, int next)
	{
		// "0 3 11 12 5": all four first matches and match 4 are decided, so match 5 (slots 8-9) is
		// next.
		GUITournamentMenu t = Load(won);
		Assert.Equal(next, t.nextMatch);
		Assert.Equal(new Vector2(Pairs[next][0], Pairs[next][1]), t.nextMatchOponents);
	}

	// a restored tournament fills the next slot with the winner's country and state (the player in 1 here); the pairing's winner: 1, 2, or 0 still to play
	[Theory]
	[InlineData(3, 1, "de", 2, 1)]
	[InlineData(1, 3, "fr", 1, 2)]
	[InlineData(2, 2, "", 0, 0)]
	public void TreeIsFilledFromTheScores(int score0, int score1, string country, int state, int winner)
	{
		GUITournamentMenu t = Load("", "TournamentSlotCountry0='de'", "TournamentSlotCountry1='fr'", "TournamentSlotState1=1",
			"TournamentSlotScore0=" + score0, "TournamentSlotScore1=" + score1);
		Assert.True(t.locked);
		Assert.Equal(country, t.slotCountry[4]);
		Assert.Equal(state, t.slotState[4]);
		Assert.Equal(winner, t.DetermineWinner(0, 1));
	}

	// random countries never repeat; picking a country in use closes the slot that held it
	[Fact]
	public void CountriesStayUnique()
	{
		GUITournamentMenu t = Load("");
		for (int n = 0; n < 5; n++)     // entering again draws new countries
		{
			Assert.Equal(8, new[] { 0, 1, 2, 3, 10, 11, 12, 13 }.Select(i => t.slotCountry[i]).Where(c => c != "").Distinct().Count());
			Host.Load("curling_tournament");
			TestGame.Wait(0.5f);
			t = Tree();
		}
		int flag = System.Array.IndexOf(t.countries, t.slotCountry[1]);
		TestGame.Click(37, 36);                                            // edit slot 0
		// Flags sit five to a row in 52x39 cells from (34, 139). Flag 7 is hit at (158, 193).
		TestGame.Click(34 + flag % 5 * 52 + 20, 139 + flag / 5 * 39 + 15);  // the flag of slot 1
		TestGame.Click(160, 454);
		Assert.Equal(t.countries[flag], t.slotCountry[0]);
		Assert.Equal(-1, t.slotState[1]);
		TestGame.Click(64, 110);      // a slot of the next round, confirmed as it is: no country, none closed
		TestGame.Click(160, 454);
		Assert.Equal(new[] { "", t.countries[flag] }, new[] { t.slotCountry[4], t.slotCountry[0] });
	}

	// a filled slot empties the slots that feed it and makes its own match open again
	[Fact]
	public void FillSlotClearsTheMatchesBelowIt()
	{
		GUITournamentMenu t = Load("");
		// Filling 6 clears 4 and 5. Filling 4 then clears 0 and 1 and reopens 6 (state 0).
		t.FillSlot(6, 1, 2);
		t.FillSlot(4, 0, 2);
		Assert.Equal(new[] { -1, -1, 2, -1, 0 }, new[] { t.slotState[0], t.slotState[1], t.slotState[4], t.slotState[5], t.slotState[6] });
		Assert.Equal("at", t.slotCountry[4]);
	}

	// a slot edited to empty loses its match: the other side goes on with a score of 1
	[Theory]
	[InlineData(37, 0, 1)]
	[InlineData(97, 1, 0)]
	public void EmptySlotGivesAWalkover(float x, int empty, int winner)
	{
		GUITournamentMenu t = Load("");
		TestGame.Click(x, 36);
		TestGame.Click(238, 90);      // empty
		TestGame.Click(160, 454);
		Assert.Equal(-1, t.slotState[empty]);
		Next();
		// The walkover scores 1:0 without a match being played.
		Assert.Equal(new[] { 1, 0 }, new[] { t.slotScore[winner], t.slotScore[empty] });
		Assert.Equal(t.slotCountry[winner], t.slotCountry[4]);
		Assert.Equal(1, t.nextMatch);
	}

	[Fact]
	public void PlayersFinaleIsFlagged()
	{
		// Slots 4 and 9 won the semifinals, so the final 6-7 is next and holds the player.
		Load("0 3 11 12 4 9");
		Next();
		TestGame.Wait(0.6f);
		Assert.Equal("curling_apollo", Application.loadedLevelName);
		Assert.Equal(new[] { 6, 7, 1 }, new[] { "TournamentOponent1Slot", "TournamentOponent2Slot", "TournamentFinale" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	// with AI in every slot no match ends in a draw; the finished tournament is deleted and the main menu loads
	[Fact]
	public void AllAITournamentEndsWithoutDrawsAndIsDeleted()
	{
		// The player's slot set to AI, so every match is simulated.
		GUITournamentMenu t = Load("", "TournamentSlotState12=2");
		for (int i = 0; i < 7; i++) Next();
		Assert.All(Pairs, p => Assert.NotEqual(t.slotScore[p[0]], t.slotScore[p[1]]));
		Assert.Equal(7, t.nextMatch);
		// Match 7 and (-1, -1) mean nothing is left to play.
		Assert.Equal(new Vector2(-1, -1), t.nextMatchOponents);
		Assert.Contains(t.slotScore[6] + " : " + t.slotScore[7], TestGame.Screen());
		Next();
		TestGame.Wait(1);
		Assert.Equal("curling_mainMenu", Application.loadedLevelName);
		Assert.DoesNotContain(Host.Prefs().Keys, k => k.StartsWith("Tournament"));
	}
}
