using System;
using UnityEngine;
using Xunit;

// The store, the rewarded videos and the ads, as a new player reaches them from the start.
public class StoreTests : GameTest
{
	public override void Dispose()
	{
		int exceptions = Engine.Exceptions.Count;
		base.Dispose();
		IAP.TestStore.SetProducts(null);
		IAP.TestStore.SetPurchaseResult(IAP.PurchaseResult.Failed);
		PlayerProgress.SaleEndDate = 0;
		PlayerProgress.SpecialOfferTimeStamp = 0;
		PlayerProgress.ratethisapptimer = 0;
		Grid.rateThisAppFlag = false;
		Popup.AdClickedStatus = 0;
		Assert.Equal(0, exceptions);
	}

	static int Today()
	{
		DateTime now = DateTime.Now;
		return 10000 * now.Year + 100 * now.Month + now.Day;
	}

	static void WaitForInput()
	{
		RunUntil(() => Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT);
	}

	static void WaitFor(Popup.popupid screen)
	{
		RunUntil(() => Popup.comp.popupID == screen && Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT);
	}

	// The start menu's Play button, listed after the challenge button of the same name.
	static void TapPlay()
	{
		string[] w = Array.FindLast(ScreenText().Split('\n'), l => l.StartsWith("NuiButton mainmenubutton at ")).Split(' ');
		Commands.Run("tap " + w[3] + " " + w[4]);
	}

	// A tap on the button under a popup label of that text.
	static void TapLabel(string text)
	{
		string[] w = Array.Find(ScreenText().Split('\n'), l => l.StartsWith("NuiFlowingText popuplabel at ") && l.EndsWith("\"" + text + "\"")).Split(' ');
		Commands.Run("tap " + w[3] + " " + w[4]);
	}

	// What the game and the SDK stand-ins print meanwhile.
	static string Output(Action run)
	{
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		Console.SetOut(output);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Play from the start menu; the back key closes the first start's daily gift and help.
	void Play()
	{
		StartGame();
		TapPlay();
		foreach (string title in new[] { "\"Daily reward\"", "\"Help\"" })
		{
			WaitForInput();
			Assert.Contains(title, ScreenText());
			Commands.Run("key escape");
		}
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

	[Fact]
	public void WithoutBillingTheStoreCannotConnect()
	{
		Play();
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
		Assert.Equal(100, PlayerProgress.GetCoins());
		Assert.Equal(10, PlayerProgress.GetTokens());
	}

	// The sale popup comes on the first game screen; its button leads to the store, whose packs
	// show and credit the config's bonus (50%).
	[Fact]
	public void TheSalePopupLeadsToPacksWithTheBonus()
	{
		PlayerProgress.SaleEndDate = Today();
		SellEveryPack();
		Play();
		WaitForInput();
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
	}

	// A sale that ended yesterday is off; a special offer on both currencies has its own popup,
	// and its token packs take the bonus.
	[Fact]
	public void TheSpecialOfferPopupLeadsToTokenPacksWithTheBonus()
	{
		PlayerProgress.SaleEndDate = Today() - 1;
		PlayerProgress.SpecialOfferTimeStamp = PlayerProgress.GetTimeStamp() + 3600;
		SellEveryPack();
		Play();
		WaitForInput();
		string screen = ScreenText();
		Assert.DoesNotContain("\"Sale now on!\"", screen);
		Assert.Contains("\"Bonus coins and tokens in every pack!\"", screen);

		Tap("NuiButton popupbutton");
		WaitForInput();
		Assert.Contains("\"Offer time remaining:\"", ScreenText());
		Tap("NuiButton tokensButton");
		WaitFor(Popup.popupid.STORE_TOKENS);
		Assert.Contains("storebuybuttonText1 at 802 333 \"360 tokens $1\"", ScreenText());
		Tap("NuiButton storeboxButton1");
		WaitFor(Popup.popupid.PURCHASE_TOKENS_SUCCESS);
		Assert.Equal(10 + 360, PlayerProgress.GetTokens());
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

		Tap("NuiButton Tokensbutton");
		string[] left = { "3 more adverts", "2 more adverts", "1 more advert" };
		for (int video = 0; video < 15; video++)
		{
			WaitFor(Popup.popupid.STORE_TOKENS);
			Assert.Contains("\"Watch " + left[video % 3] + " for a free token\"", ScreenText());
			Assert.Equal(10 + video / 3, PlayerProgress.GetTokens());
			Tap("NuiButton watchadvertButton");
		}
		WaitFor(Popup.popupid.STORE_TOKENS);
		Assert.Equal(15, PlayerProgress.GetTokens());
		Tap("NuiButton watchadvertButton");
		WaitFor(Popup.popupid.USED_UP_FLURRY_ADS);
		Assert.Contains("\"Today's allowance: 5 adverts for free tokens.\"", ScreenText());
		Assert.Equal(15, PlayerProgress.GetTokens());
	}

	// A player who started a second section and had today's gift and help.
	static void ReturningPlayer(int firstPuzzleStatus, bool noAdverts)
	{
		if (noAdverts)
			PlayerProgress.SetNoAdverts();
		PlayerProgress.UpdateStatusOfThisPuzzle(PlayerProgress.firstpuzzleX, PlayerProgress.firstpuzzleY, firstPuzzleStatus);
		PlayerProgress.UpdateStatusOfThisPuzzle(PlayerProgress.firstpuzzleX + 1, PlayerProgress.firstpuzzleY, 1);
		PlayerPrefs.SetInt("dailyrewardday", (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay));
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
			Assert.True(TapAPair());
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
		Assert.True(TapAPair());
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

	static int TilesLeft()
	{
		return Array.FindAll(FrontEnd.comp.tilelayoutinfo, t => t.onoroff == 1).Length;
	}

	// Taps free tiles of the same picture, as `screen` lists them, until a pair goes.
	static bool TapAPair()
	{
		int left = TilesLeft();
		string[][] free = Array.ConvertAll(Array.FindAll(ScreenText().Split('\n'), l => l.StartsWith("Tile ") && l.EndsWith(" free")), l => l.Split(' '));
		foreach (string[] a in free)
			foreach (string[] b in free)
				if (a != b && string.Join(" ", a, 5, a.Length - 6) == string.Join(" ", b, 5, b.Length - 6))
				{
					Commands.Run("tap " + a[3] + " " + a[4]);
					Commands.Run("tap " + b[3] + " " + b[4]);
					if (TilesLeft() < left)
						return true;
				}
		return false;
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
			while (TapAPair())
				;
			Assert.Equal(0, TilesLeft());
			ClosePopupsUntilTheMap();
		});
		Assert.Equal(5, PlayerProgress.GetNumberOfSectionsCompleted());
		Assert.Contains("OpenURL: market://details?id=", output);
		Assert.DoesNotContain("Interstitial ad: ", output);
	}
}
