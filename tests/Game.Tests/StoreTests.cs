using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The store, the rewarded videos and the ads, as a new player reaches them from the start.
public class StoreTests : GameTest
{
	string config;

	public override void Dispose()
	{
		Grid.rateThisAppFlag = false;
		Popup.AdClickedStatus = 0;
		if (config != null)
			File.WriteAllText(ConfigFile, config);
		base.Dispose();
	}

	// The config that the build bundles: a sale or special offer comes with the data, as the game
	// reads it at its start.
	static readonly string ConfigFile = Path.Combine(AppContext.BaseDirectory, "Resources", "config.txt");

	void SetConfig(string key, long value)
	{
		config ??= File.ReadAllText(ConfigFile);
		File.WriteAllText(ConfigFile, Regex.Replace(File.ReadAllText(ConfigFile), "(?m)^" + key + "\t.*$", key + "\t" + value));
	}

	static void WaitForInput()
	{
		RunUntil(() => Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT);
	}

	static void SellEveryPack()
	{
		string[] packs = { "megapack", "superpack", "boosterpack", "starterpack" };
		IAP.Product[] products = new IAP.Product[8];
		for (int i = 0; i < 4; i++)
		{
			products[i] = new IAP.Product { id = "wbmj.iap.coins." + packs[i], formattedPrice = "$" + i };
			products[i + 4] = new IAP.Product { id = "wbmj.iap.tokens." + packs[i], formattedPrice = "$" + i };
		}
		IAP.TestStore.SetProducts(products);
		IAP.TestStore.SetPurchaseResult(IAP.PurchaseResult.Succeeded);
	}

	// Without billing the first run's restore fails, and the stores can't connect.
	[Fact]
	public void WithoutBillingTheRestoreFailsAndTheStoreCannotConnect()
	{
		Assert.Contains("NuiFlowingText popuptext1 at 671 471 \"Restore failed.\"", Play());
		int coins = PlayerProgress.GetCoins(), tokens = PlayerProgress.GetTokens();
		foreach (string hud in new[] { "Coinsbutton", "Tokensbutton" })
		{
			Tap("NuiButton " + hud);
			WaitFor(hud == "Coinsbutton" ? Popup.popupid.STORE_COINS : Popup.popupid.STORE_TOKENS);
			string screen = ScreenText();
			Assert.Contains("\"Unable to connect to the store.\"", screen);
			Assert.Contains("storebuybuttonText1 at 802 333 \"Closed\"", screen);
			Assert.Contains("storeboxButton1 at 802 406", screen);
			Tap("NuiButton storeboxButton1");
			WaitForInput();
			Assert.Contains("\"Unable to connect to the store.\"", ScreenText());
			Tap("NuiButton popupxbutton");
			RunUntil(() => !Popup.comp.doingPopup);
		}
		Assert.Equal(coins, PlayerProgress.GetCoins());
		Assert.Equal(tokens, PlayerProgress.GetTokens());
	}

	// The first run asks the store for what was bought before, lists it and applies it; later runs
	// don't ask again.
	[Fact]
	public void TheFirstRunRestoresWhatWasBought()
	{
		IAP.TestStore.SetRestored("wbmj.iap.special.coindoubler", "wbmj.iap.special.removeads");
		string seen = Play();
		Assert.Contains("\"You restored:\"", seen);
		Assert.Contains("\"Coin doubler\"", seen);
		Assert.Contains("\"Remove adverts\"", seen);
		Assert.Equal(1, PlayerProgress.GetCoinDoubler());
		Assert.Equal(1, PlayerProgress.GetNoAdverts());

		RestartGame();
		TapPlay();
		Commands.Run("wait 3");
		Assert.False(Popup.comp.doingPopup);
	}

	// A sale in the config, to its last day, brings its popup on the first game screen; its button
	// leads to the store, whose packs show and credit the config's bonus (50%). Once it is over, a
	// special offer on both currencies has its own popup, and its token packs take the bonus.
	[Fact]
	public void TheConfigsSaleAndSpecialOfferComeWithTheirPopupsAndBonuses()
	{
		DateTime tomorrow = DateTime.Today.AddDays(1);
		SetConfig("SaleEndDate", 10000 * tomorrow.Year + 100 * tomorrow.Month + tomorrow.Day);
		SellEveryPack();
		PlayerPrefs.SetInt("dailyrewardday", Today());
		PlayerPrefs.SetInt("helpatstartshown", 1);
		PlayerPrefs.Save();
		StartGame();
		TapPlay();
		WaitFor(Popup.popupid.PROMOTE_THE_SALE);
		string screen = ScreenText();
		Assert.Contains("\"Sale now on!\"", screen);
		Assert.Contains("\"50% extra in every pack. Stock up now!\"", screen);

		Tap("NuiButton popupbutton");
		WaitForInput();
		Assert.Contains("\"Sale time remaining:\"", ScreenText());
		Tap("NuiButton coinsButton");
		WaitFor(Popup.popupid.STORE_COINS);
		screen = ScreenText();
		Assert.Contains("storebuybuttonText2 at 540 142 \"1350 coins $2\"", screen);
		Assert.Contains("storebuybuttonText3 at 802 142 \"250 coins $3\"", screen);

		Tap("NuiButton storeboxButton2");
		WaitFor(Popup.popupid.PURCHASE_COINS_SUCCESS);
		Assert.Equal(100 + 1350, PlayerProgress.GetCoins());
		Assert.Equal(1, PlayerProgress.GetNoAdverts());

		SetConfig("SaleEndDate", 0);
		SetConfig("SpecialOfferTimeStamp", PlayerProgress.GetTimeStamp() + 3600);
		RestartGame();
		TapPlay();
		WaitFor(Popup.popupid.PROMOTE_SPECIALOFFER3);
		Assert.Contains("\"Bonus coins and tokens in every pack!\"", ScreenText());
		Tap("NuiButton popupbutton");
		WaitForInput();
		Assert.Contains("\"Offer time remaining:\"", ScreenText());
		Tap("NuiButton tokensButton");
		WaitFor(Popup.popupid.STORE_TOKENS);
		Assert.Contains("storebuybuttonText1 at 802 354 \"360 tokens $1\"", ScreenText());
	}

	// A video from the coins store gives 100 coins; from the tokens store each third video gives a
	// token, up to today's allowance from the config (5).
	[Fact]
	public void RewardedVideosGiveCoinsAndTokensWithinTodaysAllowance()
	{
		Play();
		Tap("NuiButton Coinsbutton");
		WaitFor(Popup.popupid.STORE_COINS);
		Assert.Contains("watchadvertText at 671 87 \"Watch an advert for 100 coins\"", ScreenText());
		Tap("NuiButton watchadvertButton");
		WaitFor(Popup.popupid.STORE_COINS);
		Assert.Equal(200, PlayerProgress.GetCoins());
		Tap("NuiButton popupxbutton");
		RunUntil(() => !Popup.comp.doingPopup);

		int tokens = PlayerProgress.GetTokens();
		Tap("NuiButton Tokensbutton");
		string[] left = { "3 more adverts", "2 more adverts", "1 more advert" };
		for (int video = 0; video < 15; video++)
		{
			WaitFor(Popup.popupid.STORE_TOKENS);
			Assert.Contains("\"Watch " + left[video % 3] + " for a free token\"", ScreenText());
			Assert.Equal(tokens + video / 3, PlayerProgress.GetTokens());
			Tap("NuiButton watchadvertButton");
		}
		WaitFor(Popup.popupid.STORE_TOKENS);
		Assert.Equal(tokens + 5, PlayerProgress.GetTokens());
		Tap("NuiButton watchadvertButton");
		WaitFor(Popup.popupid.USED_UP_FLURRY_ADS);
		Assert.Contains("\"Today's allowance: 5 free tokens from adverts.\"", ScreenText());
		Assert.Equal(tokens + 5, PlayerProgress.GetTokens());

		// A reward that the ads SDK grants after the start ran again is given once.
		RestartGame();
		tokens = PlayerProgress.GetTokens();
		FAARewards.numRewards = 2;
		((Action)typeof(FAARewards).GetField("onRewardGiven", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))();
		Assert.Equal(tokens + 2, PlayerProgress.GetTokens());
	}

	// A player who started a second section and had today's gift and help.
	static void ReturningPlayer(int firstPuzzleStatus, bool noAdverts)
	{
		if (noAdverts)
			PlayerProgress.SetNoAdverts();
		PlayerProgress.UpdateStatusOfThisPuzzle(PlayerProgress.firstpuzzleX, PlayerProgress.firstpuzzleY, firstPuzzleStatus);
		PlayerProgress.UpdateStatusOfThisPuzzle(PlayerProgress.firstpuzzleX + 1, PlayerProgress.firstpuzzleY, 1);
		PlayerPrefs.SetInt("dailyrewardday", Today());
		PlayerPrefs.SetInt("helpatstartshown", 1);
		PlayerPrefs.Save();
	}

	// On the board a banner shows once no tile lies where it goes (the board's bottom), while no
	// popup is up; after a purchase, which turns adverts off, it doesn't come back.
	[Fact]
	public void BannersComeOnTheBoardUntilAdvertsAreBoughtOff()
	{
		ReturningPlayer(2, false);
		SellEveryPack();
		StartGame();
		TapPlay();
		ClosePopupsUntilTheMap();
		Tap("MapIcon " + (PlayerProgress.firstpuzzleX + 1) + "," + PlayerProgress.firstpuzzleY);
		Commands.Run("wait 2");
		Tap("NuiButton titleboxtickButton");
		Commands.Run("wait 3");
		while (!ScreenText().Contains("Banner ad (Amazon) at 568 25"))
		{
			Assert.True(TapAFreePair());
			Commands.Run("wait 3");
		}

		Tap("NuiButton pauseButton");
		WaitFor(Popup.popupid.MAIN_GAME_PAUSE);
		Assert.DoesNotContain("Banner ad", ScreenText());
		TapLabel("Store");
		WaitFor(Popup.popupid.STORE_MENU);
		Tap("NuiButton coinsButton");
		WaitFor(Popup.popupid.STORE_COINS);
		Tap("NuiButton storeboxButton3");
		WaitFor(Popup.popupid.PURCHASE_COINS_SUCCESS);
		Assert.Equal(1, PlayerProgress.GetNoAdverts());
		Tap("NuiButton popupxbutton");
		RunUntil(() => !Popup.comp.doingPopup);
		Assert.True(TapAFreePair());
		Commands.Run("wait 25");
		Assert.DoesNotContain("Banner ad", ScreenText());
	}

	// A player who beat the first puzzle goes to the map on Play, and an interstitial comes first
	// once the ad providers were polled (10 s after the start), unless adverts were bought off.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AnInterstitialComesOnPlayUntilAdvertsAreBoughtOff(bool noAdverts)
	{
		ReturningPlayer(2, noAdverts);
		StartGame();
		Commands.Run("wait 11");
		string output = Output(() =>
		{
			TapPlay();
			Commands.Run("wait 1");
		});
		Assert.Equal(!noAdverts, output.Contains("Interstitial ad: "));
		Assert.False(Popup.comp.doingPopup);
	}

	// Closes each popup by its first button, once shown (the section reward's after its chest
	// opens), or else the back key, and each tip by its X, until the map has been quiet for 2 s.
	static void ClosePopupsUntilTheMap()
	{
		for (int i = 0, quiet = 0; i < 1800 && quiet < 60; i++)
		{
			string screen = ScreenText();
			quiet = Popup.comp.doingPopup || Tutorials.comp.doingTutorial || Grid.comp.viewMode != 1f ? 0 : quiet + 1;
			if (Popup.comp.doingPopup && Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT)
			{
				if (screen.Contains("NuiButton popupbutton at "))
					Tap("NuiButton popupbutton");
				else if (Popup.comp.popupID != Popup.popupid.SHOW_SECTION_REWARD)
					Commands.Run("key escape");
			}
			else if (screen.Contains("NuiButton tutorialxbutton at "))
				Tap("NuiButton tutorialxbutton");
			Engine.Frame();
		}
		Assert.Equal(1f, Grid.comp.viewMode);
		Assert.False(Popup.comp.doingPopup || Tutorials.comp.doingTutorial);
	}

	// On a new day the daily gift, and on the map the first new sections opening, each schedule
	// the standard reminder a day ahead (replacing the one before); back on the map from the
	// fifth section beaten, the game opens its store page to be rated, and no interstitial
	// follows it.
	[Fact]
	public void RemindersAndTheRatePromptComeAtTheirMoments()
	{
		PlayerProgress.UpdateStatusOfThisPuzzle(PlayerProgress.firstpuzzleX, PlayerProgress.firstpuzzleY, 2);
		for (int i = 0; i < 3; i++)
			PlayerProgress.UpdateStatusOfThisPuzzle(i, 0, 2);
		PlayerPrefs.SetInt("helpatstartshown", 1);
		PlayerPrefs.Save();
		string output = Output(() =>
		{
			StartGame();
			TapPlay();
			ClosePopupsUntilTheMap();
		});
		Assert.Equal(2, output.Split("Notification in 86400 s: " + Dravevia.TextHandler.GetString("MJplayeverydayMess")).Length - 1);
		Assert.Contains("Notification cancelled: ", output);
		Assert.DoesNotContain("OpenURL", output);

		string next = "MapIcon " + (PlayerProgress.firstpuzzleX + 1) + "," + PlayerProgress.firstpuzzleY;
		Tap(next);
		Commands.Run("wait 2");
		Tap("NuiButton titleboxtickButton");
		Commands.Run("wait 2");
		output = Output(() =>
		{
			TapPairsOff();
			ClosePopupsUntilTheMap();
		});
		Assert.Equal(5, PlayerProgress.GetNumberOfSectionsCompleted());
		Assert.Contains("OpenURL: market://details?id=", output);
		Assert.DoesNotContain("Interstitial ad: ", output);
	}
}
