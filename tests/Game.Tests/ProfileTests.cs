/*
 * Plays through the menus as a player would, using the Commands console. Tap and TapText press
 * controls found by position in the text dump that ScreenText returns. Output captures what the
 * platform calls print, such as OpenURL or moveTaskToBack. Assertions read that dump,
 * PlayerProgress and PlayerPrefs. Tests that set static flags through reflection reset them in
 * finally blocks, since those statics outlive one test's game.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Progress, settings, social and promotion, and the back key, from the start as a player reaches them.
public class ProfileTests : GameTest
{
	// A tap on the first shown text that reads so (the button under a label takes it).
	static void TapText(string text)
	{
		// Dump lines look like: kind name at x y "text". The quoted text must end the line, after
		// trailing spaces are trimmed.
		string line = ScreenText().Split('\n').FirstOrDefault(l => l.TrimEnd().EndsWith(" \"" + text + "\""));
		Assert.True(line != null, text + " is not on screen:\n" + ScreenText());
		// For a line such as: NuiText t at 512 300 "Progress", w is ["512", "300",
		// "\"Progress\""], so the command becomes "tap 512 300".
		string[] w = line.Substring(line.IndexOf(" at ") + 4).Split(' ');
		Commands.Run("tap " + w[0] + " " + w[1]);
		// The wait lets the transition the tap starts finish before the next step reads the
		// screen.
		Commands.Run("wait 1");
	}

	// The centre that `screen` gives for the n-th line starting with the control's kind and name.
	static string[] At(string control, int n = 0)
	{
		// The trailing " at " keeps "Tile 0" from matching "Tile 01". For a line "Tile 0 at 100
		// 200 Tile_A.png" the result is ["100", "200", "Tile_A.png"], so index 2 is the image
		// name.
		string[] lines = ScreenText().Split('\n').Where(l => l.StartsWith(control + " at ")).ToArray();
		Assert.True(lines.Length > n, control + " is not on screen:\n" + ScreenText());
		return lines[n].Substring(control.Length + 4).Split(' ');
	}

	[Fact]
	public void ProgressShowsQuestsTrophiesAchievementsAndStatsAndSkipsAQuestForCoins()
	{
		Play();
		PlayerProgress.SetCoins(1000);
		Tap("NuiButton pauseButton");
		TapText("Progress");
		TapText("Quests");
		Assert.Contains("\"Skip for 300 coins\"", ScreenText());
		// With 1000 coins, skipping costs 300, leaving 700.
		Tap("NuiButton quest1background");
		Assert.Contains("\"Skip this quest for 300 coins: Are you sure?\"", ScreenText());
		TapText("Yes");
		Assert.Equal(700, PlayerProgress.GetCoins());
		Assert.Contains("\"Complete\"", ScreenText());

		Tap("NuiButton popupbackbutton");
		TapText("Trophies");
		Assert.Contains("\"Dragons\"", ScreenText());
		Tap("NuiButton trophybutton");
		Tap("NuiButton circleButton0");
		Assert.Contains("\"Cost: 500 coins\"", ScreenText());
		// Buying the trophy costs 500 of the 700, leaving 200.
		TapText("OK");
		Assert.Contains("\"Red Dragon\"", ScreenText());
		Assert.Equal(200, PlayerProgress.GetCoins());

		Commands.Run("key escape");
		Commands.Run("key escape");
		// The achievements page has no line of its own at the bottom: no other screen's text stands there.
		TapText("Achievements");
		Assert.Contains("\"Up and running (0%)\"", ScreenText());
		Assert.DoesNotContain("popuptext2", ScreenText());
		// "2" is a page number; it opens the second achievements page.
		TapText("2");
		Assert.Contains("\"Section expert (0%)\"", ScreenText());
		Tap("NuiButton popupbackbutton");
		TapText("Stats");
		string stats = ScreenText();
		Assert.Contains("\"1/45\"", stats);
		Assert.Contains("\"1/57\"", stats);
	}

	[Fact]
	public void SettingsSetVolumesTileAndVisualStyleAndShowHelpCreditsAndNotices()
	{
		Play();
		// The first tile's image name before the style changes; the end of the test asserts it
		// differs.
		string tile = At("Tile 0")[2];
		Tap("NuiButton pauseButton");
		TapText("Settings");
		string[] music = At("NuiSlider slider", 0);
		// Drags the music knob 236 pixels left of its centre along the same row.
		Commands.Run("drag " + music[0] + " " + music[1] + " " + (int.Parse(music[0]) - 236) + " " + music[1]);
		string[] sound = At("NuiSlider slider", 1);
		// Drags the sound knob to pixel x = 440, which brings the effects volume to at most 0.1.
		Commands.Run("drag " + sound[0] + " " + sound[1] + " 440 " + sound[1]);
		Assert.InRange(Example.comp.musicVolume, 0.4f, 0.6f);
		AudioSource musicSource = Music.instance.GetComponent<AudioSource>();
		Assert.Equal(Example.comp.musicVolume, musicSource.volume);
		// Paused music stays paused until it is resumed.
		Music.instance.Pause();
		Commands.Run("wait 1");
		Assert.False(musicSource.isPlaying);
		Music.instance.Resume();
		Assert.True(musicSource.isPlaying);
		Assert.InRange(Example.comp.sfxVolume, 0f, 0.1f);
		Tap("NuiButton tilestyle2Button");
		Tap("NuiButton style3button");
		Tap("NuiButton popupxbutton");
		RunUntil(() => !Popup.comp.doingPopup);
		Assert.NotEqual(tile, At("Tile 0")[2]);
		Assert.Equal("Background_Cn.png", At("NuiMultiPicture background6")[2]);

		Tap("NuiButton pauseButton");
		TapText("More");
		TapText("Help");
		Assert.Contains("\"Remove all the tiles by matching free pairs.\"", ScreenText());
		Tap("NuiButton popupbackbutton");
		TapText("Credits");
		Assert.Contains("\"Thank you for playing!\"", ScreenText());
		Tap("NuiButton popupbackbutton");
		TapText("Notices");
		Assert.Contains("\"Version number: 1.0.0\"", ScreenText());

		// Quits, then reopens the saved prefs from the same data path, so the checks read what was
		// written to storage. tilestyle2Button is saved as 1 and style3button as 2.
		Commands.Run("quit");
		Engine.SetPersistentDataPath(dataPath);
		Assert.Equal(Example.comp.musicVolume, PlayerPrefs.GetFloat("musicVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("tilestyle"));
		Assert.Equal(2, PlayerPrefs.GetInt("visualstyle"));
	}

	[Fact]
	public void MenuSocialButtonsRewardOnceAndPromoButtonsOpenTheOtherGames()
	{
		// A returning player who has beaten the first puzzle and eight around it.
		PlayerPrefs.SetString("puzzlestatus", new string('0', 183) + new string('2', 9));
		PlayerPrefs.Save();
		FieldInfo signedIn = typeof(Prime31.PlayGameServices).GetField("signedIn", BindingFlags.NonPublic | BindingFlags.Static);
		try
		{
			StartGame();
			int tokens = PlayerProgress.GetTokens();
			Assert.Contains("\"Like us\"", ScreenText());
			Assert.Contains("OpenURL: https://www.example.com/mahjong", Output(() => Tap("NuiButton fblogo")));
			Assert.Contains("OpenURL: https://www.example.com/mahjong", Output(() => Tap("NuiButton twitterlogo")));
			// Both taps together add 10 tokens, and each button then leaves the menu, so neither
			// can reward twice.
			Assert.Equal(tokens + 10, PlayerProgress.GetTokens());
			Assert.DoesNotContain("NuiButton fblogo", ScreenText());
			Assert.DoesNotContain("NuiButton twitterlogo", ScreenText());

			Tap("NuiButton googlesignin");
			Assert.DoesNotContain("NuiButton googlesignin", ScreenText());
			Assert.Contains("achievements shown", Output(() => Tap("NuiButton googleachievements")));

			// The menu shows the other games instead of the social buttons every other return to it.
			TapPlay();
			CloseTheFirstPopups();
			Tap("NuiButton tutorialxbutton");
			Tap("NuiButton pauseButton");
			Assert.Contains("FE_MORE_GAMES_CLICKED", Output(() => TapText("More games")));
			Assert.Contains("\"Pause\"", ScreenText());
			TapText("Main menu");
			TapText("Yes");
			Commands.Run("wait 2");
			// Each promotion button is named "Promo" plus the upper-case id, and opens that id's
			// store page.
			string[] games = { "wbws", "wbcw", "wbsd", "wbjs", "wbpc", "occw" };
			foreach (string game in games)
				Assert.Contains("OpenURL: market://details?id=com.valterix." + game, Output(() => Tap("NuiButton Promo" + game.ToUpper())));
			}
		finally
		{
			// Puts the static sign-in flag back to false however the test ends, so a later test
			// starts signed out.
			signedIn.SetValue(null, false);
		}
	}

	[Fact]
	public void QuestBeatenPostAndTweetEachGiveTheirTokensOnce()
	{
		// Each Main scene adds its handler to this static event; only this test's scene shall answer.
		typeof(FacebookWBCW).GetField("postSuccessfulAction", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Play();
		// Two quests of the first group skipped, then the last, "Use 1 shuffle(s)", as a shuffle counts it.
		PlayerProgress.SetCoins(1000);
		Tap("NuiButton pauseButton");
		TapText("Progress");
		TapText("Quests");
		Tap("NuiButton quest2background");
		TapText("Yes");
		Tap("NuiButton quest3background");
		TapText("Yes");
		Tap("NuiButton popupxbutton");
		RunUntil(() => !Popup.comp.doingPopup);
		Quests.comp.EventHappened(Quests.questType.USEAHINT);
		RunUntil(() => Popup.comp.popupID == Popup.popupid.QUEST_BEATEN);
		Commands.Run("wait 9");
		string screen = ScreenText();
		Assert.Contains("NuiText facebookbuttonText at", screen);
		Assert.Contains("NuiText twitterButtonText at", screen);
		int tokens = PlayerProgress.GetTokens();
		Assert.Contains("Facebook: share", Output(() => Tap("NuiButton facebookbutton")));
		FieldInfo loggedIn = typeof(Prime31.TwitterAndroid).GetField("loggedIn", BindingFlags.NonPublic | BindingFlags.Static);
		try
		{
			Assert.Contains("Twitter: post I have reached the level", Output(() => { Tap("NuiButton twitterButton"); Commands.Run("wait 1"); }));
		}
		finally
		{
			// The same reset for the static Twitter login flag that the tweet leaves set.
			loggedIn.SetValue(null, false);
		}
		// Each post pays the amount its config key gives, and only once: both buttons leave the
		// screen afterwards.
		Assert.Equal(tokens + Dravevia.ConfigHandler.GetInt("NumTokensForQuestFacebookPost") + Dravevia.ConfigHandler.GetInt("NumTokensForQuestTweet"), PlayerProgress.GetTokens());
		Assert.DoesNotContain("NuiButton facebookbutton", ScreenText());
		Assert.DoesNotContain("NuiButton twitterButton", ScreenText());
	}

	[Fact]
	public void BackKeyPausesPlayKeepingTheBoardAndLeavesFromTheMainMenu()
	{
		Play();
		// Tiles on the board before pausing; after the popup closes the count must match, so
		// pausing with the back key keeps the board.
		int tiles = ScreenText().Split('\n').Count(l => l.StartsWith("Tile "));
		Assert.True(tiles > 0);
		// The first key press opens the pause menu. A press inside Progress goes back to it, and a
		// press on the pause menu closes it.
		Commands.Run("key escape");
		Assert.Contains("\"Pause\"", ScreenText());
		TapText("Progress");
		Commands.Run("key escape");
		Assert.Contains("\"Pause\"", ScreenText());
		Commands.Run("key escape");
		RunUntil(() => !Popup.comp.doingPopup);
		Assert.Equal(tiles, ScreenText().Split('\n').Count(l => l.StartsWith("Tile ")));

		Tap("NuiButton pauseButton");
		TapText("Main menu");
		TapText("Yes");
		Commands.Run("wait 2");
		// On the main menu the back key sends the app to the background.
		Assert.Contains("Android: moveTaskToBack", Output(() => Commands.Run("key escape")));
	}
}
