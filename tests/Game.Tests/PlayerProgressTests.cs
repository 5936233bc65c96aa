using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The saved progress, through the game code that keeps it: a fresh game in its own data folder.
public class PlayerProgressTests : GameTest
{
	const int FirstPuzzle = PlayerProgress.firstpuzzleY * 25 + PlayerProgress.firstpuzzleX;

	public PlayerProgressTests()
	{
		StartGame();
	}

	public override void Dispose()
	{
		int exceptions = Engine.Exceptions.Count;
		string first = exceptions > 0 ? Engine.Exceptions[0].ToString() : "";
		base.Dispose();
		Assert.True(exceptions == 0, first);
	}

	static object PopupField(string name)
	{
		return typeof(Popup).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Popup.comp);
	}

	static void PressPopupButton(Popup.popupid id)
	{
		Popup.comp.popupID = id;
		Popup.comp.processPopupButtonPress0();
	}

	static void OpenPuzzle(int puzzle)
	{
		Grid.comp.gridX = puzzle % 25;
		Grid.comp.gridY = puzzle / 25;
		Grid.comp.validGrids[0] = puzzle;
		Grid.comp.SetPuzzleMode();
	}

	[Fact]
	public void CoinsAreSpentOnAShuffleAndGivenOnceWhenShort()
	{
		int coins = PlayerProgress.GetCoins();
		FrontEnd.comp.StartShuffle();
		Assert.Equal(coins - PlayerProgress.getcostpershuffle(), PlayerProgress.GetCoins());

		PressPopupButton(Popup.popupid.NOT_ENOUGH_COINS);
		Assert.Equal(coins - PlayerProgress.getcostpershuffle() + PlayerProgress.getGiftCoins(), PlayerProgress.GetCoins());
		PressPopupButton(Popup.popupid.NOT_ENOUGH_COINS);
		Assert.Equal(coins - PlayerProgress.getcostpershuffle() + PlayerProgress.getGiftCoins(), PlayerProgress.GetCoins());
	}

	[Fact]
	public void APuzzleIsStartedThenBeatenAndALockedOneIsBoughtOpen()
	{
		OpenPuzzle(FirstPuzzle);
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(FirstPuzzle));
		Titles.comp.SolvePuzzle();
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(FirstPuzzle));
		Assert.True(PlayerProgress.HasPlayerBeatenFirstPuzzle());
		Assert.Equal(1, PlayerProgress.GetNumberOfSectionsCompleted());

		int next = FirstPuzzle + 1;
		Assert.True(PlayerProgress.IsThisPuzzleLocked(next));
		int tokens = PlayerProgress.GetTokens();
		OpenPuzzle(next);
		Assert.False(PlayerProgress.IsThisPuzzleLocked(next));
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(next));
		Assert.Equal(tokens - TextDataCreator.comp.getInitialTokenCost(next), PlayerProgress.GetTokens());
	}

	[Fact]
	public void SavedProgressIsReadBackAfterARestart()
	{
		OpenPuzzle(FirstPuzzle);
		Titles.comp.SolvePuzzle();
		PlayerProgress.SetCoins(1234);
		PlayerProgress.SetPlayerOwnsTrophy(7);
		PlayerProgress.SetChallengeBoardPlayed(42);

		RestartGame();

		Assert.Equal(1234, PlayerProgress.GetCoins());
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(FirstPuzzle));
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(7));
		Assert.Equal(7, PlayerProgress.GetLastTrophyFound());
		Assert.Equal(42, PlayerProgress.challengeBoardsPlayed[0]);
		Assert.Equal(-1, PlayerProgress.challengeBoardsPlayed[1]);
	}

	[Fact]
	public void TheDailyRewardDayCountsConsecutiveDays()
	{
		Assert.Equal(1, PlayerProgress.GetTodaysDayNum());
		Assert.Equal(1, PlayerProgress.GetTodaysDayNum());

		int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		PlayerPrefs.SetInt("rewardday", today - 1);
		PlayerPrefs.SetInt("rewardstreak", 2);
		PlayerPrefs.Save();
		RestartGame();
		PressPopupButton(Popup.popupid.GIVE_DAILY_REWARDS);
		Assert.Equal(Dravevia.ConfigHandler.GetInt("day3tokenrewards"), PopupField("giftboxtokensreward"));
		Assert.Equal(3, PlayerProgress.GetTodaysDayNum());
	}

	[Fact]
	public void TokensBelowTheCapComeBackOnTime()
	{
		PlayerProgress.SetTokens(PlayerProgress.getMaxRegenTokens() - 2);
		Info.comp.UpDateTokenText();
		int now = (int)DateTime.Now.TimeOfDay.TotalSeconds;
		Assert.InRange(PlayerProgress.getTokenTime() - now, 1198, 1200);
		Assert.EndsWith("(" + PlayerProgress.makeasmalltimestring(PlayerProgress.getTokenTime() - now) + ")", Info.comp.tokensText.text);

		// A token is due a second ago, while the game was not running.
		PlayerPrefs.SetInt("tokentime", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1);
		PlayerPrefs.Save();
		RestartGame();
		Assert.Equal(PlayerProgress.getMaxRegenTokens() - 1, PlayerProgress.GetTokens());
		Assert.InRange(PlayerProgress.getTokenTime() - (int)DateTime.Now.TimeOfDay.TotalSeconds, 1197, 1200);
	}
}
