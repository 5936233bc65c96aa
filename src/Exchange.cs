using System;
using UnityEngine;

/// <summary>
/// The store's catalogue: four coin packs and four token packs, pack 0 the biggest (Mega, Super,
/// Booster, Starter), plus the two special items. A sale lasts to the end of the day
/// PlayerProgress.SaleEndDate (YYYYMMDD) and a special offer until PlayerProgress.SpecialOfferTimeStamp,
/// the same ends Popup counts down to. Either adds the currency's bonus percentage from the config
/// to packs above price tier 1; a currency whose percentage is 0 is never on sale or on offer.
/// </summary>
public class Exchange : MonoBehaviour
{
	private static Exchange m_component;

	private static readonly int[] coinsBaseAmount = { 5000, 2000, 800, 250 };
	private static readonly int[] coinsExtraFree = { 1500, 400, 100, 0 };
	private static readonly int[] coinsPriceTier = { 10, 5, 2, 1 };
	private static readonly string[] coinsProductID = { "wbmj.iap.coins.megapack", "wbmj.iap.coins.superpack", "wbmj.iap.coins.boosterpack", "wbmj.iap.coins.starterpack" };
	private static readonly string[] coinsText = { "megacoinspack", "supercoinspack", "boostercoinspack", "startercoinspack" };

	private static readonly int[] tokensBaseAmount = { 500, 200, 80, 25 };
	private static readonly int[] tokensExtraFree = { 150, 40, 10, 0 };
	private static readonly int[] tokensPriceTier = { 10, 5, 2, 1 };
	private static readonly string[] tokensProductID = { "wbmj.iap.tokens.megapack", "wbmj.iap.tokens.superpack", "wbmj.iap.tokens.boosterpack", "wbmj.iap.tokens.starterpack" };
	private static readonly string[] tokensText = { "megatokenspack", "supertokenspack", "boostertokenspack", "startertokenspack" };

	private static readonly string[] specialProductID = { "wbmj.iap.special.coindoubler", "wbmj.iap.special.removeads" };
	private static readonly string[] specialText = { "coindoubler", "removeads" };

	public static Exchange comp
	{
		get { return m_component; }
	}

	void Awake()
	{
		m_component = this;
	}

	void OnDestroy()
	{
		m_component = null;
	}

	public int HowManyCoinsItems()
	{
		return coinsBaseAmount.Length;
	}

	public int HowManyTokensItems()
	{
		return tokensBaseAmount.Length;
	}

	/// <summary>
	/// Every product the store is asked for: the packs of both kinds and the special items.
	/// </summary>
	public int HowManyItems()
	{
		return coinsProductID.Length + tokensProductID.Length + specialProductID.Length;
	}

	public int GetBaseAmountForCoinsPackNumber(int pack)
	{
		return coinsBaseAmount[pack];
	}

	public int GetExtraFreeForCoinsPackNumber(int pack)
	{
		return coinsExtraFree[pack];
	}

	public int GetIntegerPriceTierForCoinsPackNumber(int pack)
	{
		return coinsPriceTier[pack];
	}

	public string GetItemIDForCoinsPackNumber(int pack)
	{
		return coinsProductID[pack];
	}

	/// <summary>
	/// A text key: line 0 is the pack's name and line 1 its description.
	/// </summary>
	public string GetItemNameForCoinNumber(int pack, int line)
	{
		return TextKey(coinsText[pack], line);
	}

	public int GetBaseAmountForTokensPackNumber(int pack)
	{
		return tokensBaseAmount[pack];
	}

	public int GetExtraFreeForTokensPackNumber(int pack)
	{
		return tokensExtraFree[pack];
	}

	public int GetIntegerPriceTierForTokensPackNumber(int pack)
	{
		return tokensPriceTier[pack];
	}

	public string GetItemIDForTokensPackNumber(int pack)
	{
		return tokensProductID[pack];
	}

	public string GetItemNameForTokenNumber(int pack, int line)
	{
		return TextKey(tokensText[pack], line);
	}

	/// <summary>
	/// The text key for any product id the store knows, or null for an unknown id.
	/// </summary>
	public string getNameStringFromProductID(string productID, int line)
	{
		int i = Array.IndexOf(specialProductID, productID);
		if (i >= 0)
		{
			return TextKey(specialText[i], line);
		}
		i = Array.IndexOf(coinsProductID, productID);
		if (i >= 0)
		{
			return TextKey(coinsText[i], line);
		}
		i = Array.IndexOf(tokensProductID, productID);
		if (i >= 0)
		{
			return TextKey(tokensText[i], line);
		}
		return null;
	}

	/// <summary>
	/// What a bought pack credits: its amount and extra, plus the bonus while a sale or offer is on,
	/// except for price tier 1. For example, 800 + 100 at 30% gives 1170.
	/// </summary>
	public int GetCoinsForItemNumber(int pack)
	{
		int amount = coinsBaseAmount[pack] + coinsExtraFree[pack];
		if (coinsPriceTier[pack] != 1 && (AreCoinsOnSale() || AreCoinsOnSpecialOffer()))
		{
			amount += amount * GetCoinsBonusPercentage() / 100;
		}
		return amount;
	}

	public int GetTokensForItemNumber(int pack)
	{
		int amount = tokensBaseAmount[pack] + tokensExtraFree[pack];
		if (tokensPriceTier[pack] != 1 && (AreTokensOnSale() || AreTokensOnSpecialOffer()))
		{
			amount += amount * GetTokensBonusPercentage() / 100;
		}
		return amount;
	}

	public int GetCoinsBonusPercentage()
	{
		return Dravevia.ConfigHandler.GetInt("CoinsBonusPercentage");
	}

	public int GetTokensBonusPercentage()
	{
		return Dravevia.ConfigHandler.GetInt("TokensBonusPercentage");
	}

	public bool AreCoinsOnSale()
	{
		return GetCoinsBonusPercentage() > 0 && IsSaleRunning();
	}

	public bool AreTokensOnSale()
	{
		return GetTokensBonusPercentage() > 0 && IsSaleRunning();
	}

	public bool AreCoinsOnSpecialOffer()
	{
		return GetCoinsBonusPercentage() > 0 && IsSpecialOfferRunning();
	}

	public bool AreTokensOnSpecialOffer()
	{
		return GetTokensBonusPercentage() > 0 && IsSpecialOfferRunning();
	}

	/// <summary>
	/// Runs through the whole of its last day, so Popup's countdown to the end of that day is above 0
	/// exactly while this is true.
	/// </summary>
	private bool IsSaleRunning()
	{
		DateTime today = DateTime.Now;
		return 10000 * today.Year + 100 * today.Month + today.Day <= PlayerProgress.SaleEndDate;
	}

	private bool IsSpecialOfferRunning()
	{
		return PlayerProgress.GetTimeStamp() < PlayerProgress.SpecialOfferTimeStamp;
	}

	// Line 0 is the name key and line 1 the description key, as in "MJShuffleMess" and "MJShuffledescMess".
	private string TextKey(string name, int line)
	{
		if (line == 0)
		{
			return name + "Mess";
		}
		return name + "descMess";
	}
}
