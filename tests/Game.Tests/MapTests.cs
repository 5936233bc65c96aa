using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The map of puzzles, a cleared puzzle and the kept progress, from a new player's start, by taps
// on what `screen` lists ("MapIcon 11,7 at 537 276 MapEasy_Ao.png": column,row, centre, picture).
public class MapTests : GameTest
{
	static string[] Lines(string kind)
	{
		return ScreenText().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(kind)).ToArray();
	}

	// The line of a map icon, or null while it is not shown (the chosen one blinks).
	static string Icon(string name)
	{
		return Lines("MapIcon " + name + " at ").FirstOrDefault();
	}

	// Closes tips and popups (their X, else their one button) until the map shows with none; returns
	// every screen seen on the way.
	static List<string> TapThroughToTheMap()
	{
		List<string> seen = new List<string>();
		Func<bool> onMap = () => Grid.comp.viewMode == 1f && !Popup.comp.doingPopup && Popup.popupQueue[0] == Popup.popupid.NONE && !Tutorials.comp.doingTutorial;
		for (int i = 0; i < 30 && !onMap(); i++)
		{
			Commands.Run("wait 1");
			string screen = ScreenText();
			seen.Add(screen);
			string button = new[] { "NuiButton tutorialxbutton", "NuiButton popupxbutton", "NuiButton popupbutton" }.FirstOrDefault(b => screen.Contains(b + " at "));
			if (button != null)
				Tap(button);
		}
		Assert.True(onMap());
		seen.Add(ScreenText());
		return seen;
	}

	// A new player's Play with the first popups closed, the first puzzle's tutorial pair and then
	// its other pairs tapped off, and the popups that follow, to the map.
	List<string> BeatTheFirstPuzzle()
	{
		Play();
		RunUntil(() => ScreenText().Contains("\"" + Dravevia.TextHandler.GetString("MJtutorial3Mess") + "\""));
		TapAt(Lines("Tile 39 at ")[0]);
		TapAt(Lines("Tile 36 at ")[0]);
		TapPairsOff();
		return TapThroughToTheMap();
	}

	// Opens a puzzle from the map: its icon, then the title box's play button.
	static void Play(string icon)
	{
		TapAt(Icon(icon));
		Commands.Run("wait 1");
		TapAt(Lines("NuiButton titleboxtickButton at ")[0]);
		Commands.Run("wait 1");
	}

	[Fact]
	public void FirstPuzzleClearedGivesItsRewardAndRevealsItAndOpensTheSectionsAround()
	{
		string seen = string.Join("\n", BeatTheFirstPuzzle());
		Assert.Contains("\"Section complete!\"", seen);
		Assert.Contains("NuiText TreasureBoxBubbleText1 at 571 464 \"50\"", seen);
		Assert.Contains("\"Quest progress\"", seen);
		Assert.Contains("\"Up and running\"", seen);
		Assert.Contains("MapIcon 12,7 at 568 276 Icon_Reveal", seen);
		Assert.Contains("\"New sections are open next to the one you completed.\"", seen);
		Commands.Run("wait 5");
		Assert.Equal("MapIcon 12,7 at 568 276 Map_Acs.png", Icon("12,7"));
		foreach (string around in new[] { "11,6", "12,6", "13,6", "11,7", "13,7", "11,8", "12,8", "13,8" })
			Assert.EndsWith(" MapEasy_Ao.png", Icon(around));
		Assert.EndsWith(" MapEasy_Al.png", Icon("10,7"));
		Assert.Contains("NuiText progressText at 500 565 \"1/400\"", ScreenText());
		Assert.Equal(1, PlayerProgress.GetNumberOfSectionsCompleted());
	}

	[Fact]
	public void TrophyPuzzleClearedByTapsShowsItsWord()
	{
		BeatTheFirstPuzzle();
		int coins = PlayerProgress.GetCoins();
		Play("8,7");
		TapPairsOff();
		string seen = string.Join("\n", TapThroughToTheMap());
		Assert.Contains("\"Section complete!\"", seen);
		Assert.Contains("\"You found a trophy!\"", seen);
		Assert.Contains("NuiFlowingText popuptext2 at 671 246 \"East Wind\"", seen);
		Assert.Contains("MapIcon 8,7 at 444 276 Icon_Reveal", seen);
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(TextDataCreator.comp.IsSquareaTrophySquare(7 * 25 + 8)));
		Assert.True(PlayerProgress.GetCoins() >= coins + 50);
		Assert.Equal(2, PlayerProgress.GetNumberOfSectionsCompleted());
	}

	[Fact]
	public void MapZoomsToATappedPuzzleDragsPinchesOutAndPlaysItFromItsTitleBox()
	{
		BeatTheFirstPuzzle();
		Assert.Equal("MapIcon 13,7 at 599 276 MapEasy_Ao.png", Icon("13,7"));

		// A tap zooms in on the puzzle and opens its title box on the other half.
		TapAt(Icon("11,7"));
		Commands.Run("wait 1");
		Assert.Equal("MapIcon 13,7 at 695 270 MapEasy_Ao.png", Icon("13,7"));
		Assert.Single(Lines("NuiText titleboxnametext at 763 400 "));
		Assert.Single(Lines("NuiButton titleboxtickButton at 763 72 "));

		// A drag on the map's open half moves it; a pinch zooms it back out.
		Commands.Run("drag 300 300 400 300");
		Commands.Run("wait 0.5");
		Assert.Equal("MapIcon 13,7 at 815 270 MapEasy_Ao.png", Icon("13,7"));
		Commands.Run("pinch 300 300");
		Commands.Run("wait 1");
		Assert.Equal("MapIcon 13,7 at 599 276 MapEasy_Ao.png", Icon("13,7"));

		// The box's X closes it; its play button starts the puzzle.
		TapAt(Lines("NuiButton titleboxxButton at ")[0]);
		Commands.Run("wait 3");
		Assert.Empty(Lines("NuiText titleboxnametext at "));
		Play("11,7");
		Assert.Equal(0f, Grid.comp.viewMode);
		Assert.NotEmpty(Lines("Tile "));
		Assert.Empty(Lines("MapIcon "));
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(7 * 25 + 11));
	}

	[Fact]
	public void LockedPuzzleOpensForItsTokensAndWithTooFewTheStoreIsOffered()
	{
		BeatTheFirstPuzzle();
		int tokens = PlayerProgress.GetTokens();
		TapAt(Icon("10,7"));
		Commands.Run("wait 1");
		Assert.Single(Lines("NuiText titleboxCost at 763 77 \"Cost: 1 tokens\""));
		TapAt(Lines("NuiButton titleboxtickButton at ")[0]);
		Commands.Run("wait 1");
		Assert.Equal(tokens - 1, PlayerProgress.GetTokens());
		Assert.False(PlayerProgress.IsThisPuzzleLocked(7 * 25 + 10));
		Assert.NotEmpty(Lines("Tile "));

		// Back to the map through the pause menu's main menu, with the tokens spent.
		Commands.Run("key escape");
		TapLabel("Main menu");
		TapLabel("Yes");
		Commands.Run("wait 1");
		TapAt(Lines("NuiButton mainmenubutton at ").Last());
		Commands.Run("wait 2");
		PlayerProgress.SetTokens(0);
		TapAt(Icon("9,7"));
		Commands.Run("wait 1");
		TapAt(Lines("NuiButton titleboxtickButton at ")[0]);
		Commands.Run("wait 1");
		Assert.Single(Lines("NuiText popupTitle at 671 588 \"Not enough tokens\""));
		Assert.True(PlayerProgress.IsThisPuzzleLocked(7 * 25 + 9));
		TapLabel("Get more");
		Commands.Run("wait 1");
		Assert.Equal(Popup.popupid.STORE_TOKENS, Popup.comp.popupID);
		Assert.Single(Lines("NuiText popupTitle at 671 588 \"" + Dravevia.TextHandler.GetString("tokensMess") + "\""));
	}

	[Fact]
	public void CoinsTokensBeatenPuzzlesAndSettingsAreThereAfterTheStartRunsAgain()
	{
		BeatTheFirstPuzzle();
		Tap("NuiButton pauseButton");
		TapLabel("Settings");
		Tap("NuiButton style3button");
		Commands.Run("drag 911 448 675 448");
		Commands.Run("wait 1");
		string settings = string.Join("\n", Lines("NuiPicture styletick at ").Concat(Lines("NuiSlider slider at ")));
		int coins = PlayerProgress.GetCoins(), tokens = PlayerProgress.GetTokens();
		Assert.Equal(190, coins);

		RestartGame();
		Tap("NuiButton mainmenubutton");
		Commands.Run("wait 2");
		Assert.Equal("MapIcon 12,7 at 568 276 Map_Acs.png", Icon("12,7"));
		Assert.EndsWith(" MapEasy_Ao.png", Icon("13,7"));
		Assert.Contains("NuiText vcText at 231 565 \"" + coins + "\"", ScreenText());
		Assert.Equal(tokens, PlayerProgress.GetTokens());
		Tap("NuiButton pauseButton");
		TapLabel("Settings");
		Assert.Equal(settings, string.Join("\n", Lines("NuiPicture styletick at ").Concat(Lines("NuiSlider slider at "))));
		Assert.Contains("NuiPicture styletick at 671 80 tick.png", settings);
	}
}
