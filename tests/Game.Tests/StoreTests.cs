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

	// Play from the start menu; the back key closes the first start's daily gift and help.
	void Play()
	{
		StartGame();
		Tap("NuiButton mainmenubutton");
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
}
