/*
 * Handles presses on the shared pop-up's two main buttons, plus helpers for queuing pop-ups,
 * locking the game's other buttons, setting up the daily challenge pop-up and jiggling its prize
 * balls. Both press handlers branch on the current popupID. Each press either closes the pop-up by
 * setting popupStatus to DISMISS_POPUP, or pushes a follow-on menu id onto popupMenuArray and sets
 * GOTO_MENU, so that array works as a back-stack of open menus. Each handler ends by playing a
 * click sound picked through its local isSelectSFX value. Queued pop-ups and their achievement ids
 * live in static arrays, so they are shared across every Popup instance.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using Dravevia;

public partial class Popup : MonoBehaviour
{
	private static Popup m_component = null;
	/************* POP UP ************/
	public enum popupstatus
	{
		PRESTART,													// Hold on to query the player's device
		START,                                                      // The pop-up info is setup 
		WAITING_FOR_INPUT,                                          // Waiting while the menu is shown and active to the player
		DISMISS_POPUP,                                              // Player done with the menu - close it
		GOTO_MENU,                                                  // Go to another menu in the series 
	}; 
	/// <summary>
	/// Values count up from NONE = 0 in declaration order, as the trailing comments show. NONE also
	/// marks an empty slot in popupQueue.
	/// </summary>
	public enum popupid
	{                                                               // Pop-up ID
		NONE,													// 0
		MAIN_GAME_PAUSE,										// 1
		TROPHY_WORD_FOUND,										// 2
		QUEST_BEATEN,											// 3
		THEMED_SECTION_BEATEN,									// 4
		SHUFFLE,												// 5
		UNDO,													// 6
		NOT_ENOUGH_COINS,										// 7
		NOT_ENOUGH_TOKENS,										// 8
		STORE_MENU,												// 9
		STORE_COINS,											// 10
		STORE_TOKENS,											// 11
		QUESTS_MENU,											// 12
		PROFILE_MENU,											// 13
		PROFILE_TROPHIES,										// 14
		PROFILE_ACHIEVEMENTS,									// 15
		PROFILE_STATS,											// 16
		SETTINGS_MENU,											// 17
		SETTINGS_AUDIO,											// 18
		SETTINGS_HELP,											// 19
		SETTINGS_CREDITS,										// 20
		SETTINGS_NOTICES,										// 21
		ACHIEVEMENT_SPECIFICPUZZLE, 							// 22
		ACHIEVEMENT_ROTATED,									// 23
		ACHIEVEMENT_X_PIECES_SOLVED,							// 24
		ACHIEVEMENT_X_SECTIONS_FOUND,							// 25
		SHOW_TROPHY,											// 26
		SHOW_SECTION_REWARD,									// 27
		SHOW_QUEST_REWARD,										// 28
		BUY_TROPHY,												// 29
		GIVE_DAILY_REWARDS,										// 30
		DAILY_REWARDS,											// 31
		PURCHASE_FAIL,											// 32
		PURCHASE_CANCELLED,										// 33
		PURCHASE_TOKENS_SUCCESS,								// 34
		PURCHASE_COINS_SUCCESS,									// 35
		PURCHASE_SPECIALS_SUCCESS,								// 36
		PURCHASE_RESTORE_SUCCESS,								// 37
		PURCHASE_TOKENS_PROCESSING,								// 38
		PURCHASE_COINS_PROCESSING,								// 39
		PURCHASE_SPECIALS_PROCESSING,							// 40
		PURCHASE_RESTORE_FAIL,									// 41
		PURCHASE_RESTORE_PROCESSING,							// 42
		PRE_STORE_COINS,										// 43
		PRE_STORE_TOKENS,										// 44
		SHOWING_ADVERT,											// 45
		FREE_TOKEN,												// 46 
		SHOWING_CHARTBOOST,										// 47
		MORE_GAMES,												// 48
		PROMOTE_THE_SALE, 										// 49
		PROMOTE_SPECIALOFFER1, 									// 50
		PROMOTE_SPECIALOFFER2,									// 51
		PROMOTE_SPECIALOFFER3,									// 52
		PROMOTE_SPECIALOFFER4,									// 53
		EVERYTHING_FOUND, 										// 54
		USED_UP_FLURRY_ADS, 									// 55
		FLURRY_ADS_NOT_AVAILABLE,								// 56
		FLURRY_ADS_ERROR,										// 57
		MAIN_MENU_RETURN,										// 58
		SETTINGS_HELP_AT_START, 								// 59
		NO_MORE_MOVES,											// 60
		CHALLENGE_BEGIN,										// 61
		NOT_ENOUGH_COINS_CHALLENGE,								// 62
		CHALLENGE_SECTION_BEATEN,								// 63
		CHALLENGE_GATCHA,										// 64
		SHOW_NEW_TILESET,										// 65
	}; 
	/// <summary>
	/// A slot holding NONE is free. QueueAPopup writes into the lowest free slot and stores the
	/// matching achievement id at the same index of whichAchievement.
	/// </summary>
	public static Popup.popupid[] popupQueue = new Popup.popupid[10];	// Queue of popups waiting to appear 
	public static int[] whichAchievement = new int[10];				// corresponds to the achievement that was acieved as a popup (It could have been queued)
	public static string[] questprogressQueue = new string[10];	// Quest progress strings queued to be displayed (up to 10)
	/// <summary>
	/// Back-stack of menus. Index 0 holds the root menu and popupMenuArrayIndex points at the
	/// current top. Every push increments the index before writing, and BUY_TROPHY pops by
	/// decrementing it.
	/// </summary>
	public static Popup.popupid[] popupMenuArray = new Popup.popupid[20];  // keeps track of the state of the menu system (for where to go back to)
	public static int questtoskip = 0;								// let's the code know which quest to skip
	
	public struct volumeControls
	{
		public NuiSlider slider;
		public NuiPicture frontBar;
		public NuiPicture slideBar;
		public NuiText title;
	}
	
	public struct TrophySet
	{
		public NuiButton 	button;
		public NuiText 		trophysetTitle;
		public NuiMultiPicture trophy1;
		public NuiMultiPicture trophy2;
		public NuiMultiPicture trophy3;
		public NuiPicture Trophy1Background;
		public NuiPicture Trophy2Background;
		public NuiPicture Trophy3Background;
	}

	public struct achievement
	{
		public NuiMultiPicture trophyPic;
		public NuiText textTitle;
		public NuiText textTask;
	}
	 
	/************* CHALLENGE POP UP ************/ 
	public struct BallData
	{
		public int startX;
		public int startY; 
		public int endX; 
		public int endY; 
		public float startScale; 
		public float endScale; 
		public float startScaleX; 
		public float endScaleX; 
		public float startScaleY; 
		public float endScaleY;
		public float time;
		public float duration;
		public int sfx; 
		public int status;
	}; 
	
	/// <summary>
	/// Handles the first pop-up button. What it does depends on popupID: it finishes an action and
	/// dismisses, pushes the next menu and switches to GOTO_MENU, or hands off to a purchase. Ids
	/// without a case fall to default, which changes nothing but still plays the select sound.
	/// </summary>
	public void processPopupButtonPress0()
	{
		// 1 plays "select" at the end, 2 plays "xbutton" for closing actions, and any other value
		// plays nothing.
		int isSelectSFX = 1;
		buttonPress = 0;
		
		switch (popupID){
		case popupid.CHALLENGE_SECTION_BEATEN:
			Sfx.instance.StopSFXs();
			Music.instance.SetVolume();
			// The next challenge board id is split into a column and row on a 25-wide map. For
			// example, id 53 gives gridX = 53 % 25 = 3 and gridY = 53 / 25 = 2.
			int newid = FrontEnd.comp.getNextChallengeBoardDifficulty();
			PlayerProgress.SetChallengeBoardPlayed(newid);
			Grid.comp.validGrids[0] = newid;
			Grid.comp.gridX = newid % 25;
			Grid.comp.gridY = newid / 25;
			Grid.comp.mapzoomModeAim = 0.0f;		// start zooming straight away
			Grid.comp.mapzoomModeTimer = 5.0f;
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			FrontEnd.comp.setupMapSelectionChallenge();
			Grid.comp.SetPuzzleModeChallenge();
			
			// now here we set up the FrontEnd mode
			comp.restoreDisabledButtons();
			// This case shuts the pop-up here rather than through DISMISS_POPUP. It resets
			// popupStatus to START so the next pop-up begins from setup.
			comp.popupContainer.hiddenRecursive = true;
			// BG		
			FrontEnd.comp.fadebackground.hidden = true;
			comp.doingPopup = false;
			comp.popupStatus = popupstatus.START;
			Example.comp.updateTimeFlag = true;
			Grid.comp.tilefanfare.hiddenRecursive = true;
			break;

		case popupid.GIVE_DAILY_REWARDS:
			// Takes two presses. The first sees rewardjigglestatus at 0, picks the day's rewards
			// and sets the status to a small non-zero value so the jiggle starts. A later press
			// then takes the else branch and dismisses.
			if (rewardjigglestatus == 0) {
				jigglecount = 0;
				rewardjigglestatus = 0.001f;
				giftboxtokensreward = ConfigHandler.GetInt("day1tokenrewards");
				giftboxcoinsreward = ConfigHandler.GetInt("day1coinsrewards");	
				
				// The day number is clamped into 1..5, so day 0 uses the day1 keys and day 9 uses
				// the day5 keys. The day1 values read above stay in place unless a later day
				// matches.
				int daynum = PlayerProgress.GetTodaysDayNum();
				if (daynum < 1) {
					daynum = 1;
				}
				if (daynum > 5) {
					daynum = 5;
				}				
				if (daynum == 2) {
					giftboxtokensreward = ConfigHandler.GetInt("day2tokenrewards");
					giftboxcoinsreward = ConfigHandler.GetInt("day2coinsrewards");	
				}
				if (daynum == 3) {
					giftboxtokensreward = ConfigHandler.GetInt("day3tokenrewards");
					giftboxcoinsreward = ConfigHandler.GetInt("day3coinsrewards");					
				}
				if (daynum == 4) {
					giftboxtokensreward = ConfigHandler.GetInt("day4tokenrewards");
					giftboxcoinsreward = ConfigHandler.GetInt("day4coinsrewards");					
				}
				if (daynum == 5) {
					giftboxtokensreward = ConfigHandler.GetInt("day5tokenrewards");
					giftboxcoinsreward = ConfigHandler.GetInt("day5coinsrewards");
				}
				
				// Hides the button and text while the gift box jiggles, so the first press cannot
				// be repeated during it.
				popupButton[0].hiddenRecursive = true;
				popuptext1.hiddenRecursive = true;				
			} else {
				// The timer restarts on dismiss unless viewModeAim is exactly 1.
				if (Grid.comp.viewModeAim == 1.0f) {
					restartTimerFlag = false;
				} else {
					restartTimerFlag = true;
				}
				popupStatus = popupstatus.DISMISS_POPUP;			
			}
			break;

		case popupid.NO_MORE_MOVES:
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			break;

		case popupid.SHUFFLE: 
			// When the player has too few coins, nothing is spent and the shortfall menu is pushed
			// on top of this one, so going back returns here.
			if (PlayerProgress.GetCoins() >= PlayerProgress.getcostpershuffle()) {               // Player must have enough coins to do the shuffle
				FrontEnd.comp.StartShuffle();
				PlayerProgress.setShowShufflePopup();                                           // When true we hide the shuffle pop-up
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_USED_SHUFFLE);                
			} else {
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
				popupStatus = popupstatus.GOTO_MENU;
			}
			break;

		case popupid.UNDO:
			if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperundo()) {                  // Player must have enough coins to do the undo
				FrontEnd.comp.UndoLastMove();
				PlayerProgress.setShowUndoPopup();                                               // When true we hide the undo pop-up
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
			} else {
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
				popupStatus = popupstatus.GOTO_MENU;
			}
			break;

		// All four offer promotions and the sale promotion share one flow. They clear
		// fromstorebutton, push STORE_MENU and differ only in the analytics event they log.
		case popupid.PROMOTE_THE_SALE:
			fromstorebutton = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SALE_POPUP_CLICKED);			
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROMOTE_SPECIALOFFER1:
			fromstorebutton = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER1_POPUP_CLICKED);			
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROMOTE_SPECIALOFFER2:
			fromstorebutton = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER2_POPUP_CLICKED);			
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROMOTE_SPECIALOFFER3:
			fromstorebutton = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER3_POPUP_CLICKED);			
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROMOTE_SPECIALOFFER4:
			fromstorebutton = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER4_POPUP_CLICKED);			
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.EVERYTHING_FOUND:
			restartTimerFlag = false;
			popupStatus = popupstatus.DISMISS_POPUP;
			break;

		case popupid.MAIN_GAME_PAUSE:
			fromstorebutton = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
			popupStatus = popupstatus.GOTO_MENU;			
			break;	

		case popupid.STORE_MENU:
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROFILE_MENU:
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.QUESTS_MENU;
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.SETTINGS_MENU:
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.SETTINGS_HELP;
			popupStatus = popupstatus.GOTO_MENU;
			break;
		
		case popupid.TROPHY_WORD_FOUND:
			// Trophies come in sets of three. For example, trophy 7 gives set 7 / 3 = 2, which
			// holds trophies 6, 7 and 8.
			whichTrophySet = PlayerProgress.GetLastTrophyFound() / 3;
			// Two pushes put the trophy list under the single-trophy view, so backing out of
			// SHOW_TROPHY lands on PROFILE_TROPHIES.
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_TROPHIES;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_TROPHY;
			seeIfSetSpecialBackgroundFlag();
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.THEMED_SECTION_BEATEN:
			Info.comp.tophudonoffaim = 1f;
			Sfx.instance.StopSFXs();
			Music.instance.SetVolume();
			Grid.comp.puzzlecompletecontrol = 0.0f;
			// When oldpuzzlestate is 2 or more and getReplayReward returns 0, the pop-up closes
			// straight back to map mode. Otherwise the section reward menu is shown first.
			if (oldpuzzlestate >= 2) {
				if (Titles.comp.getReplayReward() == 0) {
					restartTimerFlag = true;
					popupStatus = popupstatus.DISMISS_POPUP;
					isSelectSFX = 2;
					backToMapModeFlag = true;
				} else {
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_SECTION_REWARD;
					popupStatus = popupstatus.GOTO_MENU;
				}
			} else {
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_SECTION_REWARD;
				popupStatus = popupstatus.GOTO_MENU;				
			}
			break;
		
		case popupid.QUEST_BEATEN:
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			// A beaten quest normally just dismisses. When gBeatenGroup is set, the dismiss is
			// overridden: the timer stays stopped and SHOW_QUEST_REWARD is pushed instead.
			if(gBeatenGroup){
				restartTimerFlag = false;
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_QUEST_REWARD;
				popupStatus = popupstatus.GOTO_MENU;
			}
			break;

		case popupid.ACHIEVEMENT_SPECIFICPUZZLE:
		case popupid.ACHIEVEMENT_ROTATED:
		case popupid.ACHIEVEMENT_X_PIECES_SOLVED:
		case popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
			// The four achievement kinds share one path to the achievements list, with back
			// navigation switched off through disableBackButton.
			disableBackButton = true;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_ACHIEVEMENTS;
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.STORE_COINS:
			purchasingCoins(0);
			break;
		
		case popupid.STORE_TOKENS:
			purchasingTokens(0);
			break;
		
		case popupid.NOT_ENOUGH_COINS_CHALLENGE:
			// The free coin gift is given once. The first time, Setgivenfreecoinsflag marks it and
			// the gift coins are added. Every later time the player is sent to the coin store
			// instead.
			if (PlayerProgress.Getgivenfreecoinsflag() == 0) {
				PlayerProgress.Setgivenfreecoinsflag();
				PlayerProgress.SetCoins(PlayerProgress.GetCoins() + PlayerProgress.getGiftCoins());
				// Unlike the NOT_ENOUGH_COINS case below, this challenge variant leaves through
				// processBackButtonPress instead of dismissing the pop-up.
				processBackButtonPress();
			} else {
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_COINS_OK_CLICKED);
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;
				popupStatus = popupstatus.GOTO_MENU;
			}
			break;

		case popupid.NOT_ENOUGH_COINS:
			if (PlayerProgress.Getgivenfreecoinsflag() == 0) {
				PlayerProgress.Setgivenfreecoinsflag();
				PlayerProgress.SetCoins(PlayerProgress.GetCoins() + PlayerProgress.getGiftCoins());
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				isSelectSFX = 2;
			} else {
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_COINS_OK_CLICKED);
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;
				popupStatus = popupstatus.GOTO_MENU;
			}
			break;

		case popupid.NOT_ENOUGH_TOKENS:
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED);
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.SHOW_SECTION_REWARD:
			PlayerProgress.SetSolvedGridStatus(false);								// We can get the reward now so set solved to false so we don't add more coins to the tally
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			isSelectSFX = 2;
			backToMapModeFlag = true;
			Grid.comp.SwitchOffMapSprites();
			break;

		case popupid.SHOW_QUEST_REWARD:
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			isSelectSFX = 2;
			break;
		
		default:
		break;
		}
		if (isSelectSFX == 1) Sfx.instance.Play("select");
		if (isSelectSFX == 2) Sfx.instance.Play("xbutton");
}

	/// <summary>
	/// Handles the second pop-up button. Like processPopupButtonPress0 it branches on popupID, but
	/// ids without a case simply fall through the switch and only play the select sound.
	/// </summary>
	public void processPopupButtonPress1()
	{
		int isSelectSFX = 1;		// default to this
		buttonPress = 1;
		
		switch (popupID) {
		case Popup.popupid.NO_MORE_MOVES:
			// Rebuilds the puzzle from validGrids[0], the board currently in play, then dismisses
			// with the timer restarting.
			Grid.comp.MakeThePuzzle(Grid.comp.validGrids[0]);
			Info.comp.tophudonoffaim = 1f;			// Show the top HUD	
			comp.restartTimerFlag = true;
			comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			break;
		case Popup.popupid.MAIN_MENU_RETURN:
			FrontEnd.comp.SwitchAllMahjongTilesOnOff(false);
			FrontEnd.comp.fadeDir = 1f;
			FrontEnd.comp.fadeVal = 0f;
			Example.newGameStatus = (int)Example.newgamestatus.OFF;
			PlayerProgress.AdvancePromoOrSocial();

			comp.restoreDisabledButtons();
			comp.popupContainer.hiddenRecursive = true;
			// BG
			FrontEnd.comp.fadebackground.hidden = true;
			comp.doingPopup = false;
			comp.popupStatus = Popup.popupstatus.START;
			// Passes the pending restart request to updateTimeFlag and then clears it, so the
			// request is used only once.
			Example.comp.updateTimeFlag = comp.restartTimerFlag;
			comp.restartTimerFlag = false;
			if(AndroidUtils.isAmazonBuild){}
			break;

		case Popup.popupid.MAIN_GAME_PAUSE:		
			backButton.hidden = false;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_MENU;
			popupStatus = popupstatus.GOTO_MENU;			
			break;

		case popupid.STORE_MENU:
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROFILE_MENU:
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_TROPHIES;
			popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.SETTINGS_MENU:
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.SETTINGS_CREDITS;
			popupStatus = popupstatus.GOTO_MENU;
			break;		
		
		case popupid.STORE_COINS:
			purchasingCoins(1);
			break;
		
		case popupid.STORE_TOKENS:
			purchasingTokens(1);
			break;

		case popupid.NOT_ENOUGH_COINS:
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			isSelectSFX = 2;
			break;
		
		case popupid.NOT_ENOUGH_TOKENS:
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			isSelectSFX = 2;
			break;

		case popupid.BUY_TROPHY:
			// When coins fall short, NOT_ENOUGH_COINS is pushed on top of the buy screen.
			// Otherwise the trophy is granted and the stack is popped back to the previous menu.
			if (PlayerProgress.GetCoins() < PlayerProgress.getcostpertrophy()) {
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
				popupStatus = popupstatus.GOTO_MENU;
			} else {
				PlayerProgress.SetPlayerOwnsTrophy(trophytobuy);
				popupMenuArrayIndex--;                                                          // We want to go to menu the player was at before
				// Once the index drops below 1 only the root menu remains, so the back button is
				// hidden.
				if (popupMenuArrayIndex < 1) {
					backButton.hiddenRecursive = true;
				}
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.GOTO_MENU;
				// Coins are spent after ownership is recorded. seeIfSetSpecialBackgroundFlag then
				// checks whether this purchase completed its set of three.
				PlayerProgress.SpendCoins(PlayerProgress.getcostpertrophy());
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BOUGHT_TROPHY);
				Quests.comp.EventHappened(Quests.questType.FINDATROPHY);
				seeIfSetSpecialBackgroundFlag();
			}
			break;
		}
		if (isSelectSFX == 1) Sfx.instance.Play("select");
		if (isSelectSFX == 2) Sfx.instance.Play("xbutton");		
	}
	
	/// <summary>
	/// Locks the main game's touch areas while a pop-up is up. Each locked group is recorded in
	/// disabledButtonsArray in a fixed order, from index 0 upward.
	/// </summary>
	void DisableLotsOfButtons()
	{
		disabledButtonsArrayIndex = 0;
		Info.comp.topTouchButtonsContainer.disabledRecursive = true;
		Info.comp.pauseButton.disabledRecursive = true;
		Grid.comp.Coinsbutton.disabledRecursive = true;
		Grid.comp.Tokensbutton.disabledRecursive = true;
		Grid.comp.progressbutton.disabledRecursive = true;
		Grid.comp.shufflebutton.disabledRecursive = true;
		Grid.comp.undobutton.disabledRecursive = true;
		// The top HUD, its pause button and the grid's coin, token, progress, shuffle and undo
		// buttons are all recorded under this single entry.
		disabledButtonsArray[disabledButtonsArrayIndex] = TOP_BUTTONS_DISABLED;
		disabledButtonsArrayIndex++;
		Grid.comp.navButtonsContainer.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = NAV_BUTTONS_DISABLED;
		disabledButtonsArrayIndex++;
		Grid.comp.gridContainer.disabledRecursive = true;
		Grid.comp.gridtouch.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = GRID_DISABLED;
		disabledButtonsArrayIndex++;
		// NAMEMODE_DISABLED is recorded without disabling any control here. After this step
		// disabledButtonsArrayIndex ends at 4.
		disabledButtonsArray[disabledButtonsArrayIndex] = NAMEMODE_DISABLED;
		disabledButtonsArrayIndex++;
	}
	
	/************* POP UP ************/
	
	//hold a list of the achievements queued up wainting for a popup 
	public void QueueAPopup(Popup.popupid type)
	{
		// Scans from slot 0 for the first NONE slot and fills it with the pop-up type. Alongside
		// it, it stores Achievements.comp.whichAchievement at the same index, so the achievement
		// id stays with its queued pop-up.
		var done = false;
		var pos = 0;
		while (!done) {
			if (popupQueue [pos] == Popup.popupid.NONE) {
				popupQueue [pos] = type;
				//queue up the particular achievmenet
				whichAchievement[pos] = Achievements.comp.whichAchievement;
				done = true;
			} else {
				pos++;
			}
		}	
	}

	/// <summary>
	/// Counts how many of the three trophies in the last-found trophy's set the player owns. Owning
	/// all three reports COMPLETEATROPHYSET to Quests and sets setSpecialBackgroundFlag. The local
	/// whichTrophySet hides the field of the same name set in processPopupButtonPress0.
	/// </summary>
	public void seeIfSetSpecialBackgroundFlag()
	{
		int whichTrophySet = PlayerProgress.GetLastTrophyFound() / 3;
		int playerOwns = 0;
		for (int i = 0; i < 3; i++) {
			if (PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophySet * 3 + i) == 1) {
				playerOwns++;
			}
		}
		if (playerOwns == 3) {				// we have all the trophies in this set
			Quests.comp.EventHappened(Quests.questType.COMPLETEATROPHYSET);
			setSpecialBackgroundFlag = true;
		}
	}
		
	private string GetSkipQuestString()
	{
		// Builds the text as the skipMess string, then the quest cost, a space, and the coinsMess
		// string. No space is added between skipMess and the cost.
		string skippystring = Dravevia.TextHandler.GetString("skipMess");
		skippystring += PlayerProgress.getCostPerQuest() + " " + Dravevia.TextHandler.GetString("coinsMess");
		return skippystring;
	}
	
	private void GivePlayerReward()
	{
		// Counts one more watched advert. When the count reaches the number needed, one token is
		// given, the free-token allowance is stored as its current value minus 1, and the count
		// restarts at 0. For example, with 3 needed, the third advert pays out and stores 0.
		var advertsWatchedCount = PlayerProgress.GetAdvertsWatchedCount();
		advertsWatchedCount++;

		if (advertsWatchedCount == PlayerProgress.GetAdvertsNeededToGetAToken ()) {
			PlayerProgress.GiveTokens (1);
			int amount = PlayerProgress.GetNumFreeTokensFromWatchingAd();
			PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(amount - 1);
			advertsWatchedCount = 0;
		}

		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
		PlayerProgress.SetAdvertsWatchedCount(advertsWatchedCount);

		}
	
	private void GivePlayerFlurryReward()
	{
		// Gives the token amount held in FAARewards.numRewards in one grant, then logs the same
		// rewarded-advert analytics event as GivePlayerReward.
		PlayerProgress.GiveTokens (FAARewards.numRewards);
					
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
	}
	
	/**
	 * Returns the popup remove ads button status
	 */
	public int GetAdClickedStatus()
	{
		return AdClickedStatus;
	}
	
	/* Sets up the daily challenge popup. doDisable means disable the background grids - we just need
	 * to re-use this popup while browsing the challenges.
	 */
	public void challengePopupSetup(bool doDisable)
	{
		// DisableLotsOfButtons runs only when doDisable is true. TurnOffEverything always runs,
		// and after it the challenge pop-up's parts are shown one by one.
		if (doDisable) {DisableLotsOfButtons();}
		TurnOffEverything();
		backButton.hidden = true;
		popupTitle.hidden = false;
		popupTitle.text = Dravevia.TextHandler.GetString("challengeMess");
		// German and Russian get their own title scale. Any other language keeps the scale the
		// title already has.
		if (Example.GetLanguageEnum() == Example.lang.GERMAN){
			popupTitle.scale = new Vector2(0.85f,0.85f);
		}
		if (Example.GetLanguageEnum()== Example.lang.RUSSIAN){
			popupTitle.scale = new Vector2(1.05f,1.05f);			
		}
		challengetext1.hiddenRecursive = false;
		int numGames = PlayerProgress.GetChallengeNumGames();
		// A count of exactly 1 uses the single-game string. Any other count is put between the
		// completeCMess and gamesMess strings.
		if (numGames == 1) {
			challengetext1.text = Dravevia.TextHandler.GetString("complete1gameMess");
		} else {
			challengetext1.text = Dravevia.TextHandler.GetString("completeCMess") + " " + numGames + " " + Dravevia.TextHandler.GetString("gamesMess");
			if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
				challengetext1.scale = new Vector2(0.625f,0.625f);
			}
		}
		if (Example.GetLanguageEnum() == Example.lang.FRENCH){
			challengetext1.scale = new Vector2(0.625f,0.625f);
		}		
		challengetext2.hiddenRecursive = false;
		TimeSpan mytime = DateTime.Now.TimeOfDay;
		// The time of day as seconds since local midnight. For example, 14:30:15 gives
		// 14*3600 + 30*60 + 15 = 52215.
		int timephone = (mytime.Hours * 3600) + (mytime.Minutes * 60) + mytime.Seconds;
		int timeleft = 86400 - timephone;		
		challengetext2.text = FrontEnd.comp.makeatimestring(timeleft,0);

		challengetext3.hiddenRecursive = false;
		challengetext3.text = Dravevia.TextHandler.GetString("ORMess");
		for (int i=0; i < 5; i++) {
			challengeprizeballs[i].hiddenRecursive = false;
		}
		playchallenge1button.hiddenRecursive = false;
		playchallenge2button.hiddenRecursive = false;
		Color c = challengebutton2label1.colour;
		// With no video advert available, the advert-play button is locked and both of its labels
		// are drawn at half alpha.
		if (!VideoAdCascade.instance.IsAVideoAdAvailableNoTapJoy()) {
			playchallenge2button.locked = true;
			c.a = 0.5f;
		} else {
			playchallenge2button.locked = false;
			c.a = 1.0f;
		}
		challengebutton2label1.colour = c;
		challengebutton2label2.colour = c;
		
		challengebutton1label1.text = Dravevia.TextHandler.GetString("playMess");
		challengebutton1label2.text = Dravevia.TextHandler.GetString("forcoinsMess");
		challengebutton2label1.text = Dravevia.TextHandler.GetString("playMess");
		challengebutton2label2.text = Dravevia.TextHandler.GetString("watchadvertMess");
		// Resets the back-stack so CHALLENGE_BEGIN is its root, then waits for input.
		popupMenuArrayIndex = 0;
		popupMenuArray[popupMenuArrayIndex] = popupid.CHALLENGE_BEGIN;
		popupStatus = popupstatus.WAITING_FOR_INPUT;
	}
	
	/// <summary>
	/// Jiggles the 16 small prize balls eight times a second. Once ballTimer reaches 0.125 s, it
	/// resets to 0 and each ball is placed at a random spot near its own base point.
	/// </summary>
	public void moveLittlePrizeBalls()
	{
		ballTimer += Time.deltaTime;
		if (ballTimer >= 0.125f) {
			ballTimer = 0.0f;
			//now move the prize lines
			int[] xyareas =
			{
				-135,95,
				-30,95,
				90,95,
				-60,5,
				140,100,
				30,60,
				-80,60,
				-95,25,
				20,20,
				120,55,
				95,25,
				-20,-5,
				50,-5,
				80,60,
				-40,40,
				-125,60 
			};

			int[] offsets = 
			{
				-2,10,-10,10,
				-10,10,-10,10,
				-10,10,-10,10,
				-10,10,-10,10,
				-10,0,0,10,
				-10,10,-10,10,
				-10,10,-10,10,
				0,10,0,10,
				-10,10,-10,10,
				-10,0,0,10,
				-10,0,0,10,
				-10,10,0,10,
				-10,0,0,10,
				-10,10,-10,10,
				-10,10,-10,10,
				0,10,0,10
			};
			
			float xpos;
			int i;
			// For ball i, xyareas holds its base x and y at i*2 and i*2+1. offsets holds its x
			// range at i*4 and i*4+1, and its y range at i*4+2 and i*4+3.
			for (i=0; i < 16; i++) {
				xpos = xyareas[i*2];
				// This is the integer overload of Random.Range, which never returns the max value
				// itself. For ball 0, x = -135 plus a value from -2 to 9, so x lands between -137
				// and -126. A range such as 0,0 always adds 0.
				xpos += UnityEngine.Random.Range(offsets[i*4],offsets[i*4+1]);
				Popup.comp.minichallengeprizeballs[i].localPositionX = xpos;
				xpos = xyareas[i*2+1];
				xpos += UnityEngine.Random.Range(offsets[i*4+2],offsets[i*4+3]);
				Popup.comp.minichallengeprizeballs[i].localPositionY = xpos;
			}
		}
	}
}
