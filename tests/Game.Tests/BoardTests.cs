using System;
using System.Linq;
using Dravevia;
using UnityEngine;
using Xunit;

// The main menu, the board and the first-puzzle tutorial, played by taps on what `screen` lists.
// The first puzzle is dealt the same every time (FrontEnd.InitialSetupOfTiles seeds it with 1, 1),
// so its tiles' slots are known: 36 and 39 are the pair the tutorial points at.
public class BoardTests : GameTest
{
	static string Text(string key)
	{
		return TextHandler.GetString(key);
	}

	static string[] Lines()
	{
		return ScreenText().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
	}

	static string Tile(int slot)
	{
		return Tiles().FirstOrDefault(l => l.StartsWith("Tile " + slot + " at "));
	}

	static void TapTile(int slot)
	{
		TapAt(Tile(slot));
	}

	// The coins the HUD shows, once its count has caught up with the purse.
	static int Coins()
	{
		Func<int> shown = () => int.Parse(Lines().First(l => l.StartsWith("NuiText vcText at ")).Split('"')[1]);
		RunUntil(() => shown() == PlayerProgress.GetCoins());
		return shown();
	}

	static void WaitForText(string key)
	{
		RunUntil(() => ScreenText().Contains("\"" + Text(key) + "\""));
	}

	static void WaitForPopupButton()
	{
		RunUntil(() => Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT && (ScreenText().Contains("NuiButton popupbutton at ") || ScreenText().Contains("NuiButton popupxbutton at ")));
	}

	// A new player's Play, with the first popups closed: the first puzzle's board.
	void OpenFirstPuzzle()
	{
		Play();
		Assert.Equal(40, Tiles().Length);
	}

	// The tutorial's own pair, then the three pairs after which undo and shuffle open.
	void PlayTheTutorialPairs()
	{
		WaitForText("MJtutorial3Mess");
		TapTile(39);
		TapTile(36);
		WaitForText("MJtutorial7Mess");
		for (int i = 0; i < 3; i++)
			Assert.True(TapAFreePair());
	}

	[Fact]
	public void MainMenuShowsPlayAndFromThreeSectionsTheChallenge()
	{
		PlayerProgress.UpdateIndividualPuzzle(11, PlayerProgress.firstpuzzleY, 2);
		PlayerProgress.UpdateIndividualPuzzle(12, PlayerProgress.firstpuzzleY, 2);
		StartGame();
		string menu = ScreenText();
		Assert.Contains("NuiText mainmenulabel at 568 146 \"" + Text("playMess") + "\"", menu);
		Assert.DoesNotContain("challengelabel", menu);

		PlayerProgress.UpdateIndividualPuzzle(13, PlayerProgress.firstpuzzleY, 2);
		RestartGame();
		menu = ScreenText();
		Assert.Contains("\"" + Text("playMess") + "\"", menu);
		Assert.Contains("NuiText challengelabel at 568 112 \"" + Text("challengeMess") + "\"", menu);
	}

	[Fact]
	public void NewPlayerRemovesAPairUndoesItAndClearsTheBoardBackToTheMap()
	{
		OpenFirstPuzzle();
		int coins = Coins();
		WaitForText("MJtutorial3Mess");
		TapTile(39);
		Assert.EndsWith(" free selected", Tile(39));
		TapTile(36);
		Assert.Null(Tile(36));
		Assert.Null(Tile(39));
		Assert.Equal(coins + 2, Coins());

		WaitForText("MJtutorial7Mess");
		for (int i = 0; i < 3; i++)
			Assert.True(TapAFreePair());
		Assert.Equal(32, Tiles().Length);
		coins = Coins();
		Tap("NuiButton undobutton");
		Assert.Contains("NuiText popupTitle at 671 588 \"" + Text("MJUndoMess") + "\"", ScreenText());
		Tap("NuiButton popupbutton");
		Assert.Equal(34, Tiles().Length);
		Assert.Equal(coins - PlayerProgress.getcostperundo(), Coins());
		// From now on undo asks no more; a pair undone while it still flies off stays on the board.
		Assert.True(TapAFreePair());
		Tap("NuiButton undobutton");
		Commands.Run("wait 2");
		Assert.Equal(34, Tiles().Length);

		while (Tiles().Length > 0)
			Assert.True(TapAFreePair());
		coins = Coins();
		int reward = TextDataCreator.comp.getSectionReward(Grid.comp.validGrids[0]);
		// The section's popups, each closed by its button, up to the map.
		for (int i = 0; i < 10 && !ScreenText().Contains("MapIcon"); i++)
		{
			Commands.Run("wait 3");
			if (Lines().Any(l => l.StartsWith("NuiButton popupbutton at ")))
				Tap("NuiButton popupbutton");
			else if (Lines().Any(l => l.StartsWith("NuiButton popupxbutton at ")))
				Tap("NuiButton popupxbutton");
		}
		Assert.Equal(coins + reward, Coins());
		Assert.Empty(Tiles());
		Assert.Contains("MapIcon", ScreenText());
		Assert.True(PlayerProgress.HasPlayerBeatenFirstPuzzle());
	}

	[Fact]
	public void BlockedAndUnmatchedTilesAreRefusedShuffleCostsCoinsAndBackPauses()
	{
		OpenFirstPuzzle();
		PlayTheTutorialPairs();
		int coins = Coins();
		int count = Tiles().Length;
		// A blocked tile can be picked, but with a free tile of its picture it is no pair.
		string[] tiles = Tiles();
		string blocked = tiles.First(l => !l.EndsWith(" free") && tiles.Any(u => u.EndsWith(" free") && Picture(u) == Picture(l)));
		TapTile(int.Parse(blocked.Split(' ')[1]));
		TapTile(int.Parse(tiles.First(u => u.EndsWith(" free") && Picture(u) == Picture(blocked)).Split(' ')[1]));
		Assert.Equal(count, Tiles().Length);
		Assert.Equal(coins, Coins());
		TapTile(int.Parse(Tiles().First(l => l.EndsWith(" selected")).Split(' ')[1]));
		Assert.DoesNotContain(Tiles(), l => l.EndsWith(" selected"));

		string[] free = Tiles().Where(l => l.EndsWith(" free")).ToArray();
		int a = int.Parse(free[0].Split(' ')[1]);
		int b = int.Parse(free.First(l => Picture(l) != Picture(free[0])).Split(' ')[1]);
		TapTile(a);
		Assert.EndsWith(" free selected", Tile(a));
		TapTile(b);
		Assert.EndsWith(" free", Tile(a));
		Assert.EndsWith(" free selected", Tile(b));
		Assert.Equal(count, Tiles().Length);
		Assert.Equal(coins, Coins());

		string[] before = Tiles();
		Tap("NuiButton shufflebutton");
		Assert.Contains("NuiText popupTitle at 671 588 \"" + Text("MJShuffleMess") + "\"", ScreenText());
		Tap("NuiButton popupbutton");
		Commands.Run("wait 3");
		Assert.Equal(coins - PlayerProgress.getcostpershuffle(), Coins());
		Assert.Equal(count, Tiles().Length);
		Assert.NotEqual(before, Tiles());
		// The first shuffle beats the first quest.
		WaitForPopupButton();
		Tap("NuiButton popupbutton");
		RunUntil(() => !Popup.comp.doingPopup);

		Commands.Run("key escape");
		WaitForPopupButton();
		Assert.Contains("NuiText popupTitle at 671 588 \"" + Text("pauseMess") + "\"", ScreenText());
	}

	[Fact]
	public void TooFewCoinsShowNotEnoughCoinsWithTheFreeGiftOnlyTheFirstTime()
	{
		PlayerProgress.SetCoins(0);
		OpenFirstPuzzle();
		// With too few coins for a shuffle, the buy-coins tip comes first (Tutorials: BUY_COINS).
		WaitForText("tutorialtext15Mess");
		Commands.Run("wait 1");
		Tap("NuiButton tutorialxbutton");
		PlayTheTutorialPairs();
		Assert.True(Coins() < PlayerProgress.getcostperundo());
		Tap("NuiButton undobutton");
		Tap("NuiButton popupbutton");
		string popup = ScreenText();
		Assert.Contains("NuiText popupTitle at 671 588 \"" + Text("notenoughcoinsMess") + "\"", popup);
		Assert.Contains(Text("coinsgiftMess") + PlayerProgress.getGiftCoins() + Text("coinsgift2Mess"), popup);
		int coins = Coins();
		Tap("NuiButton popupbutton");
		Assert.Equal(coins + PlayerProgress.getGiftCoins(), Coins());

		// Shuffles spend the gift (the first asks first, and one beats a quest); then the popup
		// only offers more coins from the store.
		for (int i = 0; i < 5 && Coins() >= PlayerProgress.getcostpershuffle(); i++)
		{
			Tap("NuiButton shufflebutton");
			Commands.Run("wait 3");
			for (int j = 0; j < 3 && Popup.comp.doingPopup; j++)
			{
				WaitForPopupButton();
				Tap("NuiButton popupbutton");
				Commands.Run("wait 3");
			}
		}
		// Below the shuffle's cost again, the buy-coins tip comes back.
		WaitForText("tutorialtext15Mess");
		Commands.Run("wait 1");
		Tap("NuiButton tutorialxbutton");
		Tap("NuiButton shufflebutton");
		WaitForPopupButton();
		popup = ScreenText();
		Assert.Contains("NuiText popupTitle at 671 588 \"" + Text("notenoughcoinsMess") + "\"", popup);
		Assert.DoesNotContain(Text("coinsgift2Mess"), popup);
		Assert.Contains("\"" + Text("getmoreMess") + "\"", popup);
	}

	[Fact]
	public void TheLastPairFlashesAndWithNoMoveLeftThePopupOffersShuffleOrTheMap()
	{
		OpenFirstPuzzle();
		WaitForText("MJtutorial3Mess");
		TapTile(39);
		TapTile(36);
		WaitForText("MJtutorial7Mess");
		// Pairs that leave one free pair, 29 and 31, whose removal leaves none.
		foreach (int[] pair in new int[][] { new[] { 26, 27 }, new[] { 0, 2 }, new[] { 12, 13 }, new[] { 16, 19 }, new[] { 32, 33 } })
		{
			TapTile(pair[0]);
			TapTile(pair[1]);
		}
		RunUntil(() => Tiles().Count(l => l.EndsWith(" flashing")) == 2);
		Assert.EndsWith(" free flashing", Tile(29));
		Assert.EndsWith(" free flashing", Tile(31));

		TapTile(29);
		TapTile(31);
		WaitFor(Popup.popupid.NO_MORE_MOVES);
		string popup = ScreenText();
		Assert.Contains("NuiText popupTitle at 671 588 \"" + Text("MJnomoremovesMess") + "\"", popup);
		Assert.Contains("\"" + Text("MJuseshuffleMess") + "\"", popup);
		Assert.Contains("\"" + Text("okMess") + "\"", popup);
		// Give up, the button under that label, goes back to the map.
		string[] w = popup.Split('\n').First(l => l.StartsWith("NuiFlowingText popuplabel at ") && l.Contains("\"" + Text("MJgiveupMess") + "\"")).Split(' ');
		Commands.Run("tap " + w[3] + " " + w[4]);
		Commands.Run("wait 3");
		Assert.Empty(Tiles());
		Assert.Contains("MapIcon", ScreenText());
	}

	[Fact]
	public void TheFirstPuzzleTutorialGoesStepByStep()
	{
		// Today's gift and the help already had: no popup over the tutorial's first steps.
		PlayerPrefs.SetInt("dailyrewardday", Today());
		PlayerPrefs.SetInt("helpatstartshown", 1);
		PlayerPrefs.Save();
		StartGame();
		TapPlay();
		WaitForText("MJtutorial1Mess");
		WaitForText("MJtutorial2Mess");
		TapTile(36);
		Assert.DoesNotContain(Tiles(), l => l.EndsWith(" selected"));
		WaitForText("MJtutorial3Mess");
		Assert.Contains("NuiPicture puzzleonetutorialarrow1 at 680 320 arrow.png", ScreenText());
		Assert.Contains("NuiPicture puzzleonetutorialarrow2 at 680 270 arrow.png", ScreenText());
		// Only the pair the arrows point at can be taken.
		TapTile(0);
		Assert.DoesNotContain(Tiles(), l => l.EndsWith(" selected"));
		TapTile(39);
		TapTile(36);
		Assert.Equal(38, Tiles().Length);

		WaitForText("MJtutorial4Mess");
		TapTile(0);
		Assert.DoesNotContain(Tiles(), l => l.EndsWith(" selected"));
		WaitForText("MJtutorial5Mess");
		WaitForText("MJtutorial6Mess");
		WaitForText("MJtutorial7Mess");
		Assert.Contains("NuiButton undobutton at 770 597 Hud_Undo_An.png locked", ScreenText());
		for (int i = 0; i < 3; i++)
			Assert.True(TapAFreePair());
		string screen = ScreenText();
		Assert.Contains("\"" + Text("MJtutorial8Mess") + "\"", screen);
		Assert.Contains("NuiButton undobutton at 770 597 Hud_Undo_An.png\n", screen.Replace("\r", ""));
		Assert.Contains("NuiButton shufflebutton at 636 597 Hud_Shuffle_An.png\n", screen.Replace("\r", ""));
		WaitForText("MJtutorial9Mess");
		for (int i = 0; i < 3; i++)
			Assert.True(TapAFreePair());
		Commands.Run("wait 1");
		Assert.DoesNotContain("puzzleonetutorial", ScreenText());
	}

	[Fact]
	public void OnTheMapTheLessonTipsComeInTurn()
	{
		PlayerProgress.UpdateIndividualPuzzle(PlayerProgress.firstpuzzleX, PlayerProgress.firstpuzzleY, 2);
		Play();
		WaitForText("tutorialtext18Mess");
		Assert.True(PlayerProgress.AreFirstNewPuzzlesOpen());
		Commands.Run("wait 1");
		Tap("NuiButton tutorialxbutton");
		WaitForText("MJtutorialtext6Mess");
	}
}
