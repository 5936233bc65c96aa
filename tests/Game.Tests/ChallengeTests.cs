using System;
using UnityEngine;
using Xunit;

// The 24-hour challenge and the daily gift, through the start. The saved progress has the three
// sections beaten that show the challenge button (FrontEnd: GetChallengeThreshold), written with
// PlayerProgress's own setters before the start loads it.
public class ChallengeTests : GameTest
{
	public ChallengeTests()
	{
		for (int x = 11; x <= 13; x++)
			PlayerProgress.UpdateIndividualPuzzle(x, PlayerProgress.firstpuzzleY, 2);
		PlayerProgress.SetAchievementWon(0);
		PlayerPrefs.SetInt("helpatstartshown", 1);
	}

	// Takes the board's pairs off in the order it was dealt to be solvable (the hint's order), each
	// as the tap on a pair's second tile does (Grid.SeeIfAPairExists).
	static void ClearBoard()
	{
		FrontEnd f = FrontEnd.comp;
		for (int i = 0; i < 144 && f.tilelayoutinfo[f.OrderToRemove[i]].onoroff == 1; i += 2)
		{
			Grid.comp.tile1highlighted = f.OrderToRemove[i];
			Grid.comp.tile2highlighted = f.OrderToRemove[i + 1];
			Assert.True(Grid.comp.SeeIfAPairExists());
			Engine.Frame();
		}
	}

	[Fact]
	public void ARunOfBoardsPaidInCoinsEndsInThePrizeMachine()
	{
		// Today's second run (two boards); the collection lacks one tile and enough games were
		// played to be sure of a new one.
		PlayerProgress.SetChallengeTimeStamp();
		PlayerProgress.SetChallengeNumGames(2);
		PlayerPrefs.SetInt("dailyrewardday", Today());
		PlayerProgress.SetNumTournamentGamesPlayed(PlayerProgress.NumGamesPlayedToDefoGetNewTile);
		for (int i = 1; i < 144; i++)
			PlayerProgress.SetTilesetOwned(i);
		RestartGame();
		Assert.Contains("NuiText challengelabel at 568 112 \"24 hour challenge\"", ScreenText());
		Assert.Matches("challengetimelabel at .* \"\\d+ hours?, \\d+ minutes? \\d+ seconds? left\"", ScreenText());

		Tap("NuiButton mainmenubutton");
		WaitFor(Popup.popupid.CHALLENGE_BEGIN);
		Assert.Contains("\"Complete 2 games\"", ScreenText());
		int coins = PlayerProgress.GetCoins();
		Tap("NuiButton playchallengebutton1");
		Assert.Equal(coins - PlayerProgress.CoinsNeededForChallenge, PlayerProgress.GetCoins());

		ClearBoard();
		WaitFor(Popup.popupid.CHALLENGE_SECTION_BEATEN);
		Assert.Contains("\"Beaten 1 section, 1 to go!\"", ScreenText());
		Tap("NuiButton popupbutton");
		RunUntil(() => !Popup.comp.doingPopup);
		ClearBoard();
		WaitFor(Popup.popupid.CHALLENGE_GATCHA);
		Assert.Contains("NuiText gatchaMessage at 671 82 \"Tap the machine to win a tile!\"", ScreenText());
		Assert.Contains("NuiText popupTitle at 671 588 \"Congratulations!\"", ScreenText());
		Assert.Equal(3, PlayerProgress.GetChallengeNumGames());

		coins = PlayerProgress.GetCoins();
		int tokens = PlayerProgress.GetTokens();
		Tap("NuiButton challengeGatcha");
		RunUntil(() => Popup2.comp.playingChallengeStatus == 5);
		for (int i = 0; i < 5; i++)
			Tap("NuiButton prizeBall" + i);
		RunUntil(() => Popup2.comp.playingChallengeStatus == 7);
		// The missing tile completes the set, which unlocks the next one; the four duplicates pay
		// coins or tokens.
		Assert.Contains("\"144 tiles collected\"", ScreenText());
		Assert.Contains("\"You unlocked a new tile set!\"", ScreenText());
		Assert.Equal(1, PlayerProgress.NumExtraTileSets);
		Assert.Equal(4, (PlayerProgress.GetCoins() - coins) / Dravevia.ConfigHandler.GetInt("NumCoinsForDuplicateTile") + (PlayerProgress.GetTokens() - tokens) / Dravevia.ConfigHandler.GetInt("NumTokensForDuplicateTile"));

		Commands.Run("key escape");
		Assert.Contains("NuiButton gatchaDone", ScreenText());
		Tap("NuiButton gatchaDone");
		RunUntil(() => Example.gameStatus == (int)Example.gamestatus.MENU && !Popup.comp.doingPopup);
		Assert.DoesNotContain("tilefanfare", ScreenText());
		Assert.Contains("NuiText challengelabel at 568 112 \"24 hour challenge\"", ScreenText());
	}

	[Fact]
	public void TheChallengeBoardLaysAllItsTilesOnTheGrid()
	{
		StartGame();
		FrontEnd f = FrontEnd.comp;
		f.InitialSetupOfTilesChallenge();
		for (int i = 0; i < 144; i++)
		{
			int x = f.tilelayoutinfo[i].xco, y = f.tilelayoutinfo[i].yco;
			Assert.True(f.tilelayoutinfo[i].onoroff == 1 && x + 1 < 40 && y + 1 < 20 && !f.boardspacefree[x + 1 + (y + 1) * 40]);
		}
	}

	[Fact]
	public void TheNextChallengeWaitsForANewDay()
	{
		PlayerProgress.SetChallengeTimeStamp();
		PlayerProgress.SetChallengeNumGames(PlayerProgress.NumMaxChallenges + 1);
		RestartGame();
		Assert.Matches("challengetimelabel at .* locked \"\\d+ hours?, \\d+ minutes? \\d+ seconds?\"", ScreenText());
		Assert.Contains("NuiText challengelabel at 568 112 locked \"Next challenge\"", ScreenText());
		Tap("NuiButton mainmenubutton");
		Commands.Run("wait 1");
		Assert.Equal((int)Example.gamestatus.MENU, Example.gameStatus);
		Assert.False(Popup.comp.doingPopup);

		// The saved day is yesterday.
		Engine.Quit();
		PlayerPrefs.SetInt("challengeday", Today() - 1);
		RestartGame();
		Assert.Contains("NuiText challengelabel at 568 112 \"24 hour challenge\"", ScreenText());
		Tap("NuiButton mainmenubutton");
		WaitFor(Popup.popupid.GIVE_DAILY_REWARDS);
		Assert.Equal(1, PlayerProgress.GetChallengeNumGames());
	}

	[Fact]
	public void TheFirstGameScreenOfADayGivesTheStreaksGift()
	{
		// The gift was last opened yesterday, on the second day of a streak.
		PlayerPrefs.SetInt("dailyrewardday", Today() - 1);
		PlayerPrefs.SetInt("rewardday", Today() - 1);
		PlayerPrefs.SetInt("rewardstreak", 2);
		RestartGame();
		Commands.Run("wait 1");
		Assert.False(Popup.comp.doingPopup);
		TapPlay();
		WaitFor(Popup.popupid.GIVE_DAILY_REWARDS);
		// The gift has no X: the back key leaves it unopened where it is.
		Commands.Run("key escape");
		Commands.Run("wait 1");
		Assert.Matches("NuiText popupTitle at \\d+ \\d+ \"Daily reward\"", ScreenText());
		int tokens = PlayerProgress.GetTokens();
		Tap("NuiButton popupbutton");
		Commands.Run("wait 4");
		int gift = Dravevia.ConfigHandler.GetInt("day3tokenrewards");
		Assert.Matches("TreasureBoxBubbleText1 at \\d+ \\d+ \"" + gift + "\"\\s+NuiText TreasureBoxBubbleText2 at \\d+ \\d+ \"tokens\"", ScreenText());
		Assert.Equal(tokens + gift, PlayerProgress.GetTokens());
		Tap("NuiButton popupbutton");
		RunUntil(() => !Popup.comp.doingPopup);

		// Started again the same day: no gift.
		Engine.Quit();
		RestartGame();
		TapPlay();
		Commands.Run("wait 2");
		Assert.False(Popup.comp.doingPopup);
	}
}
