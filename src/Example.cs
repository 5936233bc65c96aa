using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Dravevia;

public class Example : MonoBehaviour
{
	public enum lang
	{
		ENGLISH,
		FRENCH,
		GERMAN,
		ITALIAN,
		PORTUGUESE,
		RUSSIAN,
		SPANISH
	}

	public enum backstatus
	{
		QUITGAME,
		QUITGAMEANDSAVE,
		SHUTDOWNGAME
	}

	public enum gamestatus
	{
		MENU,
		PLAYING,
		WIN
	}

	public enum newgamestatus
	{
		OFF,
		PLAY,
		MAP,
		CHALLENGE,
		SAVING
	}

	public enum CBStatus
	{
		CB_CACHE_NOTREADY,
		CB_CACHE_READY,
		CB_CACHE_FAIL,
		CB_INVALID
	}

	public enum PRODUCTSStatus
	{
		NO_PRODUCTS,
		PRODUCTS_GETTING_PRODUCTS,
		PRODUCTS_OK,
		PRODUCTS_FAIL
	}

	public enum flurryEvent
	{
		FE_ACHIEVEMENTS_PAGE_SELECTED, FE_PROGRESS_PAGE_SHOWN, FE_QUESTS_PAGE_SELECTED, FE_STATS_PAGE_SELECTED, FE_TROPHIES_PAGE_SELECTED,
		FE_ACHIEVEMENT_COMPLETED, FE_QUEST_BEATEN, FE_TROPHY_FOUND, FE_BOUGHT_TROPHY, FE_SECTION_COMPLETE,
		FE_COINS_PURCHASED_ITEM1, FE_COINS_PURCHASED_ITEM2, FE_COINS_PURCHASED_ITEM3, FE_COINS_PURCHASED_ITEM4, FE_COINS_PURCHASED_ITEM5,
		FE_TOKENS_PURCHASED_ITEM0, FE_TOKENS_PURCHASED_ITEM1, FE_TOKENS_PURCHASED_ITEM2, FE_TOKENS_PURCHASED_ITEM3,
		FE_COINS_MENU_CLICKED, FE_TOKENS_MENU_CLICKED, FE_STORE_MENU_CLICKED, FE_COIN_HUD_ICON_CLICKED, FE_TOKEN_HUD_ICON_CLICKED, FE_PURCHASE_MADE,
		FE_GET_MORE_COINS_OK_CLICKED, FE_GET_MORE_COINS_POPUP_SHOWN, FE_GET_MORE_TOKENS_OK_CLICKED, FE_GET_MORE_TOKENS_POPUP_SHOWN,
		FE_CROSSWORD_CLICKED, FE_JIGSAW_CLICKED, FE_ONECLUE_CLICKED, FE_PICTURECROSS_CLICKED, FE_SOLITAIRE_CLICKED, FE_SUDOKU_CLICKED, FE_WORDSEARCH_CLICKED, FE_MORE_GAMES_CLICKED,
		FE_FACEBOOK_LIKE, FE_POSTED_TO_FACEBOOK, FE_TWEETED_TO_TWITTER, FE_TWITTER_FOLLOW,
		FE_NEW_REWARDED_AD_CLICKED, FE_NEW_REWARDED_AD_WATCHED, FE_NEW_REWARDSCREENREWARDED_AD_WATCHED,
		FE_SALE_POPUP_CLICKED, FE_SALE_POPUP_SHOWN,
		FE_SPECIALOFFER1_POPUP_CLICKED, FE_SPECIALOFFER1_POPUP_SHOWN, FE_SPECIALOFFER2_POPUP_CLICKED, FE_SPECIALOFFER2_POPUP_SHOWN,
		FE_SPECIALOFFER3_POPUP_CLICKED, FE_SPECIALOFFER3_POPUP_SHOWN, FE_SPECIALOFFER4_POPUP_CLICKED, FE_SPECIALOFFER4_POPUP_SHOWN,
		FE_USED_SHUFFLE
	}

	static Example m_component;

	public static Example comp
	{
		get
		{
			return m_component;
		}
	}

	public static int backStatus;
	public static int gameStatus;
	public static int newGameStatus;
	public static string topBannerAdSpace = "TOP_BANNER";
	const string fullscreenRewardAdSpace = "FULLSCREEN_REWARD";

	// Set in the inspector.
	public NuiRoot root;
	public NuiControlRenderer mainBlendRenderer;
	public NuiControlRenderer popupBlendRenderer;
	public NuiControlRenderer popupFontRenderer;
	public NuiControlRenderer popupTrophyRenderer;
	public NuiControlRenderer gridBlendRenderer;
	public NuiControlRenderer gridFontRenderer;
	public NuiControlRenderer lisamosaicBlendRenderer;
	public NuiControlRenderer backgroundSolidRenderer;
	public NuiControlRenderer fadeBlendRenderer;
	public NuiControlRenderer fontRenderer;
	public Camera referenceCamera;

	public float realAspectRatio;
	public float orthosizescalefactor;
	public Rect BaseGridRect;

	public bool updateTimeFlag;
	public int TTStatus;
	public int[] menuArray = new int[64];
	public int menuArrayIndex;
	public float musicVolume = 1f;
	public float sfxVolume = 1f;

	public float advertTime;
	public CBStatus CBMoreAppsStatus;
	public CBStatus CBMainInterstitialStatus;
	public CBStatus FAAFullscreenRewardStatus;
	public bool showingCBMainInterstitialCompletedFlag;
	public bool showingCBMoreAppsCompletedFlag;
	public bool showingFAAFullscreenCompletedFlag;

	public PRODUCTSStatus requestProductsStatus;
	public List<IAP.Product> allProducts = new List<IAP.Product>();
	public bool requestPurchaseOK;
	public IAP.PurchaseResult requestPurchaseResult;
	public bool requestRestoreOK;
	public bool requestRestoreResult;
	string[] restoredProducts = new string[0];

	static readonly string[] achievementIDs = { "wbmj_ach_upandrunning", "wbmj_ach_easyexpert", "wbmj_ach_squareeyes", "wbmj_ach_quizexplorer", "wbmj_ach_mediummaster",
		"wbmj_ach_sectionmaster", "wbmj_ach_chargingahead", "wbmj_ach_headofhard", "wbmj_ach_surprise", "wbmj_ach_sectionexpert" };

	// True while the board held tiles on the last frame, so a board that empties is a solved one.
	bool boardHadTiles;
	bool startPopupsQueued;

	void Awake()
	{
		m_component = this;
	}

	void OnDestroy()
	{
		m_component = null;
	}

	// Supported languages map directly; any other language falls back to English, as in Main.
	public static lang GetLanguageEnum()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.French:
				return lang.FRENCH;
			case SystemLanguage.German:
				return lang.GERMAN;
			case SystemLanguage.Italian:
				return lang.ITALIAN;
			case SystemLanguage.Portuguese:
				return lang.PORTUGUESE;
			case SystemLanguage.Russian:
				return lang.RUSSIAN;
			case SystemLanguage.Spanish:
				return lang.SPANISH;
		}
		return lang.ENGLISH;
	}

	// Everything is built here, in the order the screens read each other, before any Update runs.
	void Start()
	{
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
		sfxVolume = PlayerPrefs.GetFloat("sfxVolume", 1f);

		realAspectRatio = (float)Screen.width / (float)Screen.height;
		orthosizescalefactor = Mathf.Max(1f, referenceCamera.aspect / realAspectRatio);
		BaseGridRect = gridFontRenderer.renderingCamera.GetComponent<Camera>().rect;

		ConfigHandler.Init(Data.instance.GetText("config"));
		PlayerProgress.SaleEndDate = ConfigHandler.GetInt("SaleEndDate");
		PlayerProgress.SpecialOfferTimeStamp = ConfigHandler.GetInt("SpecialOfferTimeStamp");
		TextHandler.SetUpTextFile(Data.instance.GetText("TGtext"), GetLanguageEnum().ToString());
		TextDataCreator.comp.setupPuzzles();
		Achievements.comp.setupAchievements();

		FrontEnd.comp.CreatePuzzleMap(root);
		Grid.comp.Createbackground(root);
		Grid.comp.CreateGrid(referenceCamera, root, fontRenderer);
		Info.comp.CreateInfo(fontRenderer, root);
		Titles.comp.CreateTitles(root, fontRenderer);
		FrontEnd.comp.CreateMahjongTiles(root);
		FrontEnd.comp.CreateShadowSprites(root);
		FrontEnd.comp.CreateHighlightSprites(root);
		FrontEnd.comp.CreateMainMenu(fontRenderer, root);
		Popup2.comp.CreatePopup(root);
		Tutorials.comp.CreateTutorial(root);

		newGameStatus = gameStatus = (int)newgamestatus.OFF;
		backStatus = (int)backstatus.QUITGAME;
		menuArrayIndex = 0;
		Grid.comp.lastpuzzlesolved = -1;
		FrontEnd.comp.setupStartMenu();
		Info.comp.UpDateVCText();
		PlayerProgress.OldTokensBeforeReward = PlayerProgress.GetTokens();

		startCBMainInterstitialCache();
		startFAAFullscreenRewardFetchCache();
		CBMoreAppsStatus = CBStatus.CB_CACHE_NOTREADY;
		CBManager.system.CacheMoreApps(OnCBCacheMoreAppsCompleted);
		doRequestProducts();
	}

	void Update()
	{
		Grid.comp.DealWithToggleViewMode();
		Grid.comp.ScrollAroundGrid(fontRenderer);
		if (Grid.comp.viewModeChangedFlag && Grid.comp.viewMode == 0f)
		{
			Grid.comp.SetGridFullView();
		}

		// processFade adds one to the screen history at each switch; it wraps to stay in the array.
		if (menuArrayIndex >= menuArray.Length - 1)
		{
			menuArrayIndex = 0;
		}
		FrontEnd.comp.processFade();
		Popup.comp.processPopup();
		Tutorials.comp.processTutorial();
		Info.comp.UpDateTokenText();
		Info.comp.AnimateVCText();
		Info.comp.DealWithHint();
		DealWithSolvedPuzzle();
		if (!startPopupsQueued && gameStatus != (int)gamestatus.MENU)
		{
			startPopupsQueued = true;
			QueueStartPopups();
		}

		Grid.comp.TimeDoingNothing += Time.deltaTime;
		if (updateTimeFlag)
		{
			PlayerProgress.AddToTimePlayed(Time.deltaTime);
		}

		// Back key: the menu quits, the map and the board pause.
		backStatus = (int)(gameStatus == (int)gamestatus.MENU ? backstatus.QUITGAME : backstatus.SHUTDOWNGAME);

		// Once the fade has switched to SAVING, the progress is saved and the start menu comes back.
		if (newGameStatus == (int)newgamestatus.SAVING && gameStatus == (int)newgamestatus.SAVING)
		{
			PlayerProgress.ForcePrefsSave();
			newGameStatus = (int)newgamestatus.OFF;
			FrontEnd.comp.fadeDir = 1f;
			FrontEnd.comp.fadeVal = 0f;
		}
	}

	// The popups of a run's first game screen (nothing on the start menu stops a touch reaching
	// its buttons under a popup): the daily gift on a new day, the help and the store's restore on
	// the very first run, and the sale or special offer while one is on.
	void QueueStartPopups()
	{
		DealWithGivingDailyRewards();
		if (PlayerPrefs.GetInt("helpatstartshown", 0) == 0)
		{
			PlayerPrefs.SetInt("helpatstartshown", 1);
			Popup.comp.QueueAPopup(Popup.popupid.SETTINGS_HELP_AT_START);
			Popup.comp.QueueAPopup(Popup.popupid.PURCHASE_RESTORE_PROCESSING);
			IAP.Store.Restore((bool ok, string[] ids) =>
			{
				requestRestoreResult = ok;
				restoredProducts = ids;
				requestRestoreOK = true;
			});
		}
		bool coinsOffer = Exchange.comp.AreCoinsOnSpecialOffer();
		bool tokensOffer = Exchange.comp.AreTokensOnSpecialOffer();
		if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
		{
			Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_THE_SALE);
		}
		else if (coinsOffer && tokensOffer)
		{
			Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER3);
		}
		else if (coinsOffer)
		{
			Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER1);
		}
		else if (tokensOffer)
		{
			Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER2);
		}
	}

	// The board empties only when its last pair goes (SolvePuzzle has then recorded status 2), so
	// that starts the solved sequence: a themed section's reward (with the map reveal on a first
	// win, a trophy the section holds, and the last section of all), or the challenge's next board or,
	// once today's run is beaten, its prize draw.
	void DealWithSolvedPuzzle()
	{
		bool tilesLeft = false;
		for (int i = 0; i < 144; i++)
		{
			if (FrontEnd.comp.tilelayoutinfo[i].onoroff == 1)
			{
				tilesLeft = true;
				break;
			}
		}
		int puzzle = (int)Grid.comp.gridY * 25 + (int)Grid.comp.gridX;
		if (tilesLeft)
		{
			// Read during play, before the solve records status 2: 2 or more is a replay.
			Popup.comp.oldpuzzlestate = PlayerProgress.GetStatusOfThisPuzzle(puzzle);
		}
		else if (boardHadTiles && !Grid.comp.solvedsequencestarted)
		{
			Grid.comp.solvedsequencestarted = true;
			if (Popup2.comp.playingChallengeStatus > 0)
			{
				int beaten = PlayerProgress.GetChallengeNumGamesBeaten() + 1;
				PlayerProgress.SetChallengeNumGamesBeaten(beaten);
				if (beaten < PlayerProgress.GetChallengeNumGames())
				{
					Popup.comp.QueueAPopup(Popup.popupid.CHALLENGE_SECTION_BEATEN);
				}
				else
				{
					PlayerProgress.SetChallengeNumGames(PlayerProgress.GetChallengeNumGames() + 1);
					PlayerProgress.SetChallengeNumGamesBeaten(0);
					PlayerProgress.SetNumTournamentGamesPlayed(PlayerProgress.NumTournamentGamesPlayed + 1);
					Popup2.comp.playingChallengeStatus = 2;
					Popup.comp.QueueAPopup(Popup.popupid.CHALLENGE_GATCHA);
				}
			}
			else
			{
				if (Popup.comp.oldpuzzlestate < 2)
				{
					Grid.comp.lastpuzzlesolved = puzzle;
					Grid.comp.revealprogressspritestatus = 0;
				}
				Popup.comp.QueueAPopup(Popup.popupid.THEMED_SECTION_BEATEN);
				int trophy = TextDataCreator.comp.IsSquareaTrophySquare(puzzle);
				if (trophy != -1 && PlayerProgress.GetDoesPlayerOwnTrophy(trophy) == 0)
				{
					PlayerProgress.SetPlayerOwnsTrophy(trophy);
					Popup.comp.QueueAPopup(Popup.popupid.TROPHY_WORD_FOUND);
				}
				if (PlayerProgress.GetNumberOfSectionsCompleted() == 400)
				{
					Popup.comp.QueueAPopup(Popup.popupid.EVERYTHING_FOUND);
				}
			}
			Achievements.comp.seeIfAchievement();
			PlayerProgress.ForcePrefsSave();
		}
		boardHadTiles = tilesLeft;
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.SetFloat("musicVolume", musicVolume);
		PlayerPrefs.SetFloat("sfxVolume", sfxVolume);
		PlayerProgress.ForcePrefsSave();
	}

	public void setUpFlurryAnalyticsEvent(flurryEvent e)
	{
		Debug.Log("Analytics event: " + e);
	}

	public void RemoveBannerAd()
	{
		BannerAds.comp.RemoveBanners();
		FAAManager.system.RemoveAd(topBannerAdSpace);
	}

	public void startCBMainInterstitialCache()
	{
		CBMainInterstitialStatus = CBStatus.CB_CACHE_NOTREADY;
		CBManager.system.CacheInterstitial("MainMenu", (bool ok) =>
		{
			CBMainInterstitialStatus = ok ? CBStatus.CB_CACHE_READY : CBStatus.CB_CACHE_FAIL;
		});
	}

	public void onShowingCBMainInterstitialCompleted()
	{
		showingCBMainInterstitialCompletedFlag = true;
	}

	public void onShowingCBMoreAppsCompleted()
	{
		showingCBMoreAppsCompletedFlag = true;
	}

	public void OnCBCacheMoreAppsCompleted(bool ok)
	{
		CBMoreAppsStatus = ok ? CBStatus.CB_CACHE_READY : CBStatus.CB_CACHE_FAIL;
	}

	public void startFAAFullscreenRewardFetchCache()
	{
		FAAFullscreenRewardStatus = CBStatus.CB_CACHE_NOTREADY;
		FAAManager.system.FetchAd(fullscreenRewardAdSpace, (bool ok) =>
		{
			FAAFullscreenRewardStatus = ok ? CBStatus.CB_CACHE_READY : CBStatus.CB_CACHE_FAIL;
		});
	}

	// Reports each achievement's progress to the social service, as the achievements page does.
	public void GameCenterReportManager()
	{
		Achievements.comp.getAchievementPerCent();
		for (int i = 0; i < achievementIDs.Length; i++)
		{
			SocialGamingManager.system.ReportAchievement(achievementIDs[i], Achievements.achievementPerCent[i]);
		}
	}

	// Queues the daily gift once a day: on the first game screen of a new day, or on its first
	// challenge if the game has run since midnight. The popup keeps the day streak (GetTodaysDayNum).
	public void DealWithGivingDailyRewards()
	{
		int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		if (PlayerPrefs.GetInt("dailyrewardday", 0) != today)
		{
			PlayerPrefs.SetInt("dailyrewardday", today);
			Popup.comp.QueueAPopup(Popup.popupid.GIVE_DAILY_REWARDS);
		}
	}

	public bool doWeHaveOurProducts()
	{
		return allProducts.Count > 0;
	}

	// Asks the store for every pack and special item. Either answer lets a waiting store screen go
	// on (tryProductsAgain); without products it shows "unable to connect".
	public void doRequestProducts()
	{
		requestProductsStatus = PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS;
		List<string> ids = new List<string>();
		for (int i = 0; i < Exchange.comp.HowManyCoinsItems(); i++)
		{
			ids.Add(Exchange.comp.GetItemIDForCoinsPackNumber(i));
		}
		for (int i = 0; i < Exchange.comp.HowManyTokensItems(); i++)
		{
			ids.Add(Exchange.comp.GetItemIDForTokensPackNumber(i));
		}
		ids.Add("wbmj.iap.special.coindoubler");
		ids.Add("wbmj.iap.special.removeads");
		IAP.Store.RequestProducts(ids.ToArray(), (bool ok, List<IAP.Product> products) =>
		{
			allProducts = products;
			requestProductsStatus = ok && products.Count > 0 ? PRODUCTSStatus.PRODUCTS_OK : PRODUCTSStatus.PRODUCTS_FAIL;
			Popup.comp.tryProductsAgain = true;
		});
	}

	// Popup's purchasingCoins/purchasingTokens wait on requestPurchaseOK for the result.
	public void doPurchaseProduct(string productId)
	{
		IAP.Store.Purchase(productId, (IAP.PurchaseResult result) =>
		{
			requestPurchaseResult = result;
			requestPurchaseOK = true;
		});
	}

	public bool didWeRestore(string productId)
	{
		return Array.IndexOf(restoredProducts, productId) >= 0;
	}
}
