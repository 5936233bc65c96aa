using System;
using UnityEngine;
using Dravevia;

/// <summary>
/// The player's saved progress. Everything is read from PlayerPrefs on first use and then kept in
/// memory, since some getters run 400 times a frame. Each change is written back to PlayerPrefs;
/// ForcePrefsSave writes the PlayerPrefs file at once.
/// </summary>
public static class PlayerProgress
{
	// The first puzzle sits in the middle of the 25 x 16 map, so the whole ring around it exists.
	public const int firstpuzzleX = 12;
	public const int firstpuzzleY = 7;

	// Rules that no config key names.
	public const int NumMaxChallenges = 6;						// the 24-step difficulty table covers runs of 1 to 6 games
	public const int CoinsNeededForChallenge = 100;
	public const int NumGamesPlayedToDefoGetNewTile = 5;
	public const int howmanysectionsbeforeratethisapp = 5;
	public const int MoreGamesChartboost = 1;
	public static int SaleEndDate = 0;							// YYYYMMDD of the last sale day; 0 is no sale
	public static int SpecialOfferTimeStamp = 0;				// end of the offer on the GetTimeStamp scale; 0 is no offer
	public const string SpecialOffer1Extra = "", SpecialOffer2Extra = "", SpecialOffer3Extra = "", SpecialOffer4Extra = "";
	const int StartCoins = 100, StartTokens = 10, MaxRegenTokens = 10, TokenRegenSeconds = 1200, CoinsRewardShowTime = 3;

	// Per-run values that the callers keep here; they are not saved.
	public static int OldTokensBeforeReward;
	public static int whichgridtosave;
	public static int ratethisapptimer;

	// Each saved int is kept under its name as the PlayerPrefs key.
	enum Key
	{
		coins, tokens, tokentime, givenfreecoins, coindoubler, noadverts, lifetimeiap, advertswatched,
		freetokensleft, freetokensday, videoadstart, lastthemedpuzzle,
		challengegames, challengebeaten, challengeday, extratilesets, tournamentgames,
		tilestyle, visualstyle, hintson, lasttrophy, questsbeaten, lastquest,
		facebookposts, tweets, likedfacebook, followedtwitter, touchedpause, touchedprogress, askednotifications,
		hideshufflepopup, hideundopopup, promoorsocial, rewardday, rewardstreak,
		Count
	}

	static bool loaded;
	static int[] ints = new int[(int)Key.Count];
	// Digit strings: puzzle status 0..3 and lock 1/0 per puzzle (id = y * 25 + x), tiles, trophies and achievements owned 1/0.
	static int[] status, locked, tiles, trophies, achievements;
	static int[] boardsPlayed = new int[50];
	static float timePlayed;
	static int coinsShowing, lastCoinsReward;
	static float lastCoinsRewardshowtime;
	static int unlockedCount, startedCount, completedCount, openUnbeatenCount;

	static void Load()
	{
		if (loaded) return;
		loaded = true;
		Array.Clear(ints, 0, ints.Length);
		ints[(int)Key.coins] = StartCoins;
		ints[(int)Key.tokens] = StartTokens;
		ints[(int)Key.hintson] = 1;
		for (int i = 0; i < (int)Key.Count; i++)
		{
			ints[i] = PlayerPrefs.GetInt(((Key)i).ToString(), ints[i]);
		}
		status = LoadDigits("puzzlestatus", 400, 0);
		locked = LoadDigits("puzzlelocked", 400, 1);
		locked[firstpuzzleY * 25 + firstpuzzleX] = 0;
		tiles = LoadDigits("tilesowned", 144, 0);
		trophies = LoadDigits("trophies", 45, 0);
		achievements = LoadDigits("achievements", 10, 0);
		string[] boards = PlayerPrefs.GetString("challengeboards", "").Split(',');
		for (int i = 0; i < 50; i++)
		{
			boardsPlayed[i] = i < boards.Length && boards[i] != "" ? int.Parse(boards[i]) : -1;
		}
		timePlayed = PlayerPrefs.GetFloat("timeplayed", 0f);
		coinsShowing = ints[(int)Key.coins];
		CountPuzzles();
	}

	static int[] LoadDigits(string key, int n, int missing)
	{
		string s = PlayerPrefs.GetString(key, "");
		int[] a = new int[n];
		for (int i = 0; i < n; i++)
		{
			a[i] = i < s.Length ? s[i] - '0' : missing;
		}
		return a;
	}

	static void SaveDigits(string key, int[] a)
	{
		char[] c = new char[a.Length];
		for (int i = 0; i < a.Length; i++)
		{
			c[i] = (char)('0' + a[i]);
		}
		PlayerPrefs.SetString(key, new string(c));
	}

	static int Get(Key k)
	{
		Load();
		return ints[(int)k];
	}

	static void Set(Key k, int value)
	{
		Load();
		ints[(int)k] = value;
		PlayerPrefs.SetInt(k.ToString(), value);
	}

	static int Count(int[] a)
	{
		int n = 0;
		for (int i = 0; i < a.Length; i++)
		{
			n += a[i];
		}
		return n;
	}

	static void CountPuzzles()
	{
		unlockedCount = startedCount = completedCount = openUnbeatenCount = 0;
		for (int i = 0; i < 400; i++)
		{
			if (locked[i] == 0) unlockedCount++;
			if (status[i] >= 1) startedCount++;
			if (status[i] >= 2) completedCount++;
			if (locked[i] == 0 && status[i] < 2) openUnbeatenCount++;
		}
	}

	static int Now()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public static int Today()
	{
		return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
	}

	// Coins

	public static int GetCoins() { return Get(Key.coins); }

	// The HUD counts up to a higher balance but drops at once to a lower one.
	public static void SetCoins(int n)
	{
		Set(Key.coins, n);
		if (coinsShowing > n) coinsShowing = n;
	}

	public static void SpendCoins(int n) { SetCoins(GetCoins() - n); }

	// A reward of coins, doubled with the coin doubler; the HUD shows it as "+N" for a few seconds.
	public static void IncreaseCoins(int n)
	{
		if (GetCoinDoubler() == 1) n *= 2;
		SetCoins(GetCoins() + n);
		lastCoinsReward = n;
		lastCoinsRewardshowtime = CoinsRewardShowTime;
	}

	public static int getCoinsShowing() { Load(); return coinsShowing; }
	public static void SetCoinsShowing(int n) { coinsShowing = n; }
	public static int getlastCoinsReward() { return lastCoinsReward; }
	public static float getlastCoinsRewardshowtime() { return lastCoinsRewardshowtime; }
	public static void setlastCoinsRewardshowtime(float t) { lastCoinsRewardshowtime = t; }
	public static int Getgivenfreecoinsflag() { return Get(Key.givenfreecoins); }
	public static void Setgivenfreecoinsflag() { Set(Key.givenfreecoins, 1); }
	public static int getGiftCoins() { return 100; }
	public static int GetCoinDoubler() { return Get(Key.coindoubler); }
	public static void SetCoinDoubler() { Set(Key.coindoubler, 1); }

	// Tokens

	public static int GetTokens()
	{
		RegenTokens();
		return ints[(int)Key.tokens];
	}

	public static void SetTokens(int n) { Set(Key.tokens, n); }
	public static void GiveTokens(int n) { SetTokens(GetTokens() + n); }
	public static int getMaxRegenTokens() { return MaxRegenTokens; }

	// The next token's time as seconds since today's local midnight; a time after midnight goes past 86400.
	public static int getTokenTime()
	{
		RegenTokens();
		return ints[(int)Key.tokentime] - (int)new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
	}

	// Below the cap a token comes back every TokenRegenSeconds, counted from when the tokens
	// first went below it, also across the time the game was not running.
	static void RegenTokens()
	{
		Load();
		int tokens = ints[(int)Key.tokens];
		int time = ints[(int)Key.tokentime];
		if (tokens >= MaxRegenTokens)
		{
			time = 0;
		}
		else if (time == 0)
		{
			time = Now() + TokenRegenSeconds;
		}
		else
		{
			int now = Now();
			while (time <= now && tokens < MaxRegenTokens)
			{
				tokens++;
				time += TokenRegenSeconds;
			}
			if (tokens >= MaxRegenTokens) time = 0;
		}
		if (tokens != ints[(int)Key.tokens]) Set(Key.tokens, tokens);
		if (time != ints[(int)Key.tokentime]) Set(Key.tokentime, time);
	}

	// Costs

	public static int getcostpershuffle() { return 30; }
	public static int getcostperundo() { return 10; }
	public static int getcostpertrophy() { return 500; }
	public static int getCostPerQuest() { return 300; }
	public static int getcostpertimedchallenge() { return 5; }

	// Adverts and purchases

	public static int GetNoAdverts() { return Get(Key.noadverts); }
	public static void SetNoAdverts() { Set(Key.noadverts, 1); }
	public static int GetNoBanners() { return 0; }
	public static int GetlifetimeIAPvalue() { return Get(Key.lifetimeiap); }
	public static void AddtolifetimeIAPvalue(int tier) { Set(Key.lifetimeiap, GetlifetimeIAPvalue() + tier); }
	public static void LogCoinsPurchase(int amount) { Debug.Log("Purchased coins: " + amount); }
	public static void LogTokensPurchase(int amount) { Debug.Log("Purchased tokens: " + amount); }
	public static int GetAdvertsNeededToGetAToken() { return 3; }
	public static int GetAdvertsWatchedCount() { return Get(Key.advertswatched); }
	public static void SetAdvertsWatchedCount(int n) { Set(Key.advertswatched, n); }

	// Today's allowance of free tokens from adverts; a new day starts again from the configured number.
	public static int GetNumFreeTokensFromWatchingAd()
	{
		if (Get(Key.freetokensday) != Today())
		{
			Set(Key.freetokensday, Today());
			Set(Key.freetokensleft, ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay"));
		}
		return Get(Key.freetokensleft);
	}

	public static void SetNumFreeTokensLeftForWatchingAdverts(int n) { Set(Key.freetokensleft, n); }
	public static int GetRewardScreenRewardTokens() { return 2; }
	public static int GetVungleRewardedAdsPriority() { return 1; }
	public static int GetFlurryRewardedAdsPriority() { return 1; }
	public static int GetUnityRewardedAdsPriority() { return 1; }
	public static int GetChartboostRewardedAdsPriority() { return 1; }
	public static int GetTapjoyRewardedAdsPriority() { return 1; }
	public static int GetVideoAdvertStartPoint() { return Get(Key.videoadstart); }
	public static void SetVideoAdvertStartPoint(int n) { Set(Key.videoadstart, n); }
	public static int GetVungleGender() { return 0; }
	public static int GetVungleAge() { return 0; }
	public static int GetChartBoostOnBootup() { return 1; }
	public static bool GetTapjoyOn() { return true; }

	// Nothing reads back that the offer wall was opened.
	public static void setTapJoyPressed() { }

	// Puzzles

	public static int GetStatusOfThisPuzzle(int puzzle) { Load(); return status[puzzle]; }
	public static bool IsThisPuzzleLocked(int puzzle) { Load(); return locked[puzzle] == 1; }

	public static void UpdateStatusOfThisPuzzle(int x, int y, int s)
	{
		Load();
		status[y * 25 + x] = s;
		SaveDigits("puzzlestatus", status);
		CountPuzzles();
	}

	public static void UpdateIndividualPuzzle(int x, int y, int s)
	{
		UpdateStatusOfThisPuzzle(x, y, s);
		if (s == 2) Set(Key.lastthemedpuzzle, y * 25 + x);
	}

	// Called after every matched pair.
	public static void UpDateSaveForThisPuzzle(int puzzle) { ForcePrefsSave(); }

	public static void OpenMiniPuzzle(int puzzle)
	{
		Load();
		locked[puzzle] = 0;
		SaveDigits("puzzlelocked", locked);
		CountPuzzles();
	}

	// Nothing is kept for a paused puzzle, so there is nothing to clear.
	public static void ClearPauseLockedFlags(int puzzle) { }

	// Nothing reads the solved state back.
	public static void SetSolvedGridStatus(bool solved) { }

	public static bool HasPlayerBeatenFirstPuzzle() { return GetStatusOfThisPuzzle(firstpuzzleY * 25 + firstpuzzleX) >= 2; }
	public static bool AreFirstNewPuzzlesOpen() { Load(); return unlockedCount > 1; }

	// True while no more than the first puzzle and the ring that InitialOpenedPuzzles opens around it are unlocked.
	public static bool SeeIfOnlyInitialPuzzlesOpen()
	{
		Load();
		int ring = ConfigHandler.GetInt("InitialOpenedPuzzles");
		return unlockedCount <= 1 + (ring >= 8 ? 8 : ring >= 4 ? 4 : ring >= 2 ? 2 : 0);
	}

	public static bool OnlyLockedSectionsAvailable() { Load(); return openUnbeatenCount == 0; }
	public static int GetNumberOfSectionsCompleted() { Load(); return completedCount; }
	public static int GetNumberOfSectionsStarted() { Load(); return startedCount; }
	public static int GetNumberOfEasySectionsCompleted() { return SectionsCompleted(0); }
	public static int GetNumberOfMediumSectionsCompleted() { return SectionsCompleted(1); }
	public static int GetNumberOfHardSectionsCompleted() { return SectionsCompleted(2); }

	static int SectionsCompleted(int difficulty)
	{
		Load();
		int n = 0;
		for (int i = 0; i < 400; i++)
		{
			if (status[i] >= 2 && TextDataCreator.comp.getDifficulty(i) == difficulty) n++;
		}
		return n;
	}

	public static int GetLastThemedPuzzleCompleted() { return Get(Key.lastthemedpuzzle); }

	// The daily challenge

	public static int GetChallengeNumGames() { return Get(Key.challengegames); }
	public static void SetChallengeNumGames(int n) { Set(Key.challengegames, n); }
	public static int GetChallengeNumGamesBeaten() { return Get(Key.challengebeaten); }
	public static void SetChallengeNumGamesBeaten(int n) { Set(Key.challengebeaten, n); }
	public static int GetChallengeThreshold() { return 3; }

	// The day (as Today counts days) the challenge count was last reset.
	public static int GetChallengeTimeStamp() { return Get(Key.challengeday); }
	public static void SetChallengeTimeStamp() { Set(Key.challengeday, Today()); }

	// The last 50 challenge boards, oldest first; -1 marks an empty slot.
	public static int[] challengeBoardsPlayed
	{
		get { Load(); return boardsPlayed; }
	}

	public static void SetChallengeBoardPlayed(int board)
	{
		Load();
		int i = Array.IndexOf(boardsPlayed, -1);
		if (i < 0)
		{
			Array.Copy(boardsPlayed, 1, boardsPlayed, 0, 49);
			i = 49;
		}
		boardsPlayed[i] = board;
		PlayerPrefs.SetString("challengeboards", string.Join(",", Array.FindAll(boardsPlayed, b => b != -1)));
	}

	// Tiles collected from the challenge prizes

	public static int GetNumTilesOwned() { Load(); return Count(tiles); }
	public static bool GetTilesetOwned(int tile) { Load(); return tiles[tile] == 1; }

	public static void SetTilesetOwned(int tile)
	{
		Load();
		tiles[tile] = 1;
		SaveDigits("tilesowned", tiles);
	}

	public static int NumExtraTileSets
	{
		get { return Get(Key.extratilesets); }
	}

	// A full set of 144 unlocks the next tile set, and collecting starts again.
	public static void SetNumExtraTileSets()
	{
		Set(Key.extratilesets, NumExtraTileSets + 1);
		Array.Clear(tiles, 0, 144);
		SaveDigits("tilesowned", tiles);
	}

	public static int NumTournamentGamesPlayed
	{
		get { return Get(Key.tournamentgames); }
	}

	public static void SetNumTournamentGamesPlayed(int n) { Set(Key.tournamentgames, n); }

	// Settings

	public static int GetTileStyle() { return Get(Key.tilestyle); }
	public static void SetTileStyle(int style) { Set(Key.tilestyle, style); }
	public static int Getvisualstyle() { return Get(Key.visualstyle); }
	public static void Setvisualstyle(int style) { Set(Key.visualstyle, style); }
	public static bool Gethintson() { return Get(Key.hintson) == 1; }
	public static void Sethintson(bool on) { Set(Key.hintson, on ? 1 : 0); }

	// Trophies, achievements and quests

	public static int GetDoesPlayerOwnTrophy(int trophy) { Load(); return trophies[trophy]; }

	public static void SetPlayerOwnsTrophy(int trophy)
	{
		Load();
		trophies[trophy] = 1;
		SaveDigits("trophies", trophies);
		Set(Key.lasttrophy, trophy);
	}

	public static int GetNumberOfTrophiesOwned() { Load(); return Count(trophies); }
	public static int GetLastTrophyFound() { return Get(Key.lasttrophy); }
	public static int GetAchievementWon(int i) { Load(); return achievements[i]; }

	public static void SetAchievementWon(int i)
	{
		Load();
		achievements[i] = 1;
		SaveDigits("achievements", achievements);
	}

	public static int getNumberOfAchievements() { Load(); return Count(achievements); }
	public static int GetNumberOfQuestsBeaten() { return Get(Key.questsbeaten); }
	public static void SetNumberOfQuestsBeaten(int n) { Set(Key.questsbeaten, n); }

	public static int LastQuestBeaten
	{
		get { return Get(Key.lastquest); }
		set { Set(Key.lastquest, value); }
	}

	// Social posts and one-time flags

	public static int GetNumFaceBookPosts() { return Get(Key.facebookposts); }
	public static void SetNumFaceBookPosts(int n) { Set(Key.facebookposts, n); }
	public static int GetNumTwitterTweets() { return Get(Key.tweets); }
	public static void SetNumTwitterTweets(int n) { Set(Key.tweets, n); }
	public static bool Getlikedonfacebook() { return Get(Key.likedfacebook) != 0; }
	public static void Setlikedonfacebook(int n) { Set(Key.likedfacebook, n); }
	public static bool Getfollowedontwitter() { return Get(Key.followedtwitter) != 0; }
	public static void Setfollowedontwitter(int n) { Set(Key.followedtwitter, n); }
	public static bool Gettouchedpausebutton() { return Get(Key.touchedpause) == 1; }
	public static void Settouchedpausebutton() { Set(Key.touchedpause, 1); }
	public static bool Gettouchedprogressbutton() { return Get(Key.touchedprogress) == 1; }
	public static void Settouchedprogressbutton() { Set(Key.touchedprogress, 1); }
	public static int GetAskedAboutNotifications() { return Get(Key.askednotifications); }
	public static void SetAskedAboutNotifications() { Set(Key.askednotifications, 1); }
	public static int getShowShufflePopup() { return Get(Key.hideshufflepopup); }
	public static void setShowShufflePopup() { Set(Key.hideshufflepopup, 1); }
	public static int getShowUndoPopup() { return Get(Key.hideundopopup); }
	public static void setShowUndoPopup() { Set(Key.hideundopopup, 1); }

	// Nothing in the game turns the rate prompt off for good.
	public static bool GetNoMoreRateThisApp() { return false; }

	// The menu shows the social icons (0) and the promotions (1) in turn.
	public static int GetPromoOrSocial() { return Get(Key.promoorsocial); }
	public static void AdvancePromoOrSocial() { Set(Key.promoorsocial, 1 - GetPromoOrSocial()); }

	// Time

	// Now, in seconds since 1970 (UTC).
	public static int GetTimeStamp() { return Now(); }

	// The day of the daily-reward streak: each day it is asked on counts one more if it was also
	// asked the day before, and starts again at 1 otherwise.
	public static int GetTodaysDayNum()
	{
		int today = Today();
		int last = Get(Key.rewardday);
		if (last != today)
		{
			Set(Key.rewardstreak, last == today - 1 ? Get(Key.rewardstreak) + 1 : 1);
			Set(Key.rewardday, today);
		}
		return Get(Key.rewardstreak);
	}

	public static void AddToTimePlayed(float seconds)
	{
		Load();
		timePlayed += seconds;
		PlayerPrefs.SetFloat("timeplayed", timePlayed);
	}

	// Total time played as hours:minutes:seconds.
	public static string getTimeString()
	{
		Load();
		int s = (int)timePlayed;
		return string.Format("{0}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60);
	}

	// A short countdown as minutes:seconds.
	public static string makeasmalltimestring(int seconds)
	{
		return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
	}

	// Saving and notifications

	public static void ForcePrefsSave() { PlayerPrefs.Save(); }

	// One reminder, a day from now, to come back for the daily reward and challenge.
	public static void SetupStandardLocalNotifications()
	{
		LocalNotifications.instance.CreateNew(86400, TextHandler.GetString("MJplayeverydayMess"));
	}
}
