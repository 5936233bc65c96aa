/*
 * Drives every popup from fixed ten-slot queues shared with the rest of the game: popupQueue with
 * its parallel whichAchievement, and questprogressQueue for the sliding quest banner. Each call
 * first handles a pending switch to map mode and the banner, then either dequeues one popup or
 * moves popupStatus on by one step. Every screen is drawn with the same shared widgets, so each
 * build hides them with TurnOffEverything and then sets up only the ones it uses. popupMenuArray
 * is a stack of screen ids: pushing a child or popping back and setting GOTO_MENU rebuilds the
 * screen on top on the next call.
 */
using System;
using UnityEngine;
using Common;

public partial class Popup : MonoBehaviour
{

	/// <summary>
	/// Per-frame driver for every popup. While none is showing it dequeues the next one. Once one
	/// is showing it steps a state machine: PRESTART waits out a delay, START builds the first
	/// screen, GOTO_MENU builds whatever screen is on top of popupMenuArray, WAITING_FOR_INPUT
	/// animates or polls each frame, and DISMISS_POPUP tears everything down.
	/// </summary>
	public void processPopup ()
	{
		// Declared here for the purchase-success builds in GOTO_MENU. Each of those assigns it
		// from the pack's price tier before reading it, and it is not used anywhere else.
		int purchasedtier;

		// Dark green used for completed quest rows, both in the quest-beaten animation under
		// WAITING_FOR_INPUT and in the QUESTS_MENU build, so the two screens show completion the
		// same way.
		Color highScoreColor = new Color ( 0f, 0.5f, 0f, 1f );

		// Banner length in countdown units. The start value and the slide-out test both come from
		// it, so changing it keeps the 0.25-unit slide phases at each end and only stretches the
		// time the banner rests in the middle.
		float doingQuestPopupTimer = 2.5f;

		// Map mode is entered only when the quest banner, both queues and the current popup are
		// all idle, so a pending popup is never cut off by the map switch.
		if ( ( doingQuestPopup == false ) && ( questprogressQueue[0] == string.Empty ) && ( comp.doingPopup == false ) && ( popupQueue[0] == popupid.NONE ) && ( backToMapModeFlag == true ) )
		{
			// restartTimerFlag is cleared along with updateTimeFlag, so a popup dismissed later
			// cannot copy a stale true back into updateTimeFlag and restart the timer while the
			// map is showing.
			Example.comp.updateTimeFlag = false;
			restartTimerFlag = false;
			// The flag is cleared before SetMapMode so the switch happens only once. The return
			// then skips the banner and the popup queue for this frame; both resume on the next
			// call.
			backToMapModeFlag = false;
			Grid.comp.SetMapMode ();
			return;
		}

		if ( doingQuestPopup == false )
		{
			// The banner is hidden by default and shown again only when an entry is dequeued this
			// frame.
			questprogressContainer.hiddenRecursive = true;
			if ( questprogressQueue[0] != string.Empty )
			{
				doingQuestPopup = true;
				// The countdown restarts at the full 2.5. From the next frame the else branch
				// places the banner along its slide curve, so on this frame it stays wherever the
				// last banner left it.
				doingQuestPopupTime = doingQuestPopupTimer;

				questprogressContainer.hiddenRecursive = false;

				// The head is read before the shift below overwrites slot 0.
				questprogresstext1.text = questprogressQueue[0];
				// Ten-slot FIFO: shift everything down one place and blank the tail, so
				// string.Empty in slot 0 means the queue is empty.
				for ( int jj = 1; jj < 10; jj++ )
				{
					// The shift keeps arrival order, so banners show oldest first, one at a time,
					// each for the full countdown.
					questprogressQueue[jj - 1] = questprogressQueue[jj];
				}
				questprogressQueue[9] = string.Empty;
			}
		}
		else
		{

			// Slide curve for the banner. The timer counts down from 2.5, so the first 0.25 slides
			// in and the last 0.25 slides out. For example, 2.5 gives 0, so Y is 560; 2.25 or
			// anything in the middle clamps to 0.25, so Y is 360; near the end 0.1 gives 80, so Y
			// is 480.
			float eggtimer = doingQuestPopupTime;
			if ( eggtimer > doingQuestPopupTimer - 0.25f )
			{
				eggtimer = doingQuestPopupTimer - eggtimer;
			}
			else if ( eggtimer > 0.25f )
			{
				eggtimer = 0.25f;
			}

			// 0.25 × 800 gives the full 200-unit travel between the hidden height of 560 and the
			// shown height of 360, so the slide takes exactly the 0.25 clamp at either end.
			eggtimer *= 800f;
			eggtimer = 560f - eggtimer;

			// Only Y changes; the banner keeps its X.
			questprogressContainer.localPositionY = eggtimer;

			// The countdown runs at 1.5x real time, so a banner stays about 2.5 / 1.5 ≈ 1.67 s.
			doingQuestPopupTime -= UnityEngine.Time.deltaTime * 1.5f;

			if ( doingQuestPopupTime <= 0f )
			{
				// On the next call the not-showing branch hides the container again and can start
				// the next queued entry on the same frame, so back-to-back banners have no gap.
				doingQuestPopup = false;
			}
		}


		if ( comp.doingPopup == false )
		{
			// Only the head is taken. Setup happens on later frames through PRESTART, and the
			// method returns below so nothing else runs this frame.
			if ( popupQueue[0] != popupid.NONE )
			{
				// From here on popupStatus drives every call, through the switch below, until
				// DISMISS_POPUP clears doingPopup again.
				comp.doingPopup = true;
				comp.popupStatus = popupstatus.PRESTART;

				// Default delay, counted down in PRESTART before the screen is built; the two
				// checks below can replace it, with 1.0 for the themed-section screen or 0.005 for
				// the listed ids.
				comp.popupDelayTimer = 0.5f;

				// The themed-section screen waits a full second instead of the default 0.5 s.
				if ( popupQueue[0] == popupid.THEMED_SECTION_BEATEN )
				{
					// Only this id sets Grid's puzzlecompletecontrol, to 0.01, before taking its
					// longer delay.
					Grid.comp.puzzlecompletecontrol = 0.01f;
					comp.popupDelayTimer = 1.0f;
				}

				// popupID names the screen PRESTART and START will build; it is read from slot 0
				// before the shift further down drops that slot.
				comp.popupID = popupQueue[0];

				// These popups open almost immediately instead of after the default delay.
				if ( comp.popupID == popupid.PROFILE_MENU
					|| comp.popupID == popupid.PROFILE_STATS
					|| comp.popupID == popupid.STORE_COINS
					|| comp.popupID == popupid.STORE_TOKENS
					|| comp.popupID == popupid.SHUFFLE
					|| comp.popupID == popupid.UNDO
					|| comp.popupID == popupid.NOT_ENOUGH_COINS
					|| comp.popupID == popupid.NOT_ENOUGH_TOKENS
					|| comp.popupID == popupid.PROMOTE_THE_SALE
					|| comp.popupID == popupid.PROMOTE_SPECIALOFFER1
					|| comp.popupID == popupid.PROMOTE_SPECIALOFFER2
					|| comp.popupID == popupid.PROMOTE_SPECIALOFFER3
					|| comp.popupID == popupid.PROMOTE_SPECIALOFFER4
					|| comp.popupID == popupid.SHOW_SECTION_REWARD
					|| comp.popupID == popupid.SHOW_QUEST_REWARD
					|| comp.popupID == popupid.SHOWING_CHARTBOOST
					|| comp.popupID == popupid.NO_MORE_MOVES
					|| comp.popupID == popupid.SETTINGS_HELP_AT_START
					|| comp.popupID == popupid.CHALLENGE_BEGIN
					|| comp.popupID == popupid.CHALLENGE_SECTION_BEATEN
					|| comp.popupID == popupid.CHALLENGE_GATCHA
					)
				{
					// 0.005 s is shorter than a typical frame, so for these ids PRESTART usually
					// reaches START on its first frame and the screen is built on the next call.
					comp.popupDelayTimer = 0.005f;
				}


				// Cleared for as long as the popup is up; DISMISS_POPUP later sets it to whatever
				// restartTimerFlag holds by then.
				Example.comp.updateTimeFlag = false;

				// whichAchievement is a queue parallel to popupQueue and must be shifted in
				// lockstep, so each achievement popup reads the id queued with it.
				currentAchievement = whichAchievement[0];

				// Slots 1 to 9 move down one place; slot 0 has already been copied into popupID
				// and currentAchievement, so nothing is lost.
				for ( int ii = 1; ii < 10; ii++ )
				{
					popupQueue[ii - 1] = popupQueue[ii];
					whichAchievement[ii - 1] = whichAchievement[ii];
				}

				// Blank the tail after the shift; NONE in slot 0 means the queue is empty.
				popupQueue[9] = popupid.NONE;
				// 0 is the empty value for whichAchievement, as NONE is for popupQueue, so both
				// queues end each shift with a blank tail.
				whichAchievement[9] = 0;

			}

			// Returns on every frame without an active popup, whether or not one was just
			// dequeued, so the first PRESTART frame is always the next call.
			return;
		}


		// Dispatches on the current stage. Each case either stays put for more frames or moves
		// popupStatus on; because every case ends in break, the new stage first runs on the next
		// call.
		switch ( popupStatus )
		{

			case popupstatus.PRESTART:

				// Reset on every delay frame so no value left by an earlier popup reaches the
				// screen being built.
				Popup2.comp.buyingCoinsFromChallengeStartup = false;

				// -1 means no button press is recorded. START sets it again before the screen is
				// built, so a press made during the delay is not carried over.
				buttonPress = -1;

				// Zeroed before each DisableLotsOfButtons call here, and START zeroes it again
				// before the calls made by the screen builds.
				disabledButtonsArrayIndex = 0;

				// Buttons are disabled on every frame of the delay, so input can't leak through
				// before the popup appears.
				DisableLotsOfButtons ();

				// Counts down by frame time. At or below zero it is clamped to 0 and START runs on
				// the next call, since this case breaks right after the check.
				popupDelayTimer -= UnityEngine.Time.deltaTime;

				if ( popupDelayTimer <= 0.0f )
				{
					popupDelayTimer = 0.0f;
					comp.popupStatus = popupstatus.START;
				}

				break;


			case popupstatus.START:

				// Banner ads stay allowed only behind the themed-section screen.
				if ( comp.popupID != popupid.THEMED_SECTION_BEATEN )
				{
					// Every screen except the themed-section one turns banner ads off here, and
					// WAITING_FOR_INPUT repeats the same test on every frame the screen is up.
					FrontEnd.comp.BanneradsPossible = false;
				}

				// Both timers restart at 0 so each screen's animations and timelines begin at
				// their first frame, whatever the previous popup left in them.
				popupTimer = 0.0f;
				ballTimer = 0.0f;
				// Shown here, then hidden again by DISMISS_POPUP or by the screens that hand over
				// to a full-screen ad or the more-games view.
				popupContainer.hiddenRecursive = false;
				disabledButtonsArrayIndex = 0;

				buttonPress = -1;

				// Default next stage. The cases below that set GOTO_MENU replace it and let the
				// menu builder do the work on the next call; every other case stays waiting for
				// input.
				popupStatus = popupstatus.WAITING_FOR_INPUT;

				// Button 0's default height; most screens move it again.
				popupButton[0].localPositionY = 196f;

				popuptext1.hiddenRecursive = true;
				popuptext2.hiddenRecursive = true;
				popuptext3.hiddenRecursive = true;
				popuptext4.hiddenRecursive = true;
				popuptext5.hiddenRecursive = true;
				popuptext6.hiddenRecursive = true;
				popuptext7.hiddenRecursive = true;
				popuptext8.hiddenRecursive = true;
				// The title starts hidden; each screen shows it again with hidden or
				// hiddenRecursive as needed.
				popupTitle.hidden = true;

				// All six menu containers start hidden, so no part of the previous screen survives
				// into this one.
				questMenuItemContainer.hiddenRecursive = true;
				secretmessageMenuItemContainer.hiddenRecursive = true;
				statsMenuItemContainer.hiddenRecursive = true;
				achievementsMenuItemContainer.hiddenRecursive = true;
				trophyContainer.hiddenRecursive = true;
				volumeContainer.hiddenRecursive = true;

				// Reset the menu stack. Index -1 means empty; screens push with ++ and pop with
				// --.
				popupMenuArray[0] = popupid.NONE;
				// Reset before the id switch, so a screen that pushes with ++ lands at index 0 and
				// agrees with the screens that write index 0 directly.
				popupMenuArrayIndex = -1;

				backButton.hidden = true;

				// The rotating special background is shown again only by the achievement popup
				// and, once, by the trophy screen through setSpecialBackgroundFlag.
				specialbackground.hidden = true;

				// START resets shared text widgets to a default scale, colour and position,
				// because every screen reuses the same eight labels.
				Vector2 textscale = new Vector2(0.7f,0.7f);
				popuptext1.scale = textscale;
				popuptext2.scale = textscale;
				popuptext3.scale = textscale;
				popuptext4.scale = textscale;
				popuptext5.scale = textscale;
				popuptext6.scale = textscale;
				popuptext7.scale = textscale;
				popuptext8.scale = textscale;

				// One teal shade for labels 1 to 7; label 8 takes textCol instead.
				Color col = Color.cyan;
				col.g = 0.6039216f;
				col.b = 0.61960787f;
				popuptext1.colour = col;
				popuptext2.colour = col;
				popuptext3.colour = col;
				popuptext4.colour = col;
				popuptext5.colour = col;
				popuptext6.colour = col;
				popuptext7.colour = col;
				popuptext8.colour = textCol;

				// Default rows from +364 down to -196, with a wider gap between labels 2 and 3;
				// each screen overrides the ones it uses.
				popuptext1.localPositionY =  364f;
				popuptext2.localPositionY = 308f;
				popuptext3.localPositionY = 112f;
				popuptext4.localPositionY = 56f;
				popuptext5.localPositionY = 0f;
				popuptext6.localPositionY = -84f;
				popuptext7.localPositionY = -140f;
				popuptext8.localPositionY = -196f;

				int i;
				float u;
				for ( i = 0; i < 3; i++ )
				{
					// Rows for stats labels 4 to 6, 45 apart and then scaled by 1.4: i = 0, 1 and
					// 2 give -154, -217 and -280.
					u = ( -110 - 45 * i ) * 1.4f;
					statsLabel[i+4].localPositionY = u;
					statsDataLabel[i+4].localPositionY = u;
				}

				// Labels 3 to 6 take textCol here; the stats screen later overrides rows 1 to 6
				// with its own teal.
				for ( i = 0; i < 4; i++ )
				{
					statsLabel[3+i].colour = textCol;
					statsDataLabel[3+i].colour = textCol;
				}

				// Buttons 5 and 6 sit 245 units either side of centre.
				popupButton[5].localPositionX = 245f;
				popupButton[6].localPositionX = -245f;

				// Cleared for each new popup, so the store's request-and-wait path can run again
				// when there are no products.
				tryProductsAgain = false;
				// First-screen setup, chosen by id. Screens that set GOTO_MENU hand off to the
				// menu builder on the next frame.
				switch ( popupID )
				{
					case popupid.CHALLENGE_GATCHA:

						// Prize-draw screen. The machine, knob and sixteen small balls are set
						// back to full alpha below, because phase 4 of any earlier draw faded them
						// to zero and left them there.
						DisableLotsOfButtons ();

						TurnOffEverything ();
						xButton.hiddenRecursive = true;


						Grid.comp.specialbackgroundChallenge.hidden = false;

						popupTitle.text = Dravevia.TextHandler.GetString("congratulationsMess");
						popupTitle.hiddenRecursive = false;

						challengeGatcha.hiddenRecursive = false;

						// All five prize balls and their cards start hidden; phase 3 shows each
						// ball only once its launch timer reaches zero.
						for ( i = 0; i < 5; i++ )
						{
							prizeBall[i].hidden = true;
							prizeBallPic[i].hidden = true;
							prizeTileBack[i].hiddenRecursive = true;
						}
						gatchaMessage2.hidden = true;

						// Knob set back to 0; phase 3 turns it to 90 while the balls fly.
						gatchaKnob.localRotation = 0f;
						gatchaDone.hidden = true;
						gatchaDoneText.hidden = true;
						tilesCollectedText.hidden = true;
						keepplayingchallengeText.hidden = true;
						// Half scale for each draw; collecting the 144th tile in phase 5 can
						// shrink it to 0.4 for several languages, and this undoes that.
						keepplayingchallengeText.scale = new Vector2(0.5f,0.5f);

						Color hh = challengeGatcha.upColour;
						hh.a = 1f;
						challengeGatcha.upColour = hh;

						hh = gatchaKnob.colour;
						hh.a = 1f;
						gatchaKnob.colour = hh;

						for ( i = 0; i < 16; i++ )
						{
							hh = minichallengeprizeballs[i].colour;
							hh.a = 1f;
							minichallengeprizeballs[i].colour = hh;
						}

						for ( i = 0; i < 50; i++ )
						{
							// Deactivates the 50 highlight and 80 shadow objects held by FrontEnd
							// for the draw.
							FrontEnd.comp.highlights[i].gameObject.SetActive ( false );
						}
						for ( i = 0; i < 80; i++ )
						{
							FrontEnd.comp.shadows[i].gameObject.SetActive ( false );
						}

						// The rattle loops until the last ball lands in phase 3, where loopSFXflag
						// is cleared and StopSFXs is called.
						Sfx.instance.PlayLoop ( "ballRattle" );
						// Once the challenge play count passes the maximum, scheduled
						// notifications are rebuilt from the standard set.
						if ( PlayerProgress.GetChallengeNumGames() > PlayerProgress.NumMaxChallenges )
						{
							LocalNotifications.instance.CancelAll ();
							PlayerProgress.SetupStandardLocalNotifications ();
						}
						break;

					case popupid.CHALLENGE_BEGIN:
						// Called with true from START and with false when GOTO_MENU rebuilds the
						// same screen.
						challengePopupSetup ( true );
						break;



					case popupid.CHALLENGE_SECTION_BEATEN:

						string message = string.Empty;
						// 2 tags social posts from this screen; the themed-section screen uses 0
						// and the quest screen 1. The same value is written again further down.
						facebookposttype = 2;

						DisableLotsOfButtons ();

						TurnOffEverything ();
						xButton.hiddenRecursive = true;

						// Continue sits at x -165, the column the title and message text share,
						// while the two social buttons sit at -392.5 and 62.5.
						popupButton[0].localPositionY = -240f;
						popupButton[0].localPositionX = -165f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
						popupButton[0].hiddenRecursive = false;
						popupLabel[0].scale = new Vector2(0.6875f, 0.75f);
						popupLabel[0].localPositionY = 37.5f;
						popupButton[0].scale = new Vector2(0.9375f, 0.9375f);

						popupTitle.text = Dravevia.TextHandler.GetString("challengesectionbeatenMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2(0.6875f, 0.6875f);
						// Portuguese gets 0.5 and German 0.625; every other language keeps 0.6875.
						if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
						{
							popupTitle.scale = new Vector2(0.5f, 0.5f);
						}
						if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
						{
							popupTitle.scale = new Vector2(0.625f, 0.625f);
						}
						popupTitle.localPositionY = 85f;
						popupTitle.localPositionX = -165f;

						popuptext2.hiddenRecursive = false;

						int beatenNumber = PlayerProgress.GetChallengeNumGamesBeaten();
						// Sections still to go in today's challenge = total challenge games −
						// games beaten.
						int toGoNumber = PlayerProgress.GetChallengeNumGames() - beatenNumber;

						// Singular versus plural wording for exactly one section beaten.
						if ( beatenNumber == 1 )
						{
							// Example with 1 of 3 beaten: beatenMess, 1, sectionMess, 2 and
							// togoMess, joined by single spaces.
							message = Dravevia.TextHandler.GetString("beatenMess") + " " + beatenNumber + " " + Dravevia.TextHandler.GetString("sectionMess") + " " + toGoNumber + " " + Dravevia.TextHandler.GetString("togoMess");
						}
						else
						{
							message = Dravevia.TextHandler.GetString("beatenMess") + " " + beatenNumber + " " + Dravevia.TextHandler.GetString("sectionsMess") + " " + toGoNumber + " " + Dravevia.TextHandler.GetString("togoMess");
						}

						popuptext2.text = message;
						popuptext2.scale = new Vector2(0.46875f, 0.46875f);
						// Only the second scale assignment takes effect.
						popuptext2.scale = new Vector2(0.55f, 0.55f);
						popuptext2.localPositionY = -12.5f;
						popuptext2.localPositionX = -165f;
						popuptext2.width = 325f;

						// bottomhudonoffaim goes to 0 while this screen is up; the themed-section
						// screen does the same.
						Info.comp.bottomhudonoffaim = 0f;

						// The small background replaces the full one for this two-column layout.
						popupminibackground.hidden = false;
						popupbackground.hidden = true;

						facebookposttype = 2;

						// Facebook button .

						faceBookButton.hiddenRecursive = false;
						faceBookButton.localPositionX = 62.5f;
						faceBookButton.localPositionY = -84f;
						// Once the player has posted, the reward badge is hidden so the bonus
						// isn't offered again; the same goes for the tweet button below.
						if ( PlayerProgress.GetNumFaceBookPosts() > 0 )
						{
							faceBookButtonText.hidden = true;
							faceBookButtonPicture.hidden = true;
						}
						else
						{
							// The badge shows the configured bonus as text, for example +5 when
							// NumTokensForFaceBookPost is 5.
							int numtokensforfp = Dravevia.ConfigHandler.GetInt ( "NumTokensForFaceBookPost" );
							faceBookButtonText.text = "+" + numtokensforfp;
						}

						// twitter button .

						twitterButton.hiddenRecursive = false;
						twitterButton.localPositionX = -392.5f;
						twitterButton.localPositionY = -84f;
						if ( PlayerProgress.GetNumTwitterTweets() > 0 )
						{
							twitterButtonText.hidden = true;
							twitterButtonPicture.hidden = true;
						}
						else
						{
							int numtokensfortweet = Dravevia.ConfigHandler.GetInt ( "NumTokensForTweet" );
							twitterButtonText.text = "+" + numtokensfortweet;
						}

						break;

					case popupid.STORE_MENU:

						DisableLotsOfButtons ();

						TurnOffEverything ();
						backButton.hidden = true;

						// Read by the STORE_MENU build in GOTO_MENU, which hides the back button
						// while this is true.
						fromstorebutton = true;

						popupMenuArrayIndex = 0;
						// Index 0 makes this screen the root of the stack, which is why the back
						// button stays hidden.
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;

						// The store screen itself is built on the next call by the GOTO_MENU case
						// for STORE_MENU.
						popupStatus = popupstatus.GOTO_MENU;
						break;

					case popupid.SHOWING_CHARTBOOST:

						DisableLotsOfButtons ();

						TurnOffEverything ();
						// The popup art is hidden while a full-screen interstitial plays.
						popupContainer.hiddenRecursive = true;

						// Pushed from -1, so the interstitial sits at index 0. popupID follows the
						// stack top, so WAITING_FOR_INPUT polls the SHOWING_CHARTBOOST case.
						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.SHOWING_CHARTBOOST;
						popupID = popupMenuArray[popupMenuArrayIndex];

						// Cleared before the ad is requested, so a flag left true by an earlier ad
						// cannot dismiss this popup at once.
						Example.comp.showingCBMainInterstitialCompletedFlag = false;

						// The completion callback sets the flag that WAITING_FOR_INPUT polls to
						// dismiss.
						InterstitialCascade.instance.SetInterstitialOnCompleteAction ( Example.comp.onShowingCBMainInterstitialCompleted );

						// If no interstitial could be shown, the callback is fired at once so the
						// popup still dismisses on the next frame instead of waiting forever.
						if ( InterstitialCascade.instance.ShowAnInterstitialAd () == false )
						{
							Example.comp.onShowingCBMainInterstitialCompleted ();
						}

						break;

					case popupid.EVERYTHING_FOUND:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupTitle.hiddenRecursive = false;
						popupTitle.text = Dravevia.TextHandler.GetString("congratulationsMess");

						popuptext2.hiddenRecursive = false;
						// Moved down 14 from START's default of 308, so it sits at 294.
						popuptext2.localPositionY -= 14f;
						popuptext2.text = Dravevia.TextHandler.GetString("everythingfoundfoundMess");
						popuptext2.scale = new Vector2(0.84f,0.84f);

						popupButton[0].hiddenRecursive = false;
						// Continue is placed low, at -392, below the message.
						popupButton[0].localPositionY = -392f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
						break;

					case popupid.MAIN_GAME_PAUSE:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupTitle.hidden = false;
						popupTitle.text = Dravevia.TextHandler.GetString("pauseMess");

						// Five rows spaced 114 units apart, scaled by 1.4: row 0 at 266, row 1 at
						// 106.4, row 2 at −53.2.
						for ( i = 0; i < 5; i++ )
						{
							popupButton[i].localPositionY = ( 190 - 114 * i ) * 1.4f;
						}

						// Buttons 5, 6 and 7 share one bottom row at -372.4, the same height as
						// row 4 of the loop above (-266 × 1.4).
						popupButton[5].localPositionY = popupButton[7].localPositionY = popupButton[6].localPositionY = -372.4f;

						popupButton[0].hiddenRecursive = false;
						popupButton[1].hiddenRecursive = false;
						popupButton[2].hiddenRecursive = false;
						popupButton[3].hiddenRecursive = false;

						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");
						popupLabel[1].text = Dravevia.TextHandler.GetString("progressMess");
						popupLabel[2].text = Dravevia.TextHandler.GetString("helpshiftMess");
						popupLabel[3].text = Dravevia.TextHandler.GetString("settingsMess");
						popupLabel[5].text = Dravevia.TextHandler.GetString("moreMess");
						popupLabel[6].text = Dravevia.TextHandler.GetString("moregamesMess");

						popupButton[5].hiddenRecursive = false;

						// The more-games button shows only when its cache is ready.
						if ( Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_READY )
						{
							popupButton[6].hiddenRecursive = false;
						}

						// A failed cache is reset to NOTREADY and requested again, from whichever
						// provider MoreGamesChartboost selects.
						if ( Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_FAIL )
						{
							// Setting NOTREADY first keeps button 6 hidden on this opening; it can
							// show on a later opening only once the cache reports ready.
							Example.comp.CBMoreAppsStatus = Example.CBStatus.CB_CACHE_NOTREADY;
							if ( PlayerProgress.MoreGamesChartboost == 1 )
							{
								CBManager.system.CacheMoreApps ( Example.comp.OnCBCacheMoreAppsCompleted );
							}
							else
							{
								MoreGames.Load( Main.MGconfig );
							}
						}

						// The achievements button shows only when isAmazonBuild is true and the
						// social gaming service reports itself available.
						if ( AndroidUtils.isAmazonBuild && SocialGamingManager.system.IsAvailable () )
						{
							iosAchievement.hiddenRecursive = false;
						}

						if ( Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale () )
						{
							saleLabelPicture[0].hiddenRecursive = false;
							// The badge follows button 0, the store button, at 266.
							saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
							saleLabelText[0].text = Dravevia.TextHandler.GetString("saleMess");
						}
						// The special-offer badge is applied after the sale badge, so it wins when
						// both apply.
						if ( Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer () )
						{
							saleLabelPicture[0].hiddenRecursive = false;
							saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
							saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY = 42f;
						}

						// Buttons 8 and 9 carry the settings and main-menu labels set below,
						// scaled down along with buttons 5 and 6.
						popupButton[8].hiddenRecursive = false;
						popupButton[9].hiddenRecursive = false;

						// Button 3 is set up above and then hidden; settings appear on button 8
						// instead.
						popupButton[3].hiddenRecursive = true;

						popupLabel[8].text = Dravevia.TextHandler.GetString("settingsMess");
						popupLabel[9].text = Dravevia.TextHandler.GetString("mainmenuMess");

						Vector2 vv;
						vv.x = 0.63f;
						vv.y = 0.63f;

						// The four small bottom buttons share scale 0.63 and label height 33.6.
						popupLabel[5].scale = vv;
						popupLabel[6].scale = vv;
						popupLabel[8].scale = vv;
						popupLabel[9].scale = vv;
						popupLabel[5].localPositionY = 33.6f;
						popupLabel[6].localPositionY = 33.6f;
						popupLabel[8].localPositionY = 33.6f;
						popupLabel[9].localPositionY = 33.6f;

						// Longer main-menu wording in these languages needs the label moved up.
						if ( ( Example.GetLanguageEnum() == Example.lang.FRENCH ) || ( Example.GetLanguageEnum() == Example.lang.ITALIAN ) || ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE ) || ( Example.GetLanguageEnum() == Example.lang.SPANISH ) )
						{
							popupLabel[9].localPositionY = 58.8f;
						}

						PauseIconStore.hiddenRecursive = false;
						// Each icon takes its button's height: 266, 106.4 and -53.2 for store,
						// progress and help.
						PauseIconStore.localPositionY = popupButton[0].localPositionY;
						PauseIconProgress.hiddenRecursive = false;
						PauseIconProgress.localPositionY = popupButton[1].localPositionY;
						PauseIconDailyRewards.hiddenRecursive = false;
						PauseIconDailyRewards.localPositionY = popupButton[2].localPositionY;

						popuphelpexclamation.hidden = true;
						// The help badge shows only while unread help notifications exist.
						// WAITING_FOR_INPUT re-polls this each second.
						if ( Common.HS.Instance.GetLocalUnreadNotificationCount () > 0 )
						{
							popuphelpexclamation.hidden = false;
						}
						// Placed on the help button's row whether it is shown or not, so the
						// one-second poll in WAITING_FOR_INPUT only has to toggle hidden.
						popuphelpexclamation.localPositionY = popupButton[2].localPositionY;

						// Push pause as the root screen so child menus can pop back to it.
						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.MAIN_GAME_PAUSE;

						break;

					case popupid.TROPHY_WORD_FOUND:

						// The analytics event, the quest event and the fanfare all fire in START,
						// so once per trophy popup.
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TROPHY_FOUND );
						Quests.comp.EventHappened ( Quests.questType.FINDATROPHY );
						Sfx.instance.Play ( "fanfare2" );

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].localPositionY = -350f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
						popupButton[0].hiddenRecursive = false;

						popupTitle.hidden = false;
						popupTitle.text = Dravevia.TextHandler.GetString("trophywordfoundMess");
						popupTitle.scale = new Vector2(0.84f,0.84f);
						popupTitle.localPositionY = 448f;

						popuptext2.hiddenRecursive = false;
						// The word belongs to the trophy just found, looked up by its id from
						// PlayerProgress.
						popuptext2.text = TextDataCreator.comp.getTrophyWord ( PlayerProgress.GetLastTrophyFound () );
						popuptext2.scale = new Vector2(1.12f,1.12f);
						popuptext2.localPositionY = -70f;

						// Trophies come in sets of three: set = id / 3, slot = id % 3. For
						// example, trophy 7 is set 2, slot 1, which is trophy2.
						whichTrophySet = PlayerProgress.GetLastTrophyFound () / 3;

						// The whole set is moved to the centre first, then only the found trophy
						// is enlarged to 1.4 at (0, 84).
						trophySet[whichTrophySet].button.localPosition = new Vector2 ( 0f, 0f );


						int which = PlayerProgress.GetLastTrophyFound () % 3;

						if ( which == 0 )
						{
							trophySet[whichTrophySet].trophy1.hidden = false;
							trophySet[whichTrophySet].trophy1.scale = new Vector2 ( 1.4f, 1.4f );
							trophySet[whichTrophySet].trophy1.localPosition = new Vector2 ( 0f, 84f );
						}

						if ( which == 1 )
						{
							trophySet[whichTrophySet].trophy2.hidden = false;
							trophySet[whichTrophySet].trophy2.scale = new Vector2 ( 1.4f, 1.4f );
							trophySet[whichTrophySet].trophy2.localPosition = new Vector2 ( 0f, 84f );
						}
						if ( which == 2 )
						{
							trophySet[whichTrophySet].trophy3.hidden = false;
							trophySet[whichTrophySet].trophy3.scale = new Vector2 ( 1.4f, 1.4f );
							trophySet[whichTrophySet].trophy3.localPosition = new Vector2 ( 0f, 84f );
						}

						setTrophyColours ();

						// All three backgrounds are hidden first so that only the found trophy's
						// background stays visible.
						trophySet[whichTrophySet].Trophy1Background.hidden = true;
						trophySet[whichTrophySet].Trophy2Background.hidden = true;
						trophySet[whichTrophySet].Trophy3Background.hidden = true;

						if ( which == 0 )
						{
							trophySet[whichTrophySet].Trophy1Background.hidden = false;
						}

						if ( which == 1 )
						{
							trophySet[whichTrophySet].Trophy2Background.hidden = false;
						}

						if ( which == 2 )
						{
							trophySet[whichTrophySet].Trophy3Background.hidden = false;
						}
						break;



					case popupid.THEMED_SECTION_BEATEN:

						string sectionsmessage = string.Empty;

						// The analytics event fires in START, so once per themed-section popup.
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_SECTION_COMPLETE );
						facebookposttype = 0;

						DisableLotsOfButtons ();

						TurnOffEverything ();

						// Facebook button .

						faceBookButton.hiddenRecursive = false;
						faceBookButton.localPositionX = 62.5f;
						faceBookButton.localPositionY = -84f;
						// Same social layout and badge rule as the challenge screen;
						// facebookposttype 0 marks posts from here.
						if ( PlayerProgress.GetNumFaceBookPosts() > 0 )
						{
							faceBookButtonText.hidden = true;
							faceBookButtonPicture.hidden = true;
						}
						else
						{
							int numtokensforfp = Dravevia.ConfigHandler.GetInt ( "NumTokensForFaceBookPost" );
							faceBookButtonText.text = "+" + numtokensforfp;
						}

						// twitter button .

						twitterButton.hiddenRecursive = false;
						twitterButton.localPositionX = -392.5f;
						twitterButton.localPositionY = -84f;
						if ( PlayerProgress.GetNumTwitterTweets() > 0 )
						{
							twitterButtonText.hidden = true;
							twitterButtonPicture.hidden = true;
						}
						else
						{
							int numtokensfortweet = Dravevia.ConfigHandler.GetInt ( "NumTokensForTweet" );
							twitterButtonText.text = "+" + numtokensfortweet;
						}

						// The close button is hidden, leaving continue and the two social buttons
						// as the only controls.
						xButton.hiddenRecursive = true;

						popupButton[0].localPositionY = -240f;
						popupButton[0].localPositionX = -165f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
						popupButton[0].hiddenRecursive = false;
						popupLabel[0].scale = new Vector2(0.6875f, 0.75f);
						popupLabel[0].localPositionY = 37.5f;
						popupButton[0].scale = new Vector2(0.9375f, 0.9375f);


						popupTitle.text = Dravevia.TextHandler.GetString("themedsectionbeatenMess");
						popupTitle.localPositionX = -165f;
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2(0.6875f, 0.6875f);
						if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
						{
							popupTitle.scale = new Vector2(0.5f, 0.5f);
						}
						if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
						{
							popupTitle.scale = new Vector2(0.625f, 0.625f);
						}
						popupTitle.localPositionY = 85f;

						popuptext2.hiddenRecursive = false;
						int sectionscompleted = PlayerProgress.GetNumberOfSectionsCompleted ();
						// There are 400 sections. Reaching 400 uses the final message, and exactly
						// one uses the singular message, which overrides the count text.
						if ( sectionscompleted == 400 )
						{
							sectionsmessage = Dravevia.TextHandler.GetString("lastbeatenMess");
						}
						else
						{
							// Example: 12 completed gives youvebeatenMess 12 sectionsMess 388
							// togoMess.
							sectionsmessage = Dravevia.TextHandler.GetString("youvebeatenMess") + " " + sectionscompleted + " " + Dravevia.TextHandler.GetString("sectionsMess") + " " + ( 400 - sectionscompleted ) + " " + Dravevia.TextHandler.GetString("togoMess");
						}

						// Tested after the 400 check, so a count of exactly 1 always ends with the
						// singular message.
						if ( sectionscompleted == 1 )
						{
							sectionsmessage = Dravevia.TextHandler.GetString("MJyouvebeatensingleMess");
						}

						popuptext2.text = sectionsmessage;
						popuptext2.scale = new Vector2(0.46875f, 0.46875f);
						popuptext2.localPositionY = -12.5f;
						popuptext2.localPositionX = -165f;
						popuptext2.width = 325f;

						popuptext3.hiddenRecursive = false;
						popuptext3.text = Dravevia.TextHandler.GetString("tellyourfriendsMess");

						// These languages drop the tell-your-friends line, presumably for space.
						if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
						{
							popuptext3.text = string.Empty;
						}

						if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
						{
							popuptext3.text = string.Empty;
						}

						if ( Example.GetLanguageEnum() == Example.lang.RUSSIAN )
						{
							popuptext3.text = string.Empty;
						}

						if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
						{
							popuptext3.text = string.Empty;
						}

						// Placed in the left column under the section text, at (-165, -120).
						popuptext3.localPositionY = -120f;
						popuptext3.localPositionX = -165f;
						popuptext3.scale = new Vector2( 0.46875f,0.46875f);

						Info.comp.bottomhudonoffaim = 0f;

						popupminibackground.hidden = false;
						popupbackground.hidden = true;

						break;

					case popupid.GIVE_DAILY_REWARDS:

						// Daily gift screen. START also resets the chest's rotation and position,
						// since an earlier gift's opening sequence moves them.
						Sfx.instance.Play ( "fanfare2" );

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("dailyrewardsMess");
						popupTitle.scale = new Vector2(0.91f,0.91f);
						popupTitle.localPositionY = 448f;
						popupTitle.hidden = false;

						TreasureChestPicture.localRotation = 0f;

						TreasureChestPicture.localPositionX = 0f;
						TreasureChestPicture.localPositionY = 0f;

						TreasureChestPicture.hiddenRecursive = false;
						rewardwatchAdBarPicture.hiddenRecursive = true;
						TreasureBoxBubble.hiddenRecursive = true;
						// Picture 2 while waiting; the lid phase in WAITING_FOR_INPUT switches to
						// picture 3.
						TreasureChestPicture.textureIndex = 2;
						rewardjigglestatus = 0f;

						// With close hidden, button 0 is the only control on this screen.
						xButton.hiddenRecursive = true;

						popupButton[0].localPositionY = -350f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("MJopenMess");
						popupButton[0].hiddenRecursive = false;
						popupLabel[0].scale = new Vector2(0.98f,0.98f);
						popupLabel[0].localPositionY = 42f;

						popuptext1.text = Dravevia.TextHandler.GetString("MJopenyourMess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2(0.805f,0.805f);
						popuptext1.localPositionY = 322f;

						// Stays idle until Open is pressed. The chest animation starts when
						// rewardjigglestatus becomes non-zero.
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						// Opening the daily gift reschedules the standard local notifications.
						LocalNotifications.instance.CancelAll ();
						// Every scheduled local notification is cancelled first, then the standard
						// set is scheduled again.
						PlayerProgress.SetupStandardLocalNotifications ();

						break;

					case popupid.QUEST_BEATEN:

						// The analytics event and the fanfare fire once, in START.
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_QUEST_BEATEN );
						Sfx.instance.Play ( "fanfare1" );

						DisableLotsOfButtons ();

						TurnOffEverything ();

						xButton.hiddenRecursive = true;

						popupTitle.text = Dravevia.TextHandler.GetString("questbeatenMess");
						popupTitle.hiddenRecursive = false;


						bool setQuestGroupTo0 = false;
						// No slot reports a beaten quest, which this code treats as the whole
						// group cleared. The level shown then uses offset 0 instead of 1.
						if ( !Quests.comp.hasPlayerBeatenQuestInSlot ( 0 ) && !Quests.comp.hasPlayerBeatenQuestInSlot ( 1 ) && !Quests.comp.hasPlayerBeatenQuestInSlot ( 2 ) )
						{
							setQuestGroupTo0 = true;
							// Runs only when no slot reports a beaten quest, and before the level
							// text is built.
							Quests.comp.ensureCurrentQuestsAreBeatable ();
						}

						int questgroupoffset = 1;
						if ( setQuestGroupTo0 == true )
						{
							questgroupoffset = 0;
						}

						// Row 7 of the stats panel shows the level; the cleared-group animation
						// later fades it out and writes the new level.
						statsLabel[7].hidden = false;
						// Level = quests beaten / 3 + offset. For example, 7 beaten with offset 1
						// gives level 3 and the key "PCstatuslevel3Mess".
						string levelkey = "PCstatuslevel" + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + questgroupoffset ) + "Mess";

						// Example: 7 beaten with offset 0 gives "2. " followed by the text for
						// PCstatuslevel2Mess.
						string leveltext = string.Empty + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + questgroupoffset ) + ". " + Dravevia.TextHandler.GetString ( levelkey );

						statsDataLabel[7].text = leveltext;
						statsDataLabel[7].hidden = false;

						statsPanel.hidden = false;

						// Yes and No labels for the page buttons that the skip confirmation uses.
						page1ButtonText.text = Dravevia.TextHandler.GetString("yesMess");
						page2ButtonText.text = Dravevia.TextHandler.GetString("noMess");

						// Example: a cost of 50 reads skipthisquestforMess50 coinsMess:
						// areyousureMess; no space follows the first key.
						popuptext2.text = Dravevia.TextHandler.GetString("skipthisquestforMess") + PlayerProgress.getCostPerQuest () + " " + Dravevia.TextHandler.GetString("coinsMess") + ": " + Dravevia.TextHandler.GetString("areyousureMess");
						popuptext2.scale = new Vector2 ( 0.525f,0.56f);
						popuptext2.localPositionY = -336f;
						popuptext2.width = 490f;
						break;


					case popupid.NO_MORE_MOVES:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("MJnomoremovesMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popuptext1.text = Dravevia.TextHandler.GetString("MJuseshuffleMess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2( 0.7f,0.7f);
						popuptext1.localPositionY = 308f;

						popupButton[0].hiddenRecursive = false;
						// OK near the centre at 28, restart at -196 and give-up at -350.
						popupButton[0].localPositionY = 28f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");

						// Restart is offered only outside a daily challenge, where
						// playingChallengeStatus is 0.
						if ( Popup2.comp.playingChallengeStatus == 0 )
						{
							popupButton[1].hiddenRecursive = false;
							popupButton[1].localPositionY = -196f;
							popupLabel[1].text = Dravevia.TextHandler.GetString("MJnorestartMess");
							popupLabel[1].scale = new Vector2( 0.7f,0.7f);
							popupLabel[1].localPositionY = 42f;

							if ( ( Example.GetLanguageEnum() == Example.lang.GERMAN ) || ( Example.GetLanguageEnum() == Example.lang.ITALIAN ) || ( Example.GetLanguageEnum() == Example.lang.RUSSIAN ) || ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE ) )
							{
								popupLabel[1].scale = new Vector2( 0.56f,0.56f);
								popupLabel[1].localPositionY = 56f;
							}
						}

						popupButton[2].hiddenRecursive = false;
						popupButton[2].localPositionY = -350f;
						// The give-up text depends on whether a daily challenge is running.
						if ( Popup2.comp.playingChallengeStatus == 0 )
						{
							popupLabel[2].text = Dravevia.TextHandler.GetString("MJgiveupMess");
						}
						else
						{
							popupLabel[2].text = Dravevia.TextHandler.GetString("challengegiveupMess");
						}
						popupLabel[2].scale = new Vector2( 0.63f,0.63f);
						popupLabel[2].localPositionY = 28f;
						// The six listed languages get the smaller give-up label at a higher Y;
						// all others keep 0.63 at 28.
						if ( ( Example.GetLanguageEnum() == Example.lang.FRENCH ) || ( Example.GetLanguageEnum() == Example.lang.GERMAN ) || ( Example.GetLanguageEnum() == Example.lang.SPANISH ) || ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE ) || ( Example.GetLanguageEnum() == Example.lang.RUSSIAN ) || ( Example.GetLanguageEnum() == Example.lang.ITALIAN ) )
						{
							popupLabel[2].scale = new Vector2( 0.56f,0.56f);
							popupLabel[2].localPositionY = 56f;
						}

						break;

					case popupid.NOT_ENOUGH_COINS:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = 0f;
						// Button 0 reads "get more" unless the free gift is still owed, in which
						// case it is relabelled OK below.
						popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");

						popupTitle.text = Dravevia.TextHandler.GetString("notenoughcoinsMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						// Spanish gets a smaller title.
						if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
						{
							popupTitle.scale = new Vector2 ( 0.7f,0.7f);
						}
						popupTitle.localPositionY = 448f;

						// A flag of 0 means the one-time free coin gift hasn't been given; the
						// button then reads OK instead of "get more".
						if ( PlayerProgress.Getgivenfreecoinsflag() == 0 )
						{
							popuptext1.hiddenRecursive = false;
							popuptext1.localPositionY = 308f;
							popuptext1.text = Dravevia.TextHandler.GetString("coinsgiftMess");
							// The gift amount goes between the two halves of the message.
							popuptext1.text += PlayerProgress.getGiftCoins ();
							popuptext1.text += Dravevia.TextHandler.GetString("coinsgift2Mess");
							popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");
						}

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN );
						break;

					case popupid.NOT_ENOUGH_TOKENS:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = 0f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");

						popupTitle.text = Dravevia.TextHandler.GetString("notenoughtokensMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
						{
							popupTitle.scale = new Vector2 ( 0.7f,0.7f);
						}
						popupTitle.localPositionY = 448f;
						// The tokens screen has no gift branch; only its title and analytics event
						// differ from the coins screen.
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN );
						break;

					case popupid.PROMOTE_THE_SALE:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						// The store button sits at -140, with the sale badge pinned to its row
						// below.
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("takemetothestoreMess");
						popupLabel[0].scale = new Vector2 ( 0.805f,0.805f);

						popupTitle.text = Dravevia.TextHandler.GetString("salenowonMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
						{
							popupTitle.scale = new Vector2 ( 0.84f,0.84f);
						}
						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 280f;

						// Always replaced, because one of the two branches below sets it.
						int percent = 0;

						// When both coins and tokens are on sale, the token percentage is the one
						// shown.
						if ( Exchange.comp.AreCoinsOnSale () )
						{
							popuptext1.text = Dravevia.TextHandler.GetString("coinsonlysaleMess");
							percent = Exchange.comp.GetCoinsBonusPercentage ();

							if ( Exchange.comp.AreTokensOnSale () )
							{
								popuptext1.text = Dravevia.TextHandler.GetString("coinsandtokenssaleMess");
								percent = Exchange.comp.GetTokensBonusPercentage ();
							}
						}
						else
						{
							popuptext1.text = Dravevia.TextHandler.GetString("tokensonlysaleMess");
							percent = Exchange.comp.GetTokensBonusPercentage ();
						}

						// Example: 30 gives the digits 30 followed at once by stockupMess.
						popuptext2.text = string.Empty + percent + Dravevia.TextHandler.GetString("stockupMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = 98f;

						// A 100% bonus is worded as buy-one-get-one.
						if ( percent == 100 )
						{
							popuptext2.text = Dravevia.TextHandler.GetString("bogofMess");
						}

						saleLabelPicture[0].hiddenRecursive = false;
						// The badge follows button 0, at -140.
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("saleMess");

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_SALE_POPUP_SHOWN );

						// Push so the store can be opened on top of this screen and popped back to
						// it.
						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROMOTE_THE_SALE;
						break;

					case popupid.SETTINGS_HELP_AT_START:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("helpMess");
						popupTitle.hiddenRecursive = false;

						// Five help paragraphs at scale 0.595 and width 812, stacked from y 350
						// down to -266, with the navigation line at -448.
						popuptext1.text = Dravevia.TextHandler.GetString("PChelp1Mess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2(0.595f,0.595f);
						popuptext1.localPosition = new Vector2(0f,350f);
						popuptext1.width = 812f;

						popuptext2.text = Dravevia.TextHandler.GetString("PChelp2Mess");
						popuptext2.hiddenRecursive = false;
						popuptext2.scale = new Vector2(0.595f,0.595f);
						popuptext2.localPosition = new Vector2(0f,196f);
						popuptext2.width = 812f;

						popuptext3.text = Dravevia.TextHandler.GetString("PChelp3Mess");
						popuptext3.hiddenRecursive = false;
						popuptext3.scale = new Vector2(0.595f,0.595f);
						popuptext3.localPosition = new Vector2(0f,42f);
						popuptext3.width = 812f;

						popuptext4.text = Dravevia.TextHandler.GetString("PChelp4Mess");
						popuptext4.hiddenRecursive = false;
						popuptext4.scale = new Vector2(0.595f,0.595f);
						popuptext4.localPosition = new Vector2(0f,-84f);
						popuptext4.width = 812f;

						popuptext5.text = Dravevia.TextHandler.GetString("PChelp5Mess");
						popuptext5.hiddenRecursive = false;
						popuptext5.scale = new Vector2(0.595f,0.595f);
						popuptext5.localPosition = new Vector2(0f,-266f);
						popuptext5.width = 812f;

						popuptext6.text = Dravevia.TextHandler.GetString("helpnavMess");
						popuptext6.hiddenRecursive = false;
						popuptext6.scale = new Vector2(0.56f,0.56f);
						popuptext6.localPosition = new Vector2(0f,-448f);
						popuptext6.width = 812f;

						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.SETTINGS_HELP_AT_START;
						break;

					case popupid.PROMOTE_SPECIALOFFER1:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("takemetothestoreMess");
						popupLabel[0].scale = new Vector2 ( 0.805f,0.805f);

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						// The offer's extra amount goes between the two halves of the sentence;
						// offers 2 to 4 repeat the pattern with their own keys and extras.
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer1Mess");
						popuptext1.text += PlayerProgress.SpecialOffer1Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer1bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer1cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						// Every offer number uses specialoffer2Mess for the badge text.
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
						saleLabelText[0].localPositionY = 42f;

						// Each offer number has its own analytics event, fired once in START.
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_SPECIALOFFER1_POPUP_SHOWN );

						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROMOTE_SPECIALOFFER1;
						break;

					case popupid.PROMOTE_SPECIALOFFER2:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("takemetothestoreMess");
						popupLabel[0].scale = new Vector2 ( 0.805f,0.805f);

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer2Mess");
						popuptext1.text += PlayerProgress.SpecialOffer2Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer2bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer2cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
						saleLabelText[0].localPositionY = 42f;

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_SPECIALOFFER2_POPUP_SHOWN );

						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROMOTE_SPECIALOFFER2;
						break;

					case popupid.PROMOTE_SPECIALOFFER3:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("takemetothestoreMess");
						popupLabel[0].scale = new Vector2 ( 0.805f,0.805f);

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer3Mess");
						popuptext1.text += PlayerProgress.SpecialOffer3Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer3bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer3cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
						saleLabelText[0].localPositionY = 42f;

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_SPECIALOFFER3_POPUP_SHOWN );

						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROMOTE_SPECIALOFFER3;
						break;

					case popupid.PROMOTE_SPECIALOFFER4:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("takemetothestoreMess");
						popupLabel[0].scale = new Vector2 ( 0.805f,0.805f);

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer4Mess");
						popuptext1.text += PlayerProgress.SpecialOffer4Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer4bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer4cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
						saleLabelText[0].localPositionY = 42f;

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_SPECIALOFFER4_POPUP_SHOWN );

						popupMenuArrayIndex++;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROMOTE_SPECIALOFFER4;
						break;

					case popupid.SHUFFLE:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -196f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");

						popupTitle.hiddenRecursive = false;
						popupTitle.text = Dravevia.TextHandler.GetString("MJShuffleMess");

						popuptext2.hiddenRecursive = false;
						// Example: a cost of 10 reads costMess 10 coinsMess.
						popuptext2.text = Dravevia.TextHandler.GetString("costMess") + " " + PlayerProgress.getcostpershuffle () + " " + Dravevia.TextHandler.GetString("coinsMess");
						popuptext2.localPositionY = 28f;
						popuptext2.scale = new Vector2(1.12f,1.12f);

						popuptext3.hiddenRecursive = false;
						popuptext3.text = Dravevia.TextHandler.GetString("MJShuffledescMess");
						popuptext3.localPositionY = 280f;
						popuptext3.scale = new Vector2(0.84f,0.84f);

						break;

					case popupid.UNDO:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -196f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");

						popupTitle.hiddenRecursive = false;
						popupTitle.text = Dravevia.TextHandler.GetString("MJUndoMess");

						popuptext2.hiddenRecursive = false;
						// Same layout as the shuffle screen, with the undo cost and texts.
						popuptext2.text = Dravevia.TextHandler.GetString("costMess") + " " + PlayerProgress.getcostperundo () + " " + Dravevia.TextHandler.GetString("coinsMess");
						popuptext2.localPositionY = 28f;
						popuptext2.scale = new Vector2(1.12f,1.12f);

						popuptext3.hiddenRecursive = false;
						popuptext3.text = Dravevia.TextHandler.GetString("MJUndodescMess");
						popuptext3.localPositionY = 280f;
						popuptext3.scale = new Vector2(0.84f,0.84f);

						break;

					case popupid.ACHIEVEMENT_SPECIFICPUZZLE:
					case popupid.ACHIEVEMENT_ROTATED:
					case popupid.ACHIEVEMENT_X_PIECES_SOLVED:
					case popupid.ACHIEVEMENT_X_SECTIONS_FOUND:

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_ACHIEVEMENT_COMPLETED );
						Sfx.instance.Play ( "fanfare2" );

						DisableLotsOfButtons ();

						TurnOffEverything ();

						// The special background shows behind the achievement; WAITING_FOR_INPUT
						// turns it by 5 per second.
						specialbackground.hidden = false;

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -350f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
						popupButton[0].hiddenRecursive = false;

						popupTitle.text = Dravevia.TextHandler.GetString("achievementMess");
						popupTitle.hiddenRecursive = false;


						popuptext2.hiddenRecursive = false;
						// currentAchievement was copied from whichAchievement when this popup was
						// dequeued, so it matches this popup.
						string achievementkey = Achievements.comp.achievements[currentAchievement].title;
						popuptext2.text = Dravevia.TextHandler.GetString ( achievementkey );
						popuptext2.scale = new Vector2(0.84f,0.84f);
						popuptext2.localPositionY = 196f;

						popuptext3.hiddenRecursive = false;
						achievementkey = Achievements.comp.achievements[currentAchievement].task2;
						popuptext3.text = Dravevia.TextHandler.GetString ( achievementkey );
						popuptext3.scale = new Vector2(0.7f,0.7f);

						// post achievement to game circle/other.
						string[] achievementList = new string[] {   "wbmj_ach_upandrunning","wbmj_ach_easyexpert","wbmj_ach_squareeyes","wbmj_ach_quizexplorer","wbmj_ach_mediummaster","wbmj_ach_sectionmaster",
							"wbmj_ach_chargingahead","wbmj_ach_headofhard","wbmj_ach_surprise","wbmj_ach_sectionexpert"
						};
						int achievementindex = 0;
						// The loop leaves achievementindex equal to currentAchievement clamped to 0–20. It
						// indexes both the id list and the percentage table.
						for ( int ii = 0; ii < 20; ii++ )
						{
							if ( ii < currentAchievement )
							{
								achievementindex++;
							}
						}
						// Refreshes achievementPerCent before the value is reported.
						Achievements.comp.getAchievementPerCent ();
						// The id and the percentage are both read at the same achievementindex.
						SocialGamingManager.system.ReportAchievement ( achievementList[achievementindex],Achievements.achievementPerCent[achievementindex] );

						break;

					case popupid.STORE_COINS:

						DisableLotsOfButtons ();

						TurnOffEverything ();
						backButton.hidden = true;

						// Direct store entries start a fresh stack at index 0, so back is hidden
						// and close dismisses.
						popupMenuArrayIndex = 0;
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;

						popupStatus = popupstatus.GOTO_MENU;
						break;

					case popupid.STORE_TOKENS:

						DisableLotsOfButtons ();

						TurnOffEverything ();
						backButton.hidden = true;

						// Same fresh-stack start as the coin store.
						popupMenuArrayIndex = 0;
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;

						popupStatus = popupstatus.GOTO_MENU;
						break;

					case popupid.PROFILE_MENU:

						DisableLotsOfButtons ();

						TurnOffEverything ();
						backButton.hidden = true;

						popupMenuArrayIndex = 0;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_MENU;

						popupStatus = popupstatus.GOTO_MENU;
						break;

					case popupid.PROFILE_STATS:

						DisableLotsOfButtons ();

						TurnOffEverything ();
						backButton.hidden = true;

						popupMenuArrayIndex = 0;
						popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_STATS;

						popupStatus = popupstatus.GOTO_MENU;

						break;

					case popupid.PURCHASE_RESTORE_PROCESSING:

						DisableLotsOfButtons ();

						TurnOffEverything ();

						// Starts the stack at 0; WAITING_FOR_INPUT later overwrites this entry in
						// place with the success or fail screen.
						popupMenuArrayIndex = 0;
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_RESTORE_PROCESSING;
						popupTitle.text = Dravevia.TextHandler.GetString("storeMess");

						popupStatus = popupstatus.GOTO_MENU;
						break;

					// These ids do no START setup and stay at the WAITING_FOR_INPUT status set
					// above.
					case popupid.MORE_GAMES:
						break;
					case popupid.USED_UP_FLURRY_ADS:
						break;
					case popupid.FLURRY_ADS_NOT_AVAILABLE:
						break;
					case popupid.FLURRY_ADS_ERROR:
						break;
					case popupid.MAIN_MENU_RETURN:
						break;
					case popupid.NOT_ENOUGH_COINS_CHALLENGE:
						break;

				}

				break;


			// Runs every frame while a screen is up: shared animations, then per-screen polling.
			case popupstatus.WAITING_FOR_INPUT:

				// Advances every frame; the reward and quest screens add to it again, which speeds
				// up their own timelines.
				popupTimer += UnityEngine.Time.deltaTime;

				// Both backgrounds turn by 5 per second whether they are shown or not.
				specialbackground.localRotation += UnityEngine.Time.deltaTime * 5f;
				Grid.comp.specialbackgroundChallenge.localRotation += UnityEngine.Time.deltaTime * 5f;

				// Sale badges wobble ±15 degrees at about 0.8 Hz (5 rad/s).
				float fmark = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 5f );
				fmark *= 15f;

				for ( i = 0; i < 5; i++ )
				{
					saleLabelPicture[i].localRotation = fmark;
				}

				// Repeats START's rule on every frame, so banner ads stay off behind every screen
				// except the themed-section one.
				if ( comp.popupID != popupid.THEMED_SECTION_BEATEN )
				{
					FrontEnd.comp.BanneradsPossible = false;
				}


				switch ( popupID )
				{
					case popupid.MAIN_GAME_PAUSE:

						// Polling runs only when AdjustForNonEnglishLanguage returns false.
						if ( Popup2.comp.AdjustForNonEnglishLanguage () == false )
						{
							FrontEnd.comp.BanneradsPossible = false;
							helppolldelay += UnityEngine.Time.deltaTime;
							// Unread help is polled once a second. The negative check recovers a
							// corrupted timer.
							if ( helppolldelay > 1.0f || helppolldelay < 0f )
							{
								helppolldelay = 0f;
								if ( Common.HS.Instance.GetLocalUnreadNotificationCount () == 0 )
								{
									popuphelpexclamation.hidden = true;
								}
								else
								{
									popuphelpexclamation.hidden = false;
								}
							}
						}

						break;


					case popupid.CHALLENGE_GATCHA:

						// Prize draw phases by playingChallengeStatus: 2 idle reset, 3 balls fly
						// out, 4 machine fades and collection grid appears, 5 per-ball tile
						// reveal, 6 final text, 7 done.
						switch ( Popup2.comp.playingChallengeStatus )
						{
							// Status 2 clears the drawn ids and the whoosh flags, and keeps the
							// small balls moving.
							case 2:
								for ( i = 0; i < 5; i++ )
								{
									newTilePieces[i] = 0;
									ballData[i].sfx = 0;
								}

								moveLittlePrizeBalls ();

								break;

							case 3:

								gatchaMessage.hidden = true;
								// The knob is held at 90 while the balls fly.
								gatchaKnob.localRotation = 90f;

								moveLittlePrizeBalls ();

								for ( i = 0; i < 5; i++ )
								{
									// Balls already landed skip the flight. A negative start time
									// staggers each ball's launch.
									if ( ballData[i].status > 0 )
									{
										continue;
									}

									float timerb = ballData[i].time;

									timerb += UnityEngine.Time.deltaTime;

									if ( timerb >= 0f )
									{

										// The whoosh plays once per ball, on the first frame its
										// timer reaches zero.
										if ( ballData[i].sfx == 0 )
										{
											ballData[i].sfx = 1;
											Sfx.instance.Play ( "ballWhoosh" );
										}

										prizeBall[i].hidden = false;
										prizeBallPic[i].hidden = false;

										// Clamping to the duration makes the exact-equality test
										// below reliable for detecting landing.
										if ( timerb >= comp.ballData[i].duration )
										{
											timerb = comp.ballData[i].duration;
										}

										// Fraction of the flight from 0 to 1; the clamped time
										// makes the last frame exactly 1.
										float jpoint = timerb / comp.ballData[i].duration;

										int startx = comp.ballData[i].startX;
										int endx = comp.ballData[i].endX;
										int starty = comp.ballData[i].startY;
										int endy = comp.ballData[i].endY;

										float startsc = comp.ballData[i].startScale;
										float endsc = comp.ballData[i].endScale;

										int x0 = startx;
										int y0 = starty;
										int x2 = endx;
										int y2 = endy;
										// Fixed control point shared by every ball's arc.
										int x1 = -250;
										int y1 = -300;

										// Quadratic Bezier from start to end through the fixed
										// control point (−250, −300). At tt = 0.5 the point is
										// 0.25·start + 0.5·control + 0.25·end.
										float tt = jpoint;
										int point_x = (int)( ( 1 - tt ) * ( 1 - tt ) * x0 + 2 * ( 1 - tt ) * tt * x1 + tt * tt * x2 );
										int point_y = (int)( ( 1 - tt ) * ( 1 - tt ) * y0 + 2 * ( 1 - tt ) * tt * y1 + tt * tt * y2 );

										prizeBall[i].localPositionX = point_x;
										prizeBallPic[i].localPositionX = point_x;
										prizeBall[i].localPositionY = point_y;
										prizeBallPic[i].localPositionY = point_y;

										// Scale is lerped linearly: start + (end − start)·t.
										endsc -= startsc;
										endsc *= jpoint;
										endsc = startsc + endsc;
										prizeBall[i].scale = new Vector2 ( endsc, endsc );
										prizeBallPic[i].scale = new Vector2 ( endsc, endsc );
									}

									// Stored back even before launch, so the negative delay counts
									// up toward zero frame by frame.
									ballData[i].time = timerb;
									if ( ballData[i].time == comp.ballData[i].duration )
									{
										ballData[i].status = 1;
										// Landed balls get time 0.25, which status 2 counts down
										// to squash the ball.
										ballData[i].time = 0.25f;
									}
								}

								// When the last ball lands, five tiles are drawn.
								if ( ballData[4].status >= 1 )
								{
									bool alldrawn = false;
									int tileid = 0;
									int numdrawn = 0;
									bool used;
									// Rejection sampling of five distinct ids from 0–143. It
									// always ends, because only five of 144 are needed.
									while ( !alldrawn )
									{
										// The integer upper bound is exclusive, so ids run from 0
										// to 143.
										tileid = UnityEngine.Random.Range ( 0, 144 );
										used = false;
										for ( i = 0; i < numdrawn; i++ )
										{
											if ( tileid == newTilePieces[i] )
											{
												used = true;
												break;
											}
										}

										if ( !used )
										{
											newTilePieces[numdrawn] = tileid;
											numdrawn++;
											if ( numdrawn == 5 )
											{
												alldrawn = true;
											}
										}
									}

									// Tile panel style 3 while there are no extra sets, 4 once any
									// are unlocked.
									if ( PlayerProgress.NumExtraTileSets == 0 )
									{
										FrontEnd.comp.ChangeMahjongTileStylePanel ( 3 );
									}
									else
									{
										FrontEnd.comp.ChangeMahjongTileStylePanel ( 4 );
									}

									// numtilesnotowned counts drawn tiles the
									// player does not own yet.
									int numtilesnotowned = 0;
									for ( i = 0; i < 5; i++ )
									{
										if ( PlayerProgress.GetTilesetOwned ( newTilePieces[i] ) == false )
										{
											numtilesnotowned++;
										}
									}

									// Guaranteed-new rule: past the game threshold, if all five
									// draws are duplicates, one random slot is replaced by a
									// uniformly chosen unowned tile. If every tile is already
									// owned, the range is empty and no slot is replaced.
									if ( ( PlayerProgress.NumTournamentGamesPlayed >= PlayerProgress.NumGamesPlayedToDefoGetNewTile ) && ( numtilesnotowned == 0 ) )
									{
										// A slot from 0 to 4 is picked uniformly before the
										// unowned tiles are counted.
										int replacedslot = UnityEngine.Random.Range ( 0, 5 );
										numtilesnotowned = 0;
										for ( i = 0; i < 144; i++ )
										{
											if ( PlayerProgress.GetTilesetOwned ( i ) == false )
											{
												numtilesnotowned++;
											}
										}
										// Example: 3 unowned tiles give unownedpick 0 to 2; a pick
										// of 1 stops the loop at the second unowned id.
										int unownedpick = UnityEngine.Random.Range ( 0, numtilesnotowned );
										int unownedseen = 0;

										for ( i = 0; i < 144; i++ )
										{
											if ( PlayerProgress.GetTilesetOwned ( i ) == false )
											{
												if ( unownedseen == unownedpick )
												{
													newTilePieces[replacedslot] = i;
													break;
												}
												unownedseen++;
											}
										}
									}

									// ballData[0] is reused as the phase-4 fade timer: 0.5 s
									// fade-out, then status 1 for the fade-in.
									ballData[0].duration = 0.5f;
									ballData[0].time = 0f;
									ballData[0].status = 0;

									// Phase 4 runs from the next call, with the fade using
									// ballData[0] as set above.
									Popup2.comp.playingChallengeStatus = 4;

									// Ends the looping rattle started in START.
									Sfx.instance.loopSFXflag = 0;
									Sfx.instance.StopSFXs ();
								}

								break;

							case 5:

								// Per-ball stages for phase 5, tested from 7 down to 2. A ball
								// that advances is not re-tested by a lower stage's block in the
								// same frame.
								int numballsdone = 0;
								for ( i = 0; i < 5; i++ )
								{
									if ( ballData[i].status < 2 )
									{
										continue;
									}

									if ( ballData[i].status == 7 )
									{
										numballsdone++;
										// The phase ends only when all five balls reach 7.
										if ( numballsdone == 5 )
										{
											// Phase 6 shows the done texts on the next call and
											// then rests at 7.
											Popup2.comp.playingChallengeStatus = 6;

											// A full 144-tile collection unlocks the next set and
											// resets the game counter toward the guaranteed-tile
											// threshold.
											if ( PlayerProgress.GetNumTilesOwned () == 144 )
											{
												PlayerProgress.SetNumExtraTileSets ();
												PlayerProgress.SetNumTournamentGamesPlayed ( 0 );
											}
										}
									}
									if ( ballData[i].status == 6 )
									{
										// Pulse lasting twice the duration: grow 150 units per
										// second, then shrink back, then restore the exact start
										// size.
										float t = ballData[i].duration * 2;
										// Time counts from the 0 set on arrival at status 5; with
										// duration 0.25 the whole pulse lasts 0.5 s.
										ballData[i].time += UnityEngine.Time.deltaTime;

										if ( ballData[i].time > t )
										{
											//end
											Vector2 ll;
											ll.x = ballData[i].startScaleX;
											ll.y = ballData[i].startScaleY;
											// The size is set back exactly to the saved start
											// size, undoing the pulse.
											FrontEnd.comp.mahjongprizetiles[i].size = ll;

											// The tile is granted only after its pulse finishes.
											PlayerProgress.SetTilesetOwned ( newTilePieces[i] );

											int tilesowned = PlayerProgress.GetNumTilesOwned ();
											// Read after SetTilesetOwned, so the count includes
											// this tile.
											tilesCollectedText.text = string.Empty + tilesowned + Dravevia.TextHandler.GetString("collectedMess");


											ballData[i].status = 7;

											// Collecting the 144th tile swaps the footer text for
											// an unlock message. The first unlock needs smaller
											// text in these languages.
											if ( tilesowned == 144 )
											{
												if ( PlayerProgress.NumExtraTileSets == 0 )
												{
													keepplayingchallengeText.text = Dravevia.TextHandler.GetString("unlockedtileset1Mess");
													if ( Example.GetLanguageEnum() == Example.lang.FRENCH )
													{
														keepplayingchallengeText.scale = new Vector2 ( 0.4f,0.4f);
													}
													if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
													{
														keepplayingchallengeText.scale = new Vector2 ( 0.4f,0.4f);
													}
													if ( Example.GetLanguageEnum() == Example.lang.ITALIAN )
													{
														keepplayingchallengeText.scale = new Vector2 ( 0.4f,0.4f);
													}
													if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
													{
														keepplayingchallengeText.scale = new Vector2 ( 0.4f,0.4f);
													}
													if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
													{
														keepplayingchallengeText.scale = new Vector2 ( 0.4f,0.4f);
													}
													if ( Example.GetLanguageEnum() == Example.lang.RUSSIAN )
													{
														keepplayingchallengeText.scale = new Vector2 ( 0.4f,0.4f);
													}
												}
												else
												{
													keepplayingchallengeText.text = Dravevia.TextHandler.GetString("unlockedtileset2Mess");
												}
											}
										}
										else if ( ballData[i].time > ballData[i].duration )
										{
											//end
											float tt = ballData[i].duration - ( ballData[i].time - ballData[i].duration );

											// Shrink half: tt = 2·duration − time falls from 0.25
											// to 0. For example, time 0.3 gives tt 0.2, which adds
											// 30 units to each axis.
											Vector2 ll;
											ll.x = ballData[i].startScaleX + tt * 150f;
											ll.y = ballData[i].startScaleY + tt * 150f;

											FrontEnd.comp.mahjongprizetiles[i].size = ll;
										}
										else
										{
											Vector2 ll;
											// Grow half: at time 0.25 the tile is 37.5 units
											// larger on each axis.
											ll.x = ballData[i].startScaleX + ballData[i].time * 150f;
											ll.y = ballData[i].startScaleY + ballData[i].time * 150f;
											FrontEnd.comp.mahjongprizetiles[i].size = ll;
										}

										FrontEnd.comp.mahjongprizetiles[i].UpdateMesh ();
									}


									if ( ballData[i].status == 5 )
									{
										// Only new tiles fly to the grid. Duplicates are paid out
										// immediately instead.
										if ( PlayerProgress.GetTilesetOwned ( newTilePieces[i] ) == false )
										{
											float flighttime = ballData[i].time;

											flighttime += UnityEngine.Time.deltaTime;

											if ( flighttime >= ballData[i].duration )
											{
												flighttime = ballData[i].duration;
											}

											float jpoint = flighttime / ballData[i].duration;

											int startx = ballData[i].startX;
											int endx = ballData[i].endX;
											int starty = ballData[i].startY;
											int endy = ballData[i].endY;

											float startscx = ballData[i].startScaleX;
											float endscx = ballData[i].endScaleX;
											float startscy = ballData[i].startScaleY;
											float endscy = ballData[i].endScaleY;

											// Per-axis linear move. Whole-unit steps are truncated
											// toward the start.
											if ( startx > endx )
											{
												// Example: start 100, end -20 and jpoint 0.5 give
												// 120 × 0.5 = 60, so x = 40.
												float ll = (float)startx - (float)endx;
												ll *= jpoint;
												startx -= (int)ll;
											}
											else
											{
												float ll = (float)endx - (float)startx;
												ll *= jpoint;
												startx += (int)ll;
											}

											if ( starty > endy )
											{
												float ll = (float)starty - (float)endy;
												ll *= jpoint;
												starty -= (int)ll;
											}
											else
											{
												float ll = (float)endy - (float)starty;
												ll *= jpoint;
												starty += (int)ll;
											}

											// The size moves linearly on each axis too, but stays
											// a float.
											endscx -= startscx;
											endscx *= jpoint;
											Vector2 ll2;
											ll2.x = startscx + endscx;

											endscy -= startscy;
											endscy *= jpoint;
											ll2.y = startscy + endscy;

											Vector3 ll3;
											ll3.x = startx;
											ll3.y = starty;
											ll3.z = 0f;
											// Z is forced to 0 for the flying tile.
											FrontEnd.comp.mahjongprizetiles[i].transform.localPosition = ll3;
											FrontEnd.comp.mahjongprizetiles[i].size = ll2;

											ballData[i].time = flighttime;
											// On arrival the scales are swapped so the status-6
											// pulse grows from the grid size and restores to it.
											if ( ballData[i].time == comp.ballData[i].duration )
											{
												ballData[i].endScaleX = ballData[i].startScaleX;
												ballData[i].endScaleY = ballData[i].startScaleY;

												ballData[i].startScaleX = FrontEnd.comp.mahjongprizetiles[i].size.x;
												ballData[i].startScaleY = FrontEnd.comp.mahjongprizetiles[i].size.y;

												ballData[i].time = 0f;
												// The pulse's half-length is 0.25; status 6 runs for
												// twice this.
												ballData[i].duration = 0.25f;
												ballData[i].status = 6;
												Sfx.instance.Play ( "tilePing" );
											}

											FrontEnd.comp.mahjongprizetiles[i].UpdateMesh ();
										}
										else
										{
											// The scales are swapped as on the new-tile path,
											// though duplicates go straight to 7 with no pulse.
											ballData[i].endScaleX = ballData[i].startScaleX;
											ballData[i].endScaleY = ballData[i].startScaleY;

											Vector2 ll = prizeTileBack[i].localPosition;
											// The sprites spawn 170 units right of where the card
											// sat.
											ll.x += 170f;

											// textureIndex 1 was chosen at the reveal as the coin
											// back; anything else pays tokens. One coin sprite is
											// spawned per unit awarded.
											if ( prizeTileBack[i].textureIndex == 1 )
											{
												int NumCoinsForDuplicateTile = Dravevia.ConfigHandler.GetInt ( "NumCoinsForDuplicateTile" );
												PlayerProgress.IncreaseCoins ( NumCoinsForDuplicateTile );
												// The showing total is synced before the HUD text is
												// updated, so the HUD shows the new balance.
												PlayerProgress.SetCoinsShowing ( PlayerProgress.GetCoins () );

												Info.comp.UpDateVCText ();

												for ( int ii = 0; ii < NumCoinsForDuplicateTile; ii++ )
												{
													Tutorials.comp.GenerateACoin ( ll.x, ll.y, 0 );
												}
												Sfx.instance.Play ( "coinAward" );
											}
											else
											{
												int NumTokensForDuplicateTile = Dravevia.ConfigHandler.GetInt ( "NumTokensForDuplicateTile" );
												// Tokens are granted without syncing a showing
												// total; only the coin branch does that.
												PlayerProgress.GiveTokens ( NumTokensForDuplicateTile );
												for ( int ii = 0; ii < NumTokensForDuplicateTile; ii++ )
												{
													Tutorials.comp.GenerateACoin ( ll.x, ll.y, 1 );
												}
												Sfx.instance.Play ( "tokenAward" );
											}

											ballData[i].status = 7;
										}
									}



									if ( ballData[i].status == 4 )
									{
										ballData[i].time += UnityEngine.Time.deltaTime;

										// The revealed tile holds until 0.75. Its time starts at
										// 0.25 from status 3, so it rests about 0.5 s before
										// flying.
										if ( ballData[i].time >= 0.75f )
										{
											// Start and size values are cut to whole units by the
											// int casts.
											ballData[i].startX = (int)FrontEnd.comp.mahjongprizetiles[i].transform.localPosition.x;
											ballData[i].startY = (int)FrontEnd.comp.mahjongprizetiles[i].transform.localPosition.y;

											// The end point is the tile's own cell in the 144-tile
											// grid, indexed by its id.
											ballData[i].endX = (int)FrontEnd.comp.mahjongtilespanel[newTilePieces[i]].transform.localPosition.x;
											ballData[i].endY = (int)FrontEnd.comp.mahjongtilespanel[newTilePieces[i]].transform.localPosition.y;

											ballData[i].startScaleX = (int)FrontEnd.comp.mahjongprizetiles[i].size.x;
											ballData[i].startScaleY = (int)FrontEnd.comp.mahjongprizetiles[i].size.y;

											ballData[i].endScaleX = (int)FrontEnd.comp.mahjongtilespanel[newTilePieces[i]].size.x;
											ballData[i].endScaleY = (int)FrontEnd.comp.mahjongtilespanel[newTilePieces[i]].size.y;

											ballData[i].time = 0f;
											ballData[i].duration = 0.25f;
											ballData[i].status = 5;

											// The card hides as the tile sets off.
											prizeTileBack[i].hiddenRecursive = true;

											if ( PlayerProgress.GetTilesetOwned ( newTilePieces[i] ) == false )
											{
												// The whoosh plays only for new tiles; duplicates
												// are paid out at status 5 without moving.
												Sfx.instance.Play ( "ballWhoosh" );
											}
										}
									}

									if ( ballData[i].status == 3 )
									{
										// The card flips open over 0.125 s (0.25 at double speed),
										// widening x scale from 0 to 1.
										ballData[i].time += UnityEngine.Time.deltaTime * 2f;
										if ( ballData[i].time >= 0.25f )
										{
											ballData[i].status = 4;
											ballData[i].time = 0.25f;
										}

										float ttt = ballData[i].time / 0.25f;
										Vector2 ll = new Vector2 ( ttt, 1f );
										// The card widens from 0 to 1, while its text and the tile
										// widen to the widths saved at status 2.
										prizeTileBack[i].scale = ll;

										ttt = ballData[i].time / 0.25f;
										ll = new Vector2 ( comp.ballData[i].endScaleX * ttt, prizeTileBackText[i].scale.y );
										prizeTileBackText[i].scale = ll;

										ttt = ballData[i].time / 0.25f;
										ll = new Vector2 ( comp.ballData[i].endScale * ttt, FrontEnd.comp.mahjongprizetiles[i].size.y );
										FrontEnd.comp.mahjongprizetiles[i].size = ll;
										FrontEnd.comp.mahjongprizetiles[i].UpdateMesh ();

									}

									if ( ballData[i].status == 2 )
									{
										// The ball squashes horizontally over 0.125 s: time 0.25 →
										// 0 gives x scale 1 → 0.
										ballData[i].time -= UnityEngine.Time.deltaTime * 2f;
										if ( ballData[i].time < 0f )
										{
											// Time restarts at 0 for the status-3 flip.
											ballData[i].status = 3;
											ballData[i].time = 0f;

											prizeBall[i].hidden = true;
											prizeBallPic[i].hidden = true;

											prizeTileBack[i].hiddenRecursive = false;
											prizeTileBack[i].scale = new Vector2 ( 0f, 1f );
											// The card appears where the ball stopped.
											prizeTileBack[i].localPosition = prizeBall[i].localPosition;

											Vector2 ll2 = prizeTileBackText[i].scale;
											// The text's width is saved before it is set to 0 for
											// the flip.
											ballData[i].endScaleX = ll2.x;
											ll2.x = 0f;
											prizeTileBackText[i].scale = ll2;

											if ( PlayerProgress.GetTilesetOwned ( newTilePieces[i] ) == false )
											{
												FrontEnd.comp.mahjongprizetiles[i].gameObject.SetActive ( true );

												// New tiles use card picture 0 and hide the amount
												// text; duplicates show a coin or token card
												// instead.
												prizeTileBack[i].textureIndex = 0;
												prizeTileBackText[i].hidden = true;
											}
											else
											{
												// A duplicate is shown as a coin or token card with
												// even odds.
												int xr = UnityEngine.Random.Range ( 0, 2 );

												if ( xr == 0 )
												{
													prizeTileBack[i].textureIndex = 1;
													// Example: a setting of 25 shows 25 coinsMess on the
													// card.
													int NumCoinsForDuplicateTile = Dravevia.ConfigHandler.GetInt ( "NumCoinsForDuplicateTile" );
													string dd = string.Empty + NumCoinsForDuplicateTile + " " + Dravevia.TextHandler.GetString ( "coinsMess" );
													if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
													{
														prizeTileBackText[i].scale = new Vector2 ( 0.4f,0.4f);
													}
													prizeTileBackText[i].text = dd;
												}
												else
												{
													prizeTileBack[i].textureIndex = 2;
													int NumTokensForDuplicateTile = Dravevia.ConfigHandler.GetInt ( "NumTokensForDuplicateTile" );
													string dd = string.Empty + NumTokensForDuplicateTile + " " + Dravevia.TextHandler.GetString ( "tokenMess" );
													prizeTileBackText[i].text = dd;
												}
											}

											// The tile's full width is saved so status 3 can open
											// it from zero width.
											comp.ballData[i].endScale = FrontEnd.comp.mahjongprizetiles[i].size.x;

											Vector2 ll = new Vector2 ( 0f, FrontEnd.comp.mahjongprizetiles[i].size.y );
											FrontEnd.comp.mahjongprizetiles[i].size = ll;

											// Start coordinates come in x, y pairs: ball i reads
											// entries 2i and 2i+1.
											Vector3 ll3 = new Vector3 ( FrontEnd.comp.prizeTilesStartCoords[i * 2], FrontEnd.comp.prizeTilesStartCoords[i * 2 + 1], 0f );
											FrontEnd.comp.mahjongprizetiles[i].transform.localPosition = ll3;

											// Loads the picture for tile id newTilePieces[i] into
											// prize tile i.
											FrontEnd.comp.GetTileTexture ( i, newTilePieces[i] );

											FrontEnd.comp.mahjongprizetiles[i].UpdateMesh ();
										}
										// While the ball is still squashing, time 0.125 gives x
										// scale 0.5.
										float kk = ballData[i].time * 4.0f;
										prizeBall[i].scale = new Vector2 ( kk, 1f );
										prizeBallPic[i].scale = new Vector2 ( kk, 1f );
									}
								}

								break;

							case 4:

								// ballData[0] doubles as phase 4's clock; its flight values were
								// used up in phase 3.
								float timerd = ballData[0].time;
								timerd += UnityEngine.Time.deltaTime;

								if ( timerd >= ballData[0].duration )
								{
									// Fade-in finished: the prompt shows and the per-ball reveal
									// starts.
									if ( ballData[0].status == 1 )
									{
										gatchaMessage2.hidden = false;
										Popup2.comp.playingChallengeStatus = 5;
									}

									// End of the fade-out: hide the machine and switch the title
									// to the collection text for the fade-in.
									if ( ballData[0].status == 0 )
									{
										ballData[0].status = 1;
										ballData[0].time = 0f;
									// The fade-in lasts 1 s.
									ballData[0].duration = 1f;

										challengeGatcha.hidden = true;
										gatchaKnob.hidden = true;
										for ( i = 0; i < 16; i++ )
										{
											minichallengeprizeballs[i].hidden = true;
										}

									// Title alpha is set to 0 so the new title can fade in.
									Color kk = popupTitle.colour;
									kk.a = 0f;
									popupTitle.colour = kk;

									tilesCollectedText.hidden = false;
									keepplayingchallengeText.hidden = false;
									popupTitle.text = Dravevia.TextHandler.GetString("tilecollectionMess");
									// Example: 37 owned shows 37 followed at once by
									// collectedMess.
									tilesCollectedText.text = string.Empty + PlayerProgress.GetNumTilesOwned () + Dravevia.TextHandler.GetString("collectedMess");
									keepplayingchallengeText.text = Dravevia.TextHandler.GetString("keeplayingMess");

									}
								}

								if ( ballData[0].status == 0 )
								{
									// Fade-out alpha is 1 − t: 0.25 s into the 0.5 s fade gives
									// 0.5.
									float tt = timerd / ballData[0].duration;
									Color kk = popupTitle.colour;
									kk.a = 1f - tt;
									popupTitle.colour = kk;

									kk = challengeGatcha.upColour;
									kk.a = 1f - tt;
									challengeGatcha.upColour = kk;

									kk = gatchaKnob.colour;
									kk.a = 1f - tt;
									gatchaKnob.colour = kk;

									for ( i = 0; i < 16; i++ )
									{
										kk = minichallengeprizeballs[i].colour;
										kk.a = 1f - tt;
										minichallengeprizeballs[i].colour = kk;
									}

									ballData[0].time = timerd;
								}
								else
								{
									// Fade-in alpha equals the elapsed fraction of the 1 s.
									float tt = timerd / ballData[0].duration;

									Color kk = popupTitle.colour;
									kk.a = tt;
									popupTitle.colour = kk;

									kk = tilesCollectedText.colour;
									kk.a = tt;
									tilesCollectedText.colour = kk;

									kk = keepplayingchallengeText.colour;
									kk.a = tt;
									keepplayingchallengeText.colour = kk;

									ballData[0].time = timerd;
									if ( Popup2.comp.playingChallengeStatus == 5 )
									{
										// Pins the timer once phase 5 has started, so this block
										// keeps no state afterwards.
										ballData[0].time = 0.25f;
									}

									//make boxes
									float SquareSpacing = 0.5f;
									// 144-tile grid, 16 per row, 9 rows at half scale. Columns
									// start at x = −215 in steps of 50; rows start at y = 215 in
									// steps of 70.
									float xoffset = 370f * SquareSpacing;
									float yoffset = -135f;

									float x = -800f * SquareSpacing + xoffset;
									float y = 840f * SquareSpacing + yoffset;

									Color jj = Color.white;

									for ( int jei = 0; jei < 144; jei++ )
									{
										if ( ( jei % 16 ) == 0 )
										{
											x = -800f * SquareSpacing + xoffset;
											y -= 140f * SquareSpacing;
										}

										FrontEnd.comp.mahjongtilespanel[jei].gameObject.SetActive ( true );
										Vector3 ll = FrontEnd.comp.mahjongtilespanel[jei].gameObject.transform.localPosition;
										ll.x = x;
										ll.y = y;
										ll.z = 0f;
										FrontEnd.comp.mahjongtilespanel[jei].gameObject.transform.localPosition = ll;

										x += 100f * SquareSpacing;

										Vector2 xy = FrontEnd.comp.mahjongtilesSpritesSize[0];
										xy.x *= SquareSpacing;
										xy.y *= SquareSpacing;

										FrontEnd.comp.mahjongtilespanel[jei].size = xy;
										FrontEnd.comp.mahjongtilespanel[jei].UpdateMeshVertices ();

										// Unowned tiles fade in to 25% alpha and owned ones to
										// full; tt drives the fade.
										jj.a = 0.25f * tt;
										Color jjhh = FrontEnd.comp.mahjongtilespanel[jei].color;
										jjhh.a = 0.25f * tt;

										if ( PlayerProgress.GetTilesetOwned ( jei ) )
										{
											jj.a = 1f * tt;
											jjhh.a = 1f * tt;
										}

										// All four corners get the same colour, so each tile is
										// tinted evenly.
										FrontEnd.comp.mahjongtilespanel[jei].vertcolors[0] = jj;
										FrontEnd.comp.mahjongtilespanel[jei].vertcolors[1] = jj;
										FrontEnd.comp.mahjongtilespanel[jei].vertcolors[2] = jj;
										FrontEnd.comp.mahjongtilespanel[jei].vertcolors[3] = jj;

										FrontEnd.comp.mahjongtilespanel[jei].UpdateMeshFourColors ();

										FrontEnd.comp.mahjongtilespanel[jei].color = jjhh;
									}
								}
								break;

							case 7:
								break;

							case 6:

								// Phase 6 lasts one call: the prompt gives way to the done texts
								// and the draw rests at 7.
								gatchaMessage2.hidden = true;
								gatchaDone.hidden = false;
								gatchaDoneText.hidden = false;

								Popup2.comp.playingChallengeStatus = 7;

								break;



						}

						break;


					case popupid.CHALLENGE_BEGIN:

						// update challenge time next.
						System.DateTime now = System.DateTime.Now;

						// Countdown to local midnight, when the daily challenge resets. For
						// example, 23:00:00 gives 3600 s.
						int secondsincemidnightchallenge = now.TimeOfDay.Hours * 3600 + now.TimeOfDay.Minutes * 60 + now.TimeOfDay.Seconds;
						secondsincemidnightchallenge = 86400 - secondsincemidnightchallenge;
						// Format argument 0; the store screen uses 1 for its countdowns.
						challengetext2.text = FrontEnd.comp.makeatimestring ( secondsincemidnightchallenge, 0 );

						// The colour is copied, changed only in alpha, and written to both labels
						// of the second button.
						Color labelcolour = challengebutton2label1.colour;

						// The second play option needs a non-Tapjoy video ad; without one it is
						// locked and dimmed to 50%.
						if ( VideoAdCascade.instance.IsAVideoAdAvailableNoTapJoy () == false )
						{
							playchallenge2button.locked = true;
							labelcolour.a = 0.5f;
						}
						else
						{
							playchallenge2button.locked = false;
							labelcolour.a = 1f;
						}

						challengebutton2label1.colour = labelcolour;
						challengebutton2label2.colour = labelcolour;
						break;

					case popupid.MORE_GAMES:

						if ( Example.comp.showingCBMoreAppsCompletedFlag == true )
						{
							// After more-games closes, the stack is popped and the pause screen
							// rebuilt.
							popupMenuArrayIndex--;

							// The new top entry is overwritten with the pause screen, whatever it
							// held.
							popupMenuArray[popupMenuArrayIndex] = popupid.MAIN_GAME_PAUSE;

							popupContainer.hiddenRecursive = false;
							popupStatus = popupstatus.GOTO_MENU;
						}

						break;


					case popupid.SHOWING_CHARTBOOST:

						if ( Example.comp.showingCBMainInterstitialCompletedFlag == true )
						{
							// Dismissal runs on the next call, with no button press needed.
							popupStatus = popupstatus.DISMISS_POPUP;
						}

						break;


					case popupid.SHOWING_ADVERT:


						if ( Example.comp.showingFAAFullscreenCompletedFlag == true )
						{
							Example.comp.startFAAFullscreenRewardFetchCache ();
							popupContainer.hiddenRecursive = false;
							// Pop back to whichever screen launched the advert.
							popupMenuArrayIndex--;
							// popupID follows the popped entry, which GOTO_MENU rebuilds on the
							// next call.
							popupID = popupMenuArray[popupMenuArrayIndex];

							popupStatus = popupstatus.GOTO_MENU;

							popuphelpexclamation.hidden = true;
							specialbackground.hidden = true;
							backButton.hidden = true;

							DisableLotsOfButtons ();

							TurnOffEverything ();
						}

						break;


					case popupid.PRE_STORE_COINS:
					case popupid.PRE_STORE_TOKENS:
						// Once products arrive, the waiting screen on top is replaced by the real
						// store.
						if ( tryProductsAgain == true )
						{
							// The pre-store entry is popped and the entry under it is overwritten
							// with the matching store id.
							popupMenuArrayIndex--;
							if ( popupID == popupid.PRE_STORE_COINS )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;
							}
							if ( popupID == popupid.PRE_STORE_TOKENS )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;
							}
							popupStatus = popupstatus.GOTO_MENU;
						}
						break;

					case popupid.PURCHASE_RESTORE_PROCESSING:
						if ( Example.comp.requestRestoreOK == true )
						{
							// The result screen replaces the processing screen on top of the
							// stack, so back skips over it.
							if ( Example.comp.requestRestoreResult == false )
							{
								// The result screen replaces the processing entry at the same
								// index.
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_RESTORE_FAIL;
								popupStatus = popupstatus.GOTO_MENU;
							}

							if ( Example.comp.requestRestoreResult == true )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_RESTORE_SUCCESS;
								popupStatus = popupstatus.GOTO_MENU;

								// Reset before listing; it indexes restoreNameStringID and counts
								// the items for the success screen.
								numPurchasesRestored = 0;

								// Each restored product is applied and recorded for listing on the
								// success screen.
								if ( Example.comp.didWeRestore ( "wbmj.iap.special.coindoubler" ) )
								{
									PlayerProgress.SetCoinDoubler ();
									restoreNameStringID[numPurchasesRestored] = "wbmj.iap.special.coindoubler";
									numPurchasesRestored++;
								}
								if ( Example.comp.didWeRestore ( "wbmj.iap.special.removeads" ) )
								{
									PlayerProgress.SetNoAdverts ();
									restoreNameStringID[numPurchasesRestored] = "wbmj.iap.special.removeads";
									numPurchasesRestored++;

									Example.comp.RemoveBannerAd ();
									Titles.comp.updateGridTitles ();
								}
							}
						}
						break;

					case popupid.PURCHASE_TOKENS_PROCESSING:
						// requestPurchaseOK says a result has arrived; until then the processing
						// screen stays up.
						if ( Example.comp.requestPurchaseOK == true )
						{
							if ( Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
								popupStatus = popupstatus.GOTO_MENU;
							}
							if ( Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
								popupStatus = popupstatus.GOTO_MENU;
							}
							if ( Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded )
							{
								// Moving to GOTO_MENU stops this case from running again, so the
								// pack is credited once per result.
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_TOKENS_SUCCESS;
								popupStatus = popupstatus.GOTO_MENU;

								// whichTokenPack, chosen before the purchase, picks both the pack
								// credited and its price tier.
								int numtokens = Exchange.comp.GetTokensForItemNumber ( whichTokenPack );
								PlayerProgress.SetTokens ( PlayerProgress.GetTokens () + numtokens );
								PlayerProgress.AddtolifetimeIAPvalue ( Exchange.comp.GetIntegerPriceTierForTokensPackNumber ( whichTokenPack ) );
								PlayerProgress.LogTokensPurchase ( numtokens );

								// Any paid purchase also turns adverts off and forces a save.
								PlayerProgress.SetNoAdverts ();
								PlayerProgress.ForcePrefsSave ();
								Example.comp.RemoveBannerAd ();

								Titles.comp.updateGridTitles ();
							}
						}
						break;

					case popupid.PURCHASE_COINS_PROCESSING:
						if ( Example.comp.requestPurchaseOK == true )
						{
							if ( Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
								popupStatus = popupstatus.GOTO_MENU;
							}
							if ( Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
								popupStatus = popupstatus.GOTO_MENU;
							}
							if ( Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded )
							{
								popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_COINS_SUCCESS;
								popupStatus = popupstatus.GOTO_MENU;

								int numcoins = Exchange.comp.GetCoinsForItemNumber ( whichCoinPack );

								// The showing total is synced and the HUD text updated last.
								PlayerProgress.SetCoins ( PlayerProgress.GetCoins () + numcoins );
								PlayerProgress.SetCoinsShowing ( PlayerProgress.GetCoins () );
								PlayerProgress.AddtolifetimeIAPvalue ( Exchange.comp.GetIntegerPriceTierForCoinsPackNumber ( whichCoinPack ) );
								PlayerProgress.LogCoinsPurchase ( numcoins );

								PlayerProgress.SetNoAdverts ();
								PlayerProgress.ForcePrefsSave ();
								Example.comp.RemoveBannerAd ();

								Titles.comp.updateGridTitles ();
								Info.comp.UpDateVCText ();
							}
						}
						break;

					case popupid.PROMOTE_THE_SALE:

						if ( Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale () )
						{
							// Both sides use a YYYYMMDD·86400 + seconds encoding. n is seconds
							// left only while SaleEndDate is in that same YYYYMMDD form; the +1
							// targets the end of the final sale day.
							int n = ( PlayerProgress.SaleEndDate + 1 ) * 86400;
							System.DateTime today = System.DateTime.Now;
							int nowstamp = ( 10000 * today.Year + 100 * today.Month + today.Day ) * 86400
								+ today.TimeOfDay.Hours * 3600 + today.TimeOfDay.Minutes * 60 + today.TimeOfDay.Seconds;

							// Example: with end day D and today also D at 12:00, n = (D+1)·86400 −
							// (D·86400 + 43200) = 43200 s.
							n -= nowstamp;
							popuptext3.text = FrontEnd.comp.makeatimestring ( n, 0 );
							popuptext3.hiddenRecursive = false;
							popuptext3.localPositionY = -322f;
						}
						else
						{
							// When the sale ends while the popup is open, the offer is replaced by
							// an "ended" message and the store button is removed.
							popuptext3.text = Dravevia.TextHandler.GetString("saleendedMess");
							popuptext3.hiddenRecursive = false;
							// The offer lines and the store button go, leaving only the ended
							// message.
							popuptext1.hiddenRecursive = popuptext2.hiddenRecursive = true;
							popupButton[0].hiddenRecursive = true;

							saleLabelPicture[0].hiddenRecursive = true;
							saleLabelPicture[1].hiddenRecursive = true;
						}
						break;


					case popupid.PROMOTE_SPECIALOFFER1:
					case popupid.PROMOTE_SPECIALOFFER2:
					case popupid.PROMOTE_SPECIALOFFER3:
					case popupid.PROMOTE_SPECIALOFFER4:

						if ( Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer () )
						{
							// Special offers count down by timestamp difference.
							int n = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp ();
							popuptext3.text = FrontEnd.comp.makeatimestring ( n, 0 );
							popuptext3.hiddenRecursive = false;
							popuptext3.localPositionY = -322f;
						}
						else
						{
							popuptext3.text = Dravevia.TextHandler.GetString("specialofferendedMess");
							popuptext3.hiddenRecursive = false;
							popuptext1.hiddenRecursive = popuptext2.hiddenRecursive = true;
							popupButton[0].hiddenRecursive = true;

							saleLabelPicture[0].hiddenRecursive = true;
							saleLabelPicture[1].hiddenRecursive = true;
						}
						break;


					case popupid.STORE_MENU:

						// A special offer wins over a sale: only one countdown shows, in format 1.
						if ( Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer () )
						{
							popuptext2.text = Dravevia.TextHandler.GetString("specialoffertimeremainingMess");
							popuptext2.hiddenRecursive = false;
							popuptext2.localPositionY = -200f;
							popuptext2.scale = new Vector2 ( 0.56f,0.56f);
							int n = PlayerProgress.SpecialOfferTimeStamp;
							n -= PlayerProgress.GetTimeStamp ();
							popuptext3.text = FrontEnd.comp.makeatimestring ( n, 1 );
							popuptext3.hiddenRecursive = false;
							popuptext3.localPositionY = -250f;
						}
						else if ( Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale () )
						{
							popuptext2.text = Dravevia.TextHandler.GetString("saletimeremainingMess");
							popuptext2.hiddenRecursive = false;
							popuptext2.localPositionY = -200f;

							int n = ( PlayerProgress.SaleEndDate + 1 ) * 86400;
							System.DateTime today = System.DateTime.Now;
							int nowstamp = ( 10000 * today.Year + 100 * today.Month + today.Day ) * 86400
								+ today.TimeOfDay.Hours * 3600 + today.TimeOfDay.Minutes * 60 + today.TimeOfDay.Seconds;

							n -= nowstamp;
							popuptext3.text = FrontEnd.comp.makeatimestring ( n, 1 );
							popuptext3.hiddenRecursive = false;
							popuptext3.localPositionY = -250f;
						}
						else
						{
							popuptext2.hiddenRecursive = popuptext3.hiddenRecursive = true;
						}

						// Badges are hidden only when no sale or offer of any kind is running.
						if ( Exchange.comp.AreCoinsOnSale () == false && Exchange.comp.AreTokensOnSale () == false
							&& Exchange.comp.AreCoinsOnSpecialOffer () == false && Exchange.comp.AreTokensOnSpecialOffer () == false )
						{
							saleLabelPicture[1].hiddenRecursive = saleLabelPicture[0].hiddenRecursive = true;
						}

						break;


					case popupid.STORE_TOKENS:

						// Sum of the three priorities, so any provider above 0 enables the text.
						int adpriority = PlayerProgress.GetVungleRewardedAdsPriority ();
						adpriority += PlayerProgress.GetFlurryRewardedAdsPriority ();
						adpriority += PlayerProgress.GetUnityRewardedAdsPriority ();

						// The token count-down text is set only when at least one rewarded-ad
						// provider has a priority above 0.
						if ( adpriority > 0 )
						{
							int myadverts = PlayerProgress.GetAdvertsNeededToGetAToken ();
							// Example: 5 needed with 3 watched leaves 2, which picks
							// watchadd2FlurryIOSMess.
							myadverts -= PlayerProgress.GetAdvertsWatchedCount ();
							watchadvertText.text = Dravevia.TextHandler.GetString("watchaddFlurryIOSMess");
							// Exact counts 1–5 get dedicated strings; other values keep the
							// generic one.
							if ( myadverts == 5 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd5FlurryIOSMess");
							}
							if ( myadverts == 4 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd4FlurryIOSMess");
							}
							if ( myadverts == 3 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd3FlurryIOSMess");
							}
							if ( myadverts == 2 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd2FlurryIOSMess");
							}
							if ( myadverts == 1 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd1FlurryIOSMess");
							}

							watchadvertText.scale = new Vector2 ( 0.56f,0.56f);
							if ( Example.GetLanguageEnum() == Example.lang.ITALIAN )
							{
								watchadvertText.scale = new Vector2 ( 0.525f,0.525f);
							}
						}

						break;



					case popupid.SHOW_SECTION_REWARD:
					case popupid.SHOW_QUEST_REWARD:

						FrontEnd.comp.BanneradsPossible = false;

						// Adds to the common increment, so this screen's timer runs at double
						// speed.
						popupTimer += UnityEngine.Time.deltaTime;

						if ( popupTimer < 1.0f )
						{
							// During the first second the HUD is synced so the pending reward
							// isn't shown early.
							PlayerProgress.SetCoinsShowing ( PlayerProgress.GetCoins () );
							Info.comp.UpDateVCText ();
						}

						int bonusreward = 0;

						// The amount is looked up every frame from the same source GOTO_MENU used
						// for the bubble.
						if ( popupID == popupid.SHOW_SECTION_REWARD )
						{
							bonusreward = TextDataCreator.comp.getSectionReward ( PlayerProgress.GetLastThemedPuzzleCompleted () );
						}
						else
						{
							bonusreward = TextDataCreator.comp.getQuestReward ( questGroup );
						}


						// Chest timeline in timer units: still until 0.5, shaking until 3, lid
						// pops at 3, bubble fades in from 4, continue button from 5.
						if ( popupTimer <= 3f )
						{
							donetokens = false;

							treasureSFXCount = 20;

							if ( popupTimer > 0.5f )
							{
								// The rotation is written twice; only the second value, the two
								// sines summed, is kept.
								float mark = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 75f ) * 8f;
								TreasureChestPicture.localRotation = mark;

								mark = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 18f ) * 4f;
								TreasureChestPicture.localRotation = mark + UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 75f ) * 8f;

								mark = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 50f ) * 10f;
								float mark2 = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 13f ) * 5f;
								TreasureChestPicture.localPositionX = ( mark + mark2 ) * 1.4f;

								mark = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * -43f ) * 10f;
								mark2 = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 17f ) * 5f;
								TreasureChestPicture.localPositionY = ( 52f + mark + mark2 ) * 1.4f;

								// Rattle sound about every 0.05 s while shaking. The clamp keeps a
								// stale large value from delaying it.
								rattlecount -= UnityEngine.Time.deltaTime;
								if ( rattlecount < 0f )
								{
									int roll = TextDataCreator.GetIntRandomRange ( 1, 4 );
									Sfx.instance.Play ( "nut_pickup" + roll );
									rattlecount = 0.05f;
								}
								if ( rattlecount > 0.1f )
								{
									rattlecount = 0.1f;
								}
							}
							else
							{
								TreasureChestPicture.localRotation = 0f;
								TreasureChestPicture.localPositionX = 0f;
								// The rest height 72.8 is 52 × 1.4, the base that the shake and
								// the lid bounce also use.
								TreasureChestPicture.localPositionY = 72.8f;
							}
						}

						// pop the lid, collect the coins/tokens
						if ( popupTimer > 3f )
						{
							TreasureChestPicture.localRotation = 0f;
							TreasureChestPicture.localPositionX = 0f;

							float mark2 = 0f;
							if ( popupTimer < 4f )
							{
								// Lid bounce: the argument runs 2.5 → 0 over one timer unit, and
								// sin × 120 peaks near timer 3.37.
								mark2 = ( 4f - popupTimer ) * 2.5f;
							}
							mark2 = UnityEngine.Mathf.Sin ( mark2 ) * 120f;
							// After timer 4 the sine argument is 0, so the chest rests at 72.8.
							TreasureChestPicture.localPositionY = ( 52f + mark2 ) * 1.4f;

							// Twenty frames with fanfare on odd counts gives ten plays.
							if ( treasureSFXCount > 0 )
							{
								treasureSFXCount--;
								if ( ( treasureSFXCount % 2 ) == 1 )
								{
									Sfx.instance.Play ( "fanfare3" );
								}
							}

							// Picture 1 from timer 3 on.
							TreasureChestPicture.textureIndex = 1;

							// 50 or more means a coin reward, with 20 coin sprites per frame for
							// one timer unit. Smaller rewards are tokens, with at most 20 sprites
							// spawned once.
							if ( bonusreward >= 50 )
							{
								if ( popupTimer < 4f )
								{
									for ( int ii = 0; ii < 20; ii++ )
									{
										Tutorials.comp.GenerateACoin ( 165f, 180f, 0 );
									}
								}
							}
							else
							{
								if ( donetokens == false )
								{
									donetokens = true;

									// Capped at 20 sprites: a 35-token reward still spawns only
									// 20.
									int round = bonusreward;
									if ( round > 20 )
									{
										round = 20;
									}

									for ( int ii = 0; ii < round; ii++ )
									{
										Tutorials.comp.GenerateACoin ( 165f, 180f, 1 );
									}
								}
							}
						}

						if ( popupTimer > 4f )
						{
							Color uu = Color.grey;
							// Bubble alpha rises over half a unit: timer 4.25 gives 0.5.
							float timer = popupTimer - 4f;
							timer *= 2f;
							if ( timer > 1.0f )
							{
								timer = 1.0f;
							}

							uu = TreasureBoxBubble.colour;
							uu.a = timer;
							TreasureBoxBubble.colour = uu;

							uu = TreasureBoxBubbleText1.colour;
							uu.a = timer;
							TreasureBoxBubbleText1.colour = uu;
							TreasureBoxBubbleText2.colour = uu;

							TreasureBoxBubble.hiddenRecursive = false;

							// Set in GOTO_MENU when a rewarded video is ready for a token reward.
							if ( offerrewardedadbonus == true )
							{
								popuptext1.text = string.Empty;
								rewardwatchAdBarPicture.hiddenRecursive = false;
								// The watch-ad button nudges right by up to 15 units and rests on
								// the negative half of the sine.
								float mark = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 8f );
								mark *= 15f;
								if ( mark < 0f )
								{
									mark = 0f;
								}
								// Rests at 238 (170 × 1.4) and reaches 259 at the sine's peak.
								rewardwatchadvertButton.localPositionX = ( 170f + mark ) * 1.4f;
							}

							// updatedRewards guards the grant so it happens exactly once, however
							// many frames pass 4.
							if ( updatedRewards == false )
							{
								if ( bonusreward < 50 )
								{
									// Tokens under 50 and coins otherwise, the same split as the
									// sprites above.
									PlayerProgress.GiveTokens ( bonusreward );
								}
								else
								{
									PlayerProgress.IncreaseCoins ( bonusreward );
									PlayerProgress.SetCoinsShowing ( PlayerProgress.GetCoins () );
									Info.comp.UpDateVCText ();
								}
								updatedRewards = true;
							}
						}

						if ( popupTimer > 5f )
						{
							popupButton[0].hiddenRecursive = false;

							Color uu = popupButton[0].upColour;
							float timer = popupTimer - 5f;
							timer *= 2f;
							if ( timer > 1.0f )
							{
								timer = 1.0f;
							}
							// Continue fades in: timer 5.25 gives alpha 0.5.
							uu.a = timer;
							popupButton[0].upColour = uu;

							uu = popupLabel[0].colour;
							uu.a = timer;
							popupLabel[0].colour = uu;
						}

						break;

					case popupid.DAILY_REWARDS:


						// Idle jiggle for the menu view of the chest; unlike the gift screen there
						// is no opening phase.
						jigglecount += UnityEngine.Time.deltaTime;

						// 5 s jiggle cycle. Motion runs only between 2 and 3.2566 s. 1.2566·20 and
						// 1.2566·30 are multiples of 2π, so the chest ends at rest.
						if ( jigglecount > 5f )
						{
							jigglecount = 0f;
						}

						if ( jigglecount < 0f )
						{
							jigglecount = 0f;
						}

						// markk stays 0 outside the motion window, which also stops the rattle.
						float markk = jigglecount - 2f;
						if ( markk < 0f )
						{
							markk = 0f;
						}
						if ( markk > 1.2566f )
						{
							markk = 0f;
						}

						if ( markk != 0f )
						{
							rattlecount -= UnityEngine.Time.deltaTime;
							if ( rattlecount < 0f )
							{
								int roll = TextDataCreator.GetIntRandomRange ( 1, 4 );
								Sfx.instance.Play ( "nut_pickup" + roll );
								roll = TextDataCreator.GetIntRandomRange ( 1, 10 );
								rattlecount = 0.1f + ( (float)roll / 100f );
							}
							if ( rattlecount > 0.3f )
							{
								rattlecount = 0.3f;
							}
						}

						// Example: markk 0.0785 gives sin 1.57 ≈ 1, a 10-unit tilt.
						float qf = UnityEngine.Mathf.Sin ( markk * 20f );
						qf *= 10f;
						TreasureChestPicture.localRotation = qf;

						qf = UnityEngine.Mathf.Sin ( markk * 30f );
						qf *= 20f;
						if ( qf < 0f )
						{
							qf = 0f;
						}
						// Lifts the chest by at most 20; the gift screen multiplies the same lift
						// by 1.4.
						TreasureChestPicture.localPositionY = qf;
						break;


					case popupid.GIVE_DAILY_REWARDS:

						// Zero means the gift is unopened and idles with the jiggle. Any other
						// value is the open-animation clock.
						if ( rewardjigglestatus == 0f )
						{
							jigglecount += UnityEngine.Time.deltaTime;

							if ( jigglecount > 5f )
							{
								jigglecount = 0f;
							}

							if ( jigglecount < 0f )
							{
								jigglecount = 0f;
							}

							float mark = jigglecount - 2f;
							if ( mark < 0f )
							{
								mark = 0f;
							}
							if ( mark > 1.2566f )
							{
								mark = 0f;
							}

							if ( mark != 0f )
							{
								rattlecount -= UnityEngine.Time.deltaTime;
								if ( rattlecount < 0f )
								{
									int roll = TextDataCreator.GetIntRandomRange ( 1, 4 );
									Sfx.instance.Play ( "nut_pickup" + roll );
									roll = TextDataCreator.GetIntRandomRange ( 1, 10 );
									rattlecount = 0.1f + ( (float)roll / 100f );
								}
								if ( rattlecount > 0.3f )
								{
									rattlecount = 0.3f;
								}
							}

							float qq = UnityEngine.Mathf.Sin ( mark * 20f );
							qq *= 10f;
							TreasureChestPicture.localRotation = qq;

							qq = UnityEngine.Mathf.Sin ( mark * 30f );
							qq *= 20f;
							if ( qq < 0f )
							{
								qq = 0f;
							}
							TreasureChestPicture.localPositionY = qq * 1.4f;
						}
						else
						{
							// Seconds since opening: the chest shakes below 2, bounces its lid
							// below 3 and sets up continue after that.
							rewardjigglestatus += UnityEngine.Time.deltaTime;
							if ( rewardjigglestatus < 2f )
							{
								rattlecount -= UnityEngine.Time.deltaTime;
								if ( rattlecount < 0f )
								{
									int roll = TextDataCreator.GetIntRandomRange ( 1, 4 );
									Sfx.instance.Play ( "nut_pickup" + roll );
									roll = TextDataCreator.GetIntRandomRange ( 1, 10 );
									// A faster rattle than the idle one: 0.05 plus roll / 200.
									rattlecount = 0.05f + ( (float)roll / 200f );
								}
								if ( rattlecount > 0.3f )
								{
									rattlecount = 0.3f;
								}

								float qq = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 55f ) * 8f;
								TreasureChestPicture.localRotation = qq;

								qq = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 13f ) * 4f;
								TreasureChestPicture.localRotation = qq + UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 55f ) * 8f;

								qq = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 50f ) * 10f;
								float mark2 = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 13f ) * 5f;
								TreasureChestPicture.localPositionX = ( qq + mark2 ) * 1.4f;

								qq = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * -43f ) * 10f;
								mark2 = UnityEngine.Mathf.Sin ( UnityEngine.Time.time * 17f ) * 5f;
								TreasureChestPicture.localPositionY = ( qq + mark2 ) * 1.4f;

								// Held false through the shake, so the grant runs on the first lid
								// frame.
								donetokens = false;
							}
							else
							{
								float mark2 = 0f;
								if ( rewardjigglestatus < 3f )
								{
									// The same bounce as the reward screen, one unit earlier,
									// peaking near 2.37.
									mark2 = ( 3f - rewardjigglestatus ) * 2.5f;
									mark2 = UnityEngine.Mathf.Sin ( mark2 ) * 120f;

									// The choice is recomputed on every lid frame, but the bubble
									// text and the grant run only once, under donetokens.
									int tokensheld = PlayerProgress.GetTokens ();
									// The gift is tokens while the player holds fewer than 60,
									// otherwise coins.
									if ( tokensheld < 60 )
									{
										bonusreward = giftboxtokensreward;
									}
									else
									{
										bonusreward = giftboxcoinsreward;
									}

									if ( bonusreward >= 50 )
									{
										// donetokens makes the grant happen once, on the first
										// frame of the lid phase.
										if ( donetokens == false )
										{
											donetokens = true;
											TreasureBoxBubbleText1.text = string.Empty + bonusreward;
											PlayerProgress.IncreaseCoins ( bonusreward );
											PlayerProgress.SetCoinsShowing ( PlayerProgress.GetCoins () );
											Info.comp.UpDateVCText ();
											TreasureBoxBubbleText2.text = Dravevia.TextHandler.GetString("coinsMess");
											TreasureBoxBubble.colour = Color.yellow;
											for ( int ii = 0; ii < 20; ii++ )
											{
												Tutorials.comp.GenerateACoin ( 165f, 180f, 0 );
											}
										}
									}
									else
									{
										if ( donetokens == false )
										{
											donetokens = true;
											TreasureBoxBubbleText1.text = string.Empty + bonusreward;

											if ( bonusreward == 1 )
											{
												TreasureBoxBubbleText2.text = Dravevia.TextHandler.GetString("tokenMess");
											}
											else
											{
												TreasureBoxBubbleText2.text = Dravevia.TextHandler.GetString("tokensMess");
											}
											TreasureBoxBubble.colour = Color.green;
											PlayerProgress.GiveTokens ( bonusreward );

											// Tops tokens up to at least bonus + max regen tokens.
											if ( ( PlayerProgress.GetTokens () ) < ( bonusreward + PlayerProgress.getMaxRegenTokens () ) )
											{
												// Example: bonus 5, max regen 10 and 12 held after
												// the gift gives 3 more, for 15 in all.
												PlayerProgress.GiveTokens ( bonusreward + PlayerProgress.getMaxRegenTokens () - PlayerProgress.GetTokens () );
											}
											int round = bonusreward;
											if ( round > 20 )
											{
												round = 20;
											}

											for ( int ii = 0; ii < round; ii++ )
											{
												Tutorials.comp.GenerateACoin ( 165f, 180f, 1 );
											}
										}
									}
								}
								else if ( rewardjigglestatus < 10f )
								{
									// Jumping to 10 makes the continue setup run only once.
									rewardjigglestatus = 10f;

									TreasureBoxBubble.hiddenRecursive = false;
									popupButton[0].hiddenRecursive = false;
									popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
									popuptext1.text = Dravevia.TextHandler.GetString("MJplayeverydayMess");
									popuptext1.hidden = false;
									popuptext1.scale = new Vector2( 0.665f,0.665f);
									if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
									{
										popuptext1.scale = new Vector2( 0.56f,0.56f);
									}
									popuptext1.localPositionY = 347.2f;

								}
								// mark2 stays 0 after 3, so the chest rests at 0.
								TreasureChestPicture.localPositionY = mark2 * 1.4f;
								TreasureChestPicture.localRotation = 0f;
								TreasureChestPicture.textureIndex = 3;
							}
						}
						break;


					case popupid.THEMED_SECTION_BEATEN:
						break;


					case popupid.QUEST_BEATEN:

						// Adds to the common increment, so this screen's timer runs at 1.5x.
						popupTimer += UnityEngine.Time.deltaTime / 2f;

						// LastQuestBeaten mod 3 picks the row that pulses below.
						int questtodelete = PlayerProgress.LastQuestBeaten;

						gBeatenGroup = false;
						bool allbeaten = false;
						if ( !Quests.comp.hasPlayerBeatenQuestInSlot ( 0 ) && !Quests.comp.hasPlayerBeatenQuestInSlot ( 1 ) && !Quests.comp.hasPlayerBeatenQuestInSlot ( 2 ) )
						{
							allbeaten = true;
							gBeatenGroup = true;
							// Everything in the group is beaten. questGroup is set one below the
							// first incomplete group, so it names the group just finished for the
							// reward.
							questGroup = Quests.comp.findFirstNonCompleteQuestGroup ();
							// Example: a first incomplete group of 4 gives questGroup 3.
							questGroup--;
						}

						float timeratstart = 1.0f;

						if ( allbeaten )
						{
							// A cleared group runs a longer sequence (about 11 timer units) before
							// continue appears.
							timeratstart = 11.0f;
						}

						// The rows keep being redrawn until one unit past timeratstart, for
						// example up to 12 for a cleared group.
						if ( popupTimer < timeratstart + 1f )
						{
							popuptext3.hiddenRecursive = false;
							popuptext3.text = Dravevia.TextHandler.GetString("currentquestsMess");
							popuptext3.localPositionY = 154f;

							// Triangle pulse for the slot just beaten. timer × 40 masked to 0–31
							// and folded to 0–15 gives alpha 0.3–0.925 over 0.8 timer units.
							float mark = popupTimer * 40f;
							int mark2 = (int)mark;
							mark2 &= 31;
							if ( mark2 > 15 )
							{
								mark2 = 31 - mark2;
							}
							mark = mark2;
							mark /= 24f;
							mark += 0.3f;
							float pulsealpha = mark;

							quest1background.hiddenRecursive = false;

							string s = Quests.comp.findNameofValidQuestforSlotNum ( 0, false, allbeaten );
							quest1Label.text = s;

							if ( Quests.comp.hasPlayerBeatenQuestInSlot ( 0 ) || allbeaten )
							{
								quest1Label.colour = highScoreColor;
								quest1background.locked = true;
								quest1Label2.text = Dravevia.TextHandler.GetString("completeMess");
								quest1Label2.colour = highScoreColor;
							}
							else
							{
								quest1Label.colour = Color.white;
								quest1background.locked = false;
								quest1Label2.text = GetSkipQuestString ();
								quest1Label2.colour = Grid.popuptextcol;
							}

							Color xxx = quest1background.upColour;
							// Row 0 pulses when the beaten quest's number is a multiple of 3; the
							// other rows keep alpha 1.
							if ( ( questtodelete % 3 ) == 0 )
							{
								xxx.a = pulsealpha;
							}
							else
							{
								xxx.a = 1.0f;
							}

							quest1background.lockedColour = xxx;

							quest2background.hiddenRecursive = false;
							s = Quests.comp.findNameofValidQuestforSlotNum ( 1, false, allbeaten );
							quest2Label.text = s;
							if ( Quests.comp.hasPlayerBeatenQuestInSlot ( 1 ) || allbeaten )
							{
								quest2Label.colour = highScoreColor;
								quest2background.locked = true;
								quest2Label2.text = Dravevia.TextHandler.GetString("completeMess");
								quest2Label2.colour = highScoreColor;
							}
							else
							{
								quest2Label.colour = Color.white;
								quest2background.locked = false;
								quest2Label2.text = GetSkipQuestString ();
								quest2Label2.colour = Grid.popuptextcol;
							}

							xxx = quest2background.upColour;
							if ( ( questtodelete % 3 ) == 1 )
							{
								xxx.a = pulsealpha;
							}
							else
							{
								xxx.a = 1.0f;
							}

							quest2background.lockedColour = xxx;

							quest3background.hiddenRecursive = false;
							s = Quests.comp.findNameofValidQuestforSlotNum ( 2, false, allbeaten );
							quest3Label.text = s;

							if ( Quests.comp.hasPlayerBeatenQuestInSlot ( 2 ) || allbeaten )
							{
								quest3Label.colour = highScoreColor;
								quest3background.locked = true;
								quest3Label2.text = Dravevia.TextHandler.GetString("completeMess");
								quest3Label2.colour = highScoreColor;
							}
							else
							{
								quest3Label.colour = Color.white;
								quest3background.locked = false;
								quest3Label2.text = GetSkipQuestString ();
								quest3Label2.colour = Grid.popuptextcol;
							}

							xxx = quest3background.upColour;
							if ( ( questtodelete % 3 ) == 2 )
							{
								xxx.a = pulsealpha;
							}
							else
							{
								xxx.a = 1.0f;
							}

							quest3background.lockedColour = xxx;

							if ( allbeaten )
							{
								// ColumnRowFlag asks for the row check exactly once, when the new
								// quests first show; the third slot clears it.
								if ( popupTimer < 4f )
								{
									// Set on every frame before 4, and cleared by the third row's
									// check once the new quests show from 5.
									ColumnRowFlag = true;
								}

								// Old quests fade out over 0.25 units from 4, then new quests fade
								// in one after another, 0.5 apart, from 5.
								if ( popupTimer > 4f )
								{
									// Fade-out: timer 4.125 gives alpha 0.5.
									float timer = popupTimer - 4f;
									timer *= 4f;
									if ( timer > 1f )
									{
										timer = 1f;
									}

									mark = 1f - timer;

									Color eggs2 = popuptext3.colour;
									eggs2.a = mark;
									popuptext3.colour = eggs2;

									eggs2 = quest1background.lockedColour;
									eggs2.a = mark;
									quest1background.lockedColour = eggs2;

									eggs2 = quest2background.lockedColour;
									eggs2.a = mark;
									quest2background.lockedColour = eggs2;

									eggs2 = quest3background.lockedColour;
									eggs2.a = mark;
									quest3background.lockedColour = eggs2;

									eggs2 = quest1Label.colour;
									eggs2.a = mark;
									quest1Label.colour = eggs2;

									eggs2 = quest2Label.colour;
									eggs2.a = mark;
									quest2Label.colour = eggs2;

									eggs2 = quest3Label.colour;
									eggs2.a = mark;
									quest3Label.colour = eggs2;

									eggs2 = quest1Label2.colour;
									eggs2.a = mark;
									quest1Label2.colour = eggs2;

									eggs2 = quest2Label2.colour;
									eggs2.a = mark;
									quest2Label2.colour = eggs2;

									eggs2 = quest3Label2.colour;
									eggs2.a = mark;
									quest3Label2.colour = eggs2;
								}


								if ( popupTimer > 5f )
								{
									// The new quest names replace the old ones on every frame from
									// 5.
									popuptext3.text = Dravevia.TextHandler.GetString("newquestsMess");
									Color eggs = popuptext3.colour;
									float timer = popupTimer - 5f;
									timer *= 2f;
									if ( timer > 1.0f )
									{
										timer = 1.0f;
									}
									eggs.a = timer;
									popuptext3.colour = eggs;

									quest1background.hiddenRecursive = false;
									quest1background.locked = false;
									string s2 = Quests.comp.findNameofValidQuestforSlotNum ( 0, false, false );

									if ( ColumnRowFlag )
									{
										Quests.comp.checkIfTopBottomOrSideRow ( 0 );
									}

									quest1Label.text = s2;
									quest1Label.colour = Color.white;
									quest1background.locked = false;
									quest1Label2.text = GetSkipQuestString ();
									quest1Label2.colour = Grid.popuptextcol;

									// Row 1 fades in from 5.5, row 2 from 6 and row 3 from 6.5,
									// each over half a unit.
									timer = popupTimer - 5.5f;
									if ( timer < 0f )
									{
										timer = 0f;
									}
									timer *= 2f;
									if ( timer > 1.0f )
									{
										timer = 1.0f;
									}
									eggs = quest1background.upColour;
									eggs.a = timer;
									quest1background.upColour = eggs;

									eggs = quest1Label.colour;
									eggs.a = timer;
									quest1Label.colour = eggs;

									eggs = quest1Label2.colour;
									eggs.a = timer;
									quest1Label2.colour = eggs;

									quest2background.hiddenRecursive = false;
									quest2background.locked = false;

									s2 = Quests.comp.findNameofValidQuestforSlotNum ( 1, false, false );

									if ( ColumnRowFlag )
									{
										Quests.comp.checkIfTopBottomOrSideRow ( 1 );
									}

									quest2Label.text = s2;
									quest2Label.colour = Color.white;
									quest2background.locked = false;
									quest2Label2.text = GetSkipQuestString ();
									quest2Label2.colour = Grid.popuptextcol;

									timer = popupTimer - 6f;
									if ( timer < 0f )
									{
										timer = 0f;
									}
									timer *= 2f;
									if ( timer > 1.0f )
									{
										timer = 1.0f;
									}
									eggs = quest2background.upColour;
									eggs.a = timer;
									quest2background.upColour = eggs;

									eggs = quest2Label.colour;
									eggs.a = timer;
									quest2Label.colour = eggs;

									eggs = quest2Label2.colour;
									eggs.a = timer;
									quest2Label2.colour = eggs;

									quest3background.hiddenRecursive = false;
									quest3background.locked = false;

									s2 = Quests.comp.findNameofValidQuestforSlotNum ( 2, false, false );

									if ( ColumnRowFlag )
									{
										Quests.comp.checkIfTopBottomOrSideRow ( 2 );
										ColumnRowFlag = false;
									}

									quest3Label.text = s2;
									quest3Label.colour = Color.white;
									quest3background.locked = false;
									quest3Label2.text = GetSkipQuestString ();
									quest3Label2.colour = Grid.popuptextcol;

									timer = popupTimer - 6.5f;
									if ( timer < 0f )
									{
										timer = 0f;
									}
									timer *= 2f;
									if ( timer > 1.0f )
									{
										timer = 1.0f;
									}
									eggs = quest3background.upColour;
									eggs.a = timer;
									quest3background.upColour = eggs;

									eggs = quest3Label.colour;
									eggs.a = timer;
									quest3Label.colour = eggs;

									eggs = quest3Label2.colour;
									eggs.a = timer;
									quest3Label2.colour = eggs;

								}

								// The level row fades out from 8 over a quarter unit, before its
								// new text fades in from 9.
								if ( popupTimer > 8f )
								{
									float timer = popupTimer - 8f;
									timer *= 4f;
									if ( timer > 1f )
									{
										timer = 1f;
									}
									mark = 1f - timer;

									Color eggs = statsLabel[7].colour;
									eggs.a = mark;
									statsLabel[7].colour = eggs;

									eggs = statsDataLabel[7].colour;
									eggs.a = mark;
									statsDataLabel[7].colour = eggs;
								}

								if ( popupTimer > 9f )
								{
									statsLabel[7].hiddenRecursive = false;
									statsLabel[7].text = Dravevia.TextHandler.GetString("newlevelMess");

									Color eggs = statsLabel[7].colour;
									float timer = popupTimer - 9f;
									timer *= 2f;
									if ( timer > 1.0f )
									{
										timer = 1.0f;
									}
									eggs.a = timer;
									statsLabel[7].colour = eggs;

									statsDataLabel[7].hiddenRecursive = false;

									// By this point the count includes the new group, so the
									// offset is always 1.
									int questgroupoffset = 1;
									string levelkey = "PCstatuslevel" + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + questgroupoffset ) + "Mess";

									string leveltext = string.Empty + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + questgroupoffset ) + ". " + Dravevia.TextHandler.GetString ( levelkey );

									statsDataLabel[7].text = leveltext;

									eggs = statsDataLabel[7].colour;
									timer = popupTimer - 9.5f;
									if ( timer < 0f )
									{
										timer = 0f;
									}
									timer *= 2f;
									if ( timer > 1.0f )
									{
										timer = 1.0f;
									}
									eggs.a = timer;
									statsDataLabel[7].colour = eggs;
								}


								// From 10 the social buttons show with the quest bonuses, and
								// facebookposttype 1 marks quest posts.
								if ( popupTimer > 10f )
								{
									// Facebook button .
									faceBookButton.hiddenRecursive = false;
									faceBookButton.localPositionY = -371f;
									faceBookButtonText.hidden = false;
									faceBookButtonPicture.hidden = false;
									int numtokensforfp = Dravevia.ConfigHandler.GetInt ( "NumTokensForQuestFacebookPost" );
									faceBookButtonText.text = "+" + numtokensforfp;
									facebookposttype = 1;
									// twitter button .
									twitterButton.hiddenRecursive = false;
									twitterButton.localPositionY = -371f;
									twitterButtonText.hidden = false;
									twitterButtonPicture.hidden = false;
									int numtokensfortweet = Dravevia.ConfigHandler.GetInt ( "NumTokensForQuestTweet" );
									twitterButtonText.text = "+" + numtokensfortweet;
								}
							}
						}

						// Continue fades in over the half-unit right after timeratstart.
						if ( popupTimer > timeratstart && popupTimer < timeratstart + 1f )
						{
							popupButton[0].hiddenRecursive = false;
							popupButton[0].localPositionY = -378f;
							popupButton[0].scale = new Vector2 ( 0.77f,0.84f);
							popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");

							popupLabel[0].scale = new Vector2 ( 0.84f,0.84f);
							popupLabel[0].localPositionY = 42f;

							// Continue takes the same green as the reward screens.
							Color keith = UnityEngine.Color.green;
							keith.r = 0.5921569f;
							keith.g = 0.92941177f;
							keith.b = 0.07058824f;
							float timer = popupTimer - timeratstart;
							timer *= 2f;
							if ( timer > 1.0f )
							{
								timer = 1.0f;
							}
							keith.a = timer;
							popupButton[0].upColour = keith;

							keith = popupLabel[0].colour;
							keith.a = timer;
							popupLabel[0].colour = keith;
						}


						// From timeratstart + 1 the rows take touches, unless the confirm page is
						// up.
						if ( popupTimer >= timeratstart + 1f )
						{
							// Quest rows become tappable only when the skip-confirm page isn't
							// open.
							if ( page1Button.hidden == true )
							{
								quest1background.disabled = false;
								quest2background.disabled = false;
								quest3background.disabled = false;

							}

							// Each row's second label shows only while its row does.
							quest1Label2.hidden = false;
							quest2Label2.hidden = false;
							quest3Label2.hidden = false;

							if ( quest1background.hidden == true )
							{
								quest1Label2.hidden = true;
							}
							if ( quest2background.hidden == true )
							{
								quest2Label2.hidden = true;
							}
							if ( quest3background.hidden == true )
							{
								quest3Label2.hidden = true;
							}
						}
						else
						{
							// Before that the rows are disabled, and only completed rows show
							// their labels.
							quest1background.disabled = true;
							quest2background.disabled = true;
							quest3background.disabled = true;

							quest1Label2.hidden = true;
							quest2Label2.hidden = true;
							quest3Label2.hidden = true;

							if ( quest1background.hidden == false && quest1background.locked == true )
							{
								quest1Label2.hidden = false;
							}
							if ( quest2background.hidden == false && quest2background.locked == true )
							{
								quest2Label2.hidden = false;
							}
							if ( quest3background.hidden == false && quest3background.locked == true )
							{
								quest3Label2.hidden = false;
							}
						}


						break;


					// No per-frame work for the coin store.
					case popupid.STORE_COINS:
						break;
				}
				break;

			// Hide everything and restore the timer state saved in restartTimerFlag. Resetting to
			// START leaves the next dequeue clean.
			case popupstatus.DISMISS_POPUP:

				restoreDisabledButtons ();

				popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				// With doingPopup false, the next call can dequeue another popup.
				doingPopup = false;
				popupStatus = popupstatus.START;

				// updateTimeFlag takes whatever restartTimerFlag held, and that is then cleared
				// for the next popup.
				Example.comp.updateTimeFlag = restartTimerFlag;
				restartTimerFlag = false;

				break;

			// Builds the screen on top of popupMenuArray. Every case sets popupID to that entry
			// and goes to WAITING_FOR_INPUT, unless it pushes another screen.
			case popupstatus.GOTO_MENU:

				// The stack top picks what is built; an id with no case here leaves popupStatus
				// unchanged.
				switch ( popupMenuArray[popupMenuArrayIndex] )
				{

					case popupid.CHALLENGE_BEGIN:

						challengePopupSetup ( false );
						break;


					case popupid.SHOW_NEW_TILESET:

						TurnOffEverything ();
						xButton.hidden = false;
						// Back and close both show; the grid is drawn only for players who have
						// tiles.
						backButton.hiddenRecursive = false;

						popupTitle.text = Dravevia.TextHandler.GetString("tilecollectionMess");
						tilesCollectedText.hidden = false;
						int tilesowned = PlayerProgress.GetNumTilesOwned ();
						bool drawtiles = true;

						// A player who has never won a tile and has no extra sets sees a prompt
						// instead of an empty grid.
						if ( ( PlayerProgress.NumExtraTileSets == 0 ) && ( tilesowned == 0 ) )
						{
							tilesCollectedText.text = Dravevia.TextHandler.GetString("play24hourchallengeMess");
							drawtiles = false;
						}
						else
						{
							tilesCollectedText.text = string.Empty + tilesowned + Dravevia.TextHandler.GetString("collectedMess");
							keepplayingchallengeText.hidden = false;
							keepplayingchallengeText.text = Dravevia.TextHandler.GetString("keeplayingMess");
						}

						if ( drawtiles )
						{
							//make boxes
							float SquareSpacing = 0.5f;
							// The same grid as the gatcha fade-in, drawn at once, with owned tiles
							// opaque and the rest at 0.25.
							float xoffset = 370f * SquareSpacing;
							float yoffset = -135f;

							float x = -800f * SquareSpacing + xoffset;
							float y = 840f * SquareSpacing + yoffset;

							Color jj = Color.white;

							for ( int jei = 0; jei < 144; jei++ )
							{
								if ( ( jei % 16 ) == 0 )
								{
									x = -800f * SquareSpacing + xoffset;
									y -= 140f * SquareSpacing;
								}

								FrontEnd.comp.mahjongtilespanel[jei].gameObject.SetActive ( true );
								Vector3 ll = FrontEnd.comp.mahjongtilespanel[jei].gameObject.transform.localPosition;
								ll.x = x;
								ll.y = y;
								ll.z = 0f;
								FrontEnd.comp.mahjongtilespanel[jei].gameObject.transform.localPosition = ll;

								x += 100f * SquareSpacing;

								Vector2 xy = FrontEnd.comp.mahjongtilesSpritesSize[0];
								xy.x *= SquareSpacing;
								xy.y *= SquareSpacing;

								FrontEnd.comp.mahjongtilespanel[jei].size = xy;
								FrontEnd.comp.mahjongtilespanel[jei].UpdateMeshVertices ();

								jj.a = 0.25f;
								Color jjhh = FrontEnd.comp.mahjongtilespanel[jei].color;
								jjhh.a = 0.25f;

								if ( PlayerProgress.GetTilesetOwned ( jei ) )
								{
									jj.a = 1f;
									jjhh.a = 1f;
								}

								FrontEnd.comp.mahjongtilespanel[jei].vertcolors[0] = jj;
								FrontEnd.comp.mahjongtilespanel[jei].vertcolors[1] = jj;
								FrontEnd.comp.mahjongtilespanel[jei].vertcolors[2] = jj;
								FrontEnd.comp.mahjongtilespanel[jei].vertcolors[3] = jj;

								FrontEnd.comp.mahjongtilespanel[jei].UpdateMeshFourColors ();

								FrontEnd.comp.mahjongtilespanel[jei].color = jjhh;
							}
						}

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.FLURRY_ADS_ERROR:

						// Shows the container again in case an ad screen hid it.
						popupContainer.hiddenRecursive = false;

						TurnOffEverything ();
						xButton.hidden = false;
						backButton.hiddenRecursive = false;

						popuptext2.hiddenRecursive = false;
						popuptext2.text = Dravevia.TextHandler.GetString("nothingtowatchMess");
						popuptext2.localPositionY = 308f;

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;

					case popupid.FLURRY_ADS_NOT_AVAILABLE:

						TurnOffEverything ();
						xButton.hidden = false;
						backButton.hiddenRecursive = false;

						popuptext2.hiddenRecursive = false;
						popuptext2.text = Dravevia.TextHandler.GetString("nothingtowatchMess");
						popuptext2.localPositionY = 308f;

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;

					case popupid.USED_UP_FLURRY_ADS:

						TurnOffEverything ();
						xButton.hidden = false;
						backButton.hiddenRecursive = false;

						popuptext2.hiddenRecursive = false;

						string allowanceText = Dravevia.TextHandler.GetString("todaysallowance1Mess");
						// Example: a daily limit of 3 reads todaysallowance1Mess 3
						// todaysallowance2Mess.
						allowanceText = allowanceText + " " + Dravevia.ConfigHandler.GetInt ( "MaxWatchableAdvertsForFreeTokenPerDay" ) + " ";
						allowanceText += Dravevia.TextHandler.GetString("todaysallowance2Mess");
						popuptext2.text = allowanceText;
						popuptext2.localPositionY = 308f;
						popuptext2.scale = new Vector2 ( 0.84f,0.84f);

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.FREE_TOKEN:

						// Button 0 is locked as a display row, with price picture 1 in place of
						// the price text.
						popupContainer.hiddenRecursive = false;

						TurnOffEverything ();
						backButton.hidden = false;

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						popupTitle.text = Dravevia.TextHandler.GetString("tokensMess");
						popupButton[0].localPositionY = 266f;
						popupButton[0].hiddenRecursive = false;
						popupLabel2[0].hiddenRecursive = false;
						popupButton[0].locked = true;
						popupLabel[0].scale = new Vector2 ( 0.7f,0.7f);
						popupLabel[0].text = Dravevia.TextHandler.GetString("youreceiveMess");
						popupLabel2[0].text = Dravevia.TextHandler.GetString("freetokenMess");
						popupLabel2[0].scale = new Vector2 ( 0.518f,0.518f);
						priceLabelPicture[0].textureIndex = 1;
						priceLabelPicture[0].localPositionY = 266f;
						priceLabelPicture[0].hiddenRecursive = false;
						priceLabelText[0].hidden = true;
						break;

					case popupid.MORE_GAMES:

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_MORE_GAMES_CLICKED );

						// Hidden while more-games shows; WAITING_FOR_INPUT pops back to the pause
						// screen once the completion flag is set.
						popupContainer.hiddenRecursive = true;
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						// Cleared before showing, so a stale true cannot pop back at once.
						Example.comp.showingCBMoreAppsCompletedFlag = false;
						if ( PlayerProgress.MoreGamesChartboost == 1 )
						{
							CBManager.system.ShowMoreApps ( Example.comp.onShowingCBMoreAppsCompleted );
						}
						else
						{
							MoreGames.Show();
						}
						break;


					case popupid.SHOWING_ADVERT:
						popupContainer.hiddenRecursive = true;
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						// The same hiding for the video; the completion flag is cleared first and
						// then polled in WAITING_FOR_INPUT.
						Example.comp.advertTime = 2f;

						Example.comp.showingFAAFullscreenCompletedFlag = false;
						Popup2.comp.playVideoForChallenge = false;
						VideoAdCascade.instance.ShowAVideoAd ( Main.coinsstorerewardedad );
						break;


					case popupid.PRE_STORE_COINS:
					case popupid.PRE_STORE_TOKENS:

						// A wait screen with close but no back; WAITING_FOR_INPUT swaps it for the
						// store once tryProductsAgain is true.
						TurnOffEverything ();
						xButton.hiddenRecursive = false;
						backButton.hiddenRecursive = true;
						popupTitle.hiddenRecursive = false;
						if ( popupMenuArray[popupMenuArrayIndex] == popupid.PRE_STORE_COINS )
						{
							popupTitle.text = Dravevia.TextHandler.GetString("coinsMess");
						}
						if ( popupMenuArray[popupMenuArrayIndex] == popupid.PRE_STORE_TOKENS )
						{
							popupTitle.text = Dravevia.TextHandler.GetString("tokensMess");
						}
						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 280f;
						popuptext1.text = Dravevia.TextHandler.GetString("pleasewaitMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						break;

					case popupid.PURCHASE_RESTORE_SUCCESS:

						TurnOffEverything ();
						// Back shows only when this screen is not the stack root.
						backButton.hidden = popupMenuArrayIndex == 0;
						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 280f;
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						// Zero restored items shows a nothing-to-restore message instead of the
						// list.
						if ( numPurchasesRestored == 0 )
						{
							popuptext1.text = Dravevia.TextHandler.GetString("nopurchasestorestoreMess");
						}
						else
						{
							popuptext1.text = Dravevia.TextHandler.GetString("yourestoredMess");

							for ( int ii = 0; ii < numPurchasesRestored; ii++ )
							{
								// Restored items stack 122 apart, scaled by 1.4: 56, then −114.8.
								popupButton[ii].localPositionY = ( 40 - ii * 122 ) * 1.4f;
								popupButton[ii].hiddenRecursive = false;
								popupLabel2[ii].hiddenRecursive = false;
								popupButton[ii].locked = true;
								popupLabel[ii].scale = new Vector2 ( 0.7f,0.7f);

								// Each product id gives name keys: 0 for the title and 1 for the
								// subtitle.
								string kk = Exchange.comp.getNameStringFromProductID ( restoreNameStringID[ii], 0 );
								popupLabel[ii].text = Dravevia.TextHandler.GetString ( kk );

								kk = Exchange.comp.getNameStringFromProductID ( restoreNameStringID[ii], 1 );
								popupLabel2[ii].text = Dravevia.TextHandler.GetString ( kk );

								popupLabel2[ii].scale = new Vector2 ( 0.518f,0.518f);

								priceLabelPicture[ii].hiddenRecursive = false;

								popupButton[ii].locked = true;

								priceLabelPicture[ii].textureIndex = 1;
								priceLabelPicture[ii].localPositionY = ( 40 - ii * 122 ) * 1.4f;
								priceLabelText[ii].hidden = true;

							}
						}
						break;

					case popupid.PURCHASE_COINS_SUCCESS:

						// Packs 0 to 4 map to analytics items 1 to 5 and purchase ids CoinsPack1
						// to CoinsPack5.
						if ( whichCoinPack == 0 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_COINS_PURCHASED_ITEM1 );
							PurchaseID = "CoinsPack1";
						}
						if ( whichCoinPack == 1 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_COINS_PURCHASED_ITEM2 );
							PurchaseID = "CoinsPack2";
						}
						if ( whichCoinPack == 2 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_COINS_PURCHASED_ITEM3 );
							PurchaseID = "CoinsPack3";
						}
						if ( whichCoinPack == 3 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_COINS_PURCHASED_ITEM4 );
							PurchaseID = "CoinsPack4";
						}
						if ( whichCoinPack == 4 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_COINS_PURCHASED_ITEM5 );
							PurchaseID = "CoinsPack5";
						}

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_PURCHASE_MADE );

						TurnOffEverything ();
						backButton.hidden = false;
						popuptext1.hiddenRecursive = false;
						popuptext1.text = Dravevia.TextHandler.GetString("youpurchasedMess");
						popuptext1.localPositionY = 308f;
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						popupButton[0].localPositionY = 56f;
						popupButton[0].hiddenRecursive = false;
						popupLabel2[0].hiddenRecursive = false;
						popupButton[0].locked = true;
						popupLabel[0].scale = new Vector2 ( 0.7f,0.7f);

						popupLabel[0].text = Dravevia.TextHandler.GetString ( Exchange.comp.GetItemNameForCoinNumber ( whichCoinPack, 0 ) );

						int packAmount = Exchange.comp.GetBaseAmountForCoinsPackNumber ( whichCoinPack );
						int packExtra = Exchange.comp.GetExtraFreeForCoinsPackNumber ( whichCoinPack );
						popupLabel2[0].hiddenRecursive = false;

						// Base plus extra: 200 + 50 shows 250 coinsMess.
						popupLabel2[0].text = string.Empty + ( packAmount + packExtra ) + " " + Dravevia.TextHandler.GetString("coinsMess");
						popupLabel2[0].scale = new Vector2 ( 0.518f,0.518f);

						purchasedtier = Exchange.comp.GetIntegerPriceTierForCoinsPackNumber ( whichCoinPack );

						// Tier 1 packs are excluded from sale and offer bonuses. Others show
						// amount + amount·percent / 100, truncated; for example, 250 at 30% gives
						// 325.
						if ( purchasedtier != 1 )
						{
							if ( Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreCoinsOnSpecialOffer () )
							{
								int bonuscoins = ( packAmount + packExtra ) * Exchange.comp.GetCoinsBonusPercentage () / 100;
								popupLabel2[0].text = string.Empty + ( packAmount + packExtra + bonuscoins ) + " " + Dravevia.TextHandler.GetString("coinsMess");
							}
						}

						priceLabelPicture[0].textureIndex = 1;
						priceLabelPicture[0].localPositionY = 56f;

						priceLabelPicture[0].hiddenRecursive = false;
						priceLabelText[0].hidden = true;
						break;

					case popupid.PURCHASE_TOKENS_SUCCESS:

						// Token packs keep their own numbering, TokensPack0 to TokensPack3.
						if ( whichTokenPack == 0 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM0 );
							PurchaseID = "TokensPack0";
						}
						if ( whichTokenPack == 1 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM1 );
							PurchaseID = "TokensPack1";
						}
						if ( whichTokenPack == 2 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM2 );
							PurchaseID = "TokensPack2";
						}
						if ( whichTokenPack == 3 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM3 );
							PurchaseID = "TokensPack3";
						}

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_PURCHASE_MADE );

						TurnOffEverything ();
						backButton.hidden = false;
						popuptext1.hiddenRecursive = false;
						popuptext1.text = Dravevia.TextHandler.GetString("youpurchasedMess");
						popuptext1.localPositionY = 308f;
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						popupButton[0].localPositionY = 56f;
						popupButton[0].hiddenRecursive = false;
						popupLabel2[0].hiddenRecursive = false;
						popupButton[0].locked = true;
						popupLabel[0].scale = new Vector2 ( 0.7f,0.7f);

						popupLabel[0].text = Dravevia.TextHandler.GetString ( Exchange.comp.GetItemNameForTokenNumber ( whichTokenPack, 0 ) );

						packAmount = Exchange.comp.GetBaseAmountForTokensPackNumber ( whichTokenPack );
						packExtra = Exchange.comp.GetExtraFreeForTokensPackNumber ( whichTokenPack );
						popupLabel2[0].hiddenRecursive = false;

						popupLabel2[0].text = string.Empty + ( packAmount + packExtra ) + " " + Dravevia.TextHandler.GetString("tokensMess");
						popupLabel2[0].scale = new Vector2 ( 0.518f,0.518f);

						purchasedtier = Exchange.comp.GetIntegerPriceTierForTokensPackNumber ( whichTokenPack );

						if ( purchasedtier != 1 )
						{
							if ( Exchange.comp.AreTokensOnSale () || Exchange.comp.AreTokensOnSpecialOffer () )
							{
								int bonustokens = ( packAmount + packExtra ) * Exchange.comp.GetTokensBonusPercentage () / 100;
								popupLabel2[0].text = string.Empty + ( packAmount + packExtra + bonustokens ) + " " + Dravevia.TextHandler.GetString("tokensMess");
							}
						}
						priceLabelPicture[0].textureIndex = 1;
						priceLabelPicture[0].localPositionY = 56f;

						priceLabelPicture[0].hiddenRecursive = false;
						priceLabelText[0].hidden = true;
						break;

					case popupid.PURCHASE_CANCELLED:
						// On Amazon builds result messages are skipped and the screen pops
						// straight back.
						if ( !AndroidUtils.isAmazonBuild )
						{
							TurnOffEverything ();
							backButton.hidden = false;
							popuptext1.hiddenRecursive = false;
							popuptext1.text = Dravevia.TextHandler.GetString("purchasecancelledMess");
							popuptext1.localPositionY = 280f;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = popupstatus.WAITING_FOR_INPUT;
						}
						else
						{
							// Pops straight back; no result screen is built.
							processBackButtonPress ();
						}
						break;

					case popupid.PURCHASE_FAIL:
						if ( !AndroidUtils.isAmazonBuild )
						{
							TurnOffEverything ();
							backButton.hidden = false;
							popuptext1.hiddenRecursive = false;
							popuptext1.text = Dravevia.TextHandler.GetString("purchasefailedMess");
							popuptext1.localPositionY = 280f;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = popupstatus.WAITING_FOR_INPUT;
						}
						else
						{
							processBackButtonPress ();
						}
						break;

					case popupid.PURCHASE_RESTORE_FAIL:
						if ( !AndroidUtils.isAmazonBuild )
						{
							TurnOffEverything ();
							backButton.hidden = popupMenuArrayIndex == 0;
							popuptext1.hiddenRecursive = false;
							popuptext1.text = Dravevia.TextHandler.GetString("restorefailedMess");
							popuptext1.localPositionY = 280f;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = popupstatus.WAITING_FOR_INPUT;
						}
						else
						{
							processBackButtonPress ();
						}
						break;

					case popupid.PURCHASE_TOKENS_PROCESSING:
					case popupid.PURCHASE_COINS_PROCESSING:
					case popupid.PURCHASE_SPECIALS_PROCESSING:
					case popupid.PURCHASE_RESTORE_PROCESSING:
						// On Amazon only the state changes; no processing text is shown.
						if ( !AndroidUtils.isAmazonBuild )
						{
							TurnOffEverything ();
							backButton.hidden = true;
							xButton.hidden = true;
							popuptext1.hiddenRecursive = false;
							if ( popupMenuArray[popupMenuArrayIndex] == popupid.PURCHASE_RESTORE_PROCESSING )
							{
								popuptext1.text = Dravevia.TextHandler.GetString("purchasingrestoreMess");
							}
							else
							{
								popuptext1.text = Dravevia.TextHandler.GetString("purchasingitemMess");
							}
							popuptext1.localPositionY = 280f;
						}
						// Status moves on in every build, so WAITING_FOR_INPUT polls for the
						// result.
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.SHOW_SECTION_REWARD:
					case popupid.SHOW_QUEST_REWARD:

						Info.comp.tophudonoffaim = 1f;

						TurnOffEverything ();
						Grid.comp.suppressChartboostThisTime = false;

						popupbackground.hidden = false;
						xButton.hiddenRecursive = true;
						// Continue starts hidden; WAITING_FOR_INPUT shows it and fades it in after
						// timer 5.
						popupButton[0].localPositionY = -378f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
						popupButton[0].hiddenRecursive = true;
						popupButton[0].scale = new Vector2 ( 1.19f,1.19f);
						popupLabel[0].scale = new Vector2 ( 1.05f,1.05f);
						popupLabel[0].localPositionY = 56f;

						Color uu2 = Color.green;
						uu2.r = 0.5921569f;
						uu2.g = 0.92941177f;
						uu2.b = 0.07058824f;
						popupButton[0].upColour = uu2;

						popupTitle.scale = new Vector2 ( 0.98f,0.98f);

						int bonusreward = 0;
						if ( popupMenuArray[popupMenuArrayIndex] == popupid.SHOW_SECTION_REWARD )
						{
							bonusreward = TextDataCreator.comp.getSectionReward ( PlayerProgress.GetLastThemedPuzzleCompleted () );

							//-----title----
							popupTitle.text = Dravevia.TextHandler.GetString("sectionrewardMess");
							popuptext1.text = Dravevia.TextHandler.GetString("sectionreward2Mess");

							popupTitle.scale = new Vector2 ( 0.84f,0.84f);
							popuptext1.scale = new Vector2 ( 0.532f,0.532f);

							if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
							{
								popupTitle.scale = new Vector2 ( 0.7f,0.7f);
							}
						}
						else
						{
							bonusreward = TextDataCreator.comp.getQuestReward ( questGroup );
							popupTitle.text = Dravevia.TextHandler.GetString("questrewardMess");
							popuptext1.text = Dravevia.TextHandler.GetString("questreward2Mess");
							popuptext1.scale = new Vector2 ( 0.532f,0.532f);
						}

						// Reset on each build; only the test below turns it on.
						offerrewardedadbonus = false;

						// A bonus-video offer is made only for token rewards, when a reward amount
						// is configured and an ad is ready.
						if ( ( bonusreward < 50 ) && ( PlayerProgress.GetRewardScreenRewardTokens () > 0 ) )
						{
							if ( VideoAdCascade.instance.IsAVideoAdAvailable () == true )
							{
								string offertext = Dravevia.TextHandler.GetString("watchadextraMess");
								// The offer amount is kept on Main alongside the offer text.
								Main.rewardscreenrewardedadTokensToGive = PlayerProgress.GetRewardScreenRewardTokens ();
								offertext = offertext + " " + Main.rewardscreenrewardedadTokensToGive;
								offertext += Dravevia.TextHandler.GetString("extrafreetokensMess");

								rewardwatchadvertText.text = offertext;
								offerrewardedadbonus = true;
							}
						}

						popupTitle.localPositionY = 448f;
						popupTitle.hiddenRecursive = false;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = -182f;

						// Coin rewards are yellow and token rewards green, the same split at 50
						// that WAITING_FOR_INPUT uses.
						if ( bonusreward >= 50 )
						{
							TreasureBoxBubbleText1.text = string.Empty + bonusreward;
							string t = Dravevia.TextHandler.GetString("coinsMess");

							// The coin doubler is shown as x2 in the bubble text.
							if ( PlayerProgress.GetCoinDoubler () == 1 )
							{
								t += " x2";
							}

							TreasureBoxBubbleText2.text = t;
							TreasureBoxBubble.colour = Color.yellow;
						}
						else
						{
							TreasureBoxBubbleText1.text = string.Empty + bonusreward;

							if ( bonusreward == 1 )
							{
								TreasureBoxBubbleText2.text = Dravevia.TextHandler.GetString("tokenMess");
							}
							else
							{
								TreasureBoxBubbleText2.text = Dravevia.TextHandler.GetString("tokensMess");
							}
							TreasureBoxBubble.colour = Color.green;
						}


						// Cleared so that WAITING_FOR_INPUT grants this reward once.
						updatedRewards = false;

						popupID = popupMenuArray[popupMenuArrayIndex];

						TreasureChestPicture.hiddenRecursive = false;
						rewardwatchAdBarPicture.hiddenRecursive = true;
						TreasureBoxBubble.hiddenRecursive = true;
						TreasureChestPicture.textureIndex = 0;
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						// The timer restarts so the chest sequence begins at 0.
						popupTimer = 0f;
						break;



					// Rebuild of the pause screen on return from child screens; unlike START it
					// pushes nothing onto the stack.
					case popupid.MAIN_GAME_PAUSE:

						questMenuItemContainer.hiddenRecursive = true;

						backButton.hidden = true;

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[1].hiddenRecursive = false;
						popupButton[2].hiddenRecursive = false;
						popupButton[3].hiddenRecursive = false;
						popupButton[5].hiddenRecursive = false;
						popupButton[6].hiddenRecursive = false;

						// The same rows as START: 266, 106.4, -53.2, -212.8 and -372.4.
						for ( i = 0; i < 5; i++ )
						{
							popupButton[i].localPositionY = ( 190 - 114 * i ) * 1.4f;
						}

						popupButton[5].localPositionY = -372.4f;
						popupButton[6].localPositionY = -372.4f;

						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");
						popupLabel[1].text = Dravevia.TextHandler.GetString("progressMess");
						popupLabel[2].text = Dravevia.TextHandler.GetString("helpshiftMess");
						popupLabel[3].text = Dravevia.TextHandler.GetString("settingsMess");
						popupLabel[5].text = Dravevia.TextHandler.GetString("moreMess");
						popupLabel[6].text = Dravevia.TextHandler.GetString("moregamesMess");

						popupTitle.text = Dravevia.TextHandler.GetString("pauseMess");

						if ( AndroidUtils.isAmazonBuild && SocialGamingManager.system.IsAvailable () )
						{
							iosAchievement.hiddenRecursive = false;
						}

						if ( Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale () )
						{
							saleLabelPicture[0].hiddenRecursive = false;
							saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
							saleLabelText[0].text = Dravevia.TextHandler.GetString("saleMess");
						}
						if ( Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer () )
						{
							saleLabelPicture[0].hiddenRecursive = false;
							saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
							saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY = 42f;
						}

						popupButton[8].hiddenRecursive = false;
						popupButton[9].hiddenRecursive = false;

						popupButton[3].hiddenRecursive = true;

						popupLabel[8].text = Dravevia.TextHandler.GetString("settingsMess");
						popupLabel[9].text = Dravevia.TextHandler.GetString("mainmenuMess");

						Vector2 vv;
						vv.x = 0.63f;
						vv.y = 0.63f;

						popupLabel[5].scale = vv;
						popupLabel[6].scale = vv;
						popupLabel[8].scale = vv;
						popupLabel[9].scale = vv;
						popupLabel[5].localPositionY = 33.6f;
						popupLabel[6].localPositionY = 33.6f;
						popupLabel[8].localPositionY = 33.6f;
						popupLabel[9].localPositionY = 33.6f;

						if ( ( Example.GetLanguageEnum() == Example.lang.FRENCH ) || ( Example.GetLanguageEnum() == Example.lang.ITALIAN ) || ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE ) || ( Example.GetLanguageEnum() == Example.lang.SPANISH ) )
						{
							popupLabel[9].localPositionY = 58.8f;
						}

						PauseIconStore.hiddenRecursive = false;
						PauseIconStore.localPositionY = popupButton[0].localPositionY;
						PauseIconProgress.hiddenRecursive = false;
						PauseIconProgress.localPositionY = popupButton[1].localPositionY;
						PauseIconDailyRewards.hiddenRecursive = false;
						PauseIconDailyRewards.localPositionY = popupButton[2].localPositionY;

						popuphelpexclamation.hidden = true;
						if ( Common.HS.Instance.GetLocalUnreadNotificationCount () > 0 )
						{
							popuphelpexclamation.hidden = false;
						}
						popuphelpexclamation.localPositionY = popupButton[2].localPositionY;


						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.STORE_MENU:

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_STORE_MENU_CLICKED );

						// Hidden when the store was opened from the store button, leaving close as
						// the way out.
						backButton.hidden = fromstorebutton;
						TurnOffEverything ();
						if ( PlayerProgress.GetNoAdverts () == 0 )
						{
							noadvertsPicture.hiddenRecursive = false;
						}

						coinsButton.hiddenRecursive = false;
						tokensButton.hiddenRecursive = false;

						coinsbuttonLabel.text = Dravevia.TextHandler.GetString("coinsMess");
						tokensbuttonLabel.text = Dravevia.TextHandler.GetString("tokensMess");

						popupTitle.text = Dravevia.TextHandler.GetString("storeMess");
						popupTitle.hidden = false;
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						// Coin badges go on button 0's row and token badges on button 1's; an
						// offer badge overwrites a sale badge.
						if ( Exchange.comp.AreCoinsOnSale () )
						{
							saleLabelPicture[0].hiddenRecursive = false;
							saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
							saleLabelText[0].text = Dravevia.TextHandler.GetString("saleMess");
						}
						if ( Exchange.comp.AreCoinsOnSpecialOffer () )
						{
							saleLabelPicture[0].hiddenRecursive = false;
							saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
							saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY = 42f;
						}
						if ( Exchange.comp.AreTokensOnSale () )
						{
							saleLabelPicture[1].hiddenRecursive = false;
							saleLabelPicture[1].localPositionY = popupButton[1].localPositionY;
							saleLabelText[1].text = Dravevia.TextHandler.GetString("saleMess");
						}
						if ( Exchange.comp.AreTokensOnSpecialOffer () )
						{
							saleLabelPicture[1].hiddenRecursive = false;
							saleLabelPicture[1].localPositionY = popupButton[1].localPositionY;
							saleLabelText[1].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[1].localPositionY = 42f;
						}
						break;

					case popupid.STORE_COINS:

						// The coins-menu analytics event fires only outside a challenge.
						if ( Popup2.comp.playingChallengeStatus == 0 )
						{
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_COINS_MENU_CLICKED );
						}

						// With no product list, a request is started and a waiting screen pushed.
						// tryProductsAgain stops this repeating when the retry returns here.
						if ( Example.comp.doWeHaveOurProducts () == false && tryProductsAgain == false )
						{
							// A request starts only from NO_PRODUCTS or PRODUCTS_FAIL, so one
							// already running is not repeated.
							if ( ( Example.comp.requestProductsStatus == Example.PRODUCTSStatus.NO_PRODUCTS ) || ( Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL ) )
							{
								Example.comp.doRequestProducts ();
							}
							if ( Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS )
							{
								popupMenuArrayIndex++;
								popupMenuArray[popupMenuArrayIndex] = popupid.PRE_STORE_COINS;
								popupStatus = popupstatus.GOTO_MENU;
								// Leaves the case at once; the pre-store screen is built on the
								// next call.
								break;
							}
						}
						TurnOffEverything ();

						if ( popupMenuArrayIndex == 0 )
						{
							backButton.hidden = true;
						}
						else
						{
							backButton.hidden = false;
						}
						popupTitle.hiddenRecursive = false;
						popupTitle.text = Dravevia.TextHandler.GetString("coinsMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						if ( PlayerProgress.GetNoAdverts () == 0 )
						{
							noadvertsPicture.hiddenRecursive = false;
						}

						// Rows at 190.4 and -128.8, or at 156.8 and -148.4 when the no-adverts
						// panel shows.
						float toprowy = 136f;
						float bottomrowy = -92f;
						if ( PlayerProgress.GetNoAdverts () == 0 )
						{
							noadvertsPicture.hiddenRecursive = false;
							toprowy = 112f;
							bottomrowy = -106f;
						}

						comp.storeboxbuttoncontainer[0].localPositionX = -210f;
						comp.storeboxbuttoncontainer[0].localPositionY = toprowy * 1.4f;
						comp.storeboxbuttoncontainer[1].localPositionX = 210f;
						comp.storeboxbuttoncontainer[1].localPositionY = toprowy * 1.4f;
						comp.storeboxbuttoncontainer[2].localPositionX = -210f;
						comp.storeboxbuttoncontainer[2].localPositionY = bottomrowy * 1.4f;
						comp.storeboxbuttoncontainer[3].localPositionX = 210f;
						comp.storeboxbuttoncontainer[3].localPositionY = bottomrowy * 1.4f;

						// With 1 or 3 packs the first is centred on top and the rest fill the
						// lower row.
						if ( ( Exchange.comp.HowManyCoinsItems () == 1 ) || ( Exchange.comp.HowManyCoinsItems () == 3 ) )
						{
							comp.storeboxbuttoncontainer[0].localPositionX = 0f;
							comp.storeboxbuttoncontainer[0].localPositionY = toprowy * 1.4f;
							comp.storeboxbuttoncontainer[1].localPositionX = -210f;
							comp.storeboxbuttoncontainer[1].localPositionY = bottomrowy * 1.4f;
							comp.storeboxbuttoncontainer[2].localPositionX = 210f;
							comp.storeboxbuttoncontainer[2].localPositionY = bottomrowy * 1.4f;
						}
						// One box per coin pack; the token box button inside each is hidden.
						for ( int i5 = 0; i5 < Exchange.comp.HowManyCoinsItems (); i5++ )
						{
							storeboxbuttoncontainer[i5].hiddenRecursive = false;

							tokenstoreboxButton[i5].hidden = true;

							int pricetier = Exchange.comp.GetIntegerPriceTierForCoinsPackNumber ( i5 );

							if ( Example.comp.doWeHaveOurProducts () == false )
							{
								// Without products the buy button is locked, and it is labelled
								// closed further down.
								coinstoreboxButton[i5].locked = true;
							}

							string aa = Exchange.comp.GetItemNameForCoinNumber ( i5, 0 );
							storeboxtitleText[i5].text = Dravevia.TextHandler.GetString ( aa );

							if ( Example.comp.doWeHaveOurProducts () )
							{
								int amount = Exchange.comp.GetBaseAmountForCoinsPackNumber ( i5 );
								int extra = Exchange.comp.GetExtraFreeForCoinsPackNumber ( i5 );

								string bb = string.Empty + amount + " " + Dravevia.TextHandler.GetString("coinsMess");
								if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
								{
									bb = string.Empty + amount;
								}
								if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
								{
									bb = string.Empty + amount;
								}
								if ( Example.GetLanguageEnum() == Example.lang.ITALIAN )
								{
									bb = string.Empty + amount;
								}
								if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
								{
									bb = string.Empty + amount;
								}
								if ( Example.GetLanguageEnum() == Example.lang.RUSSIAN )
								{
									bb = string.Empty + amount;
								}

								string bbhh = string.Empty + ( amount + extra ) + " " + Dravevia.TextHandler.GetString("coinsMess");

								storeboxline1Text[i5].localPositionX = -92.4f;
								strikethrough2[i5].hidden = true;

								// With no extra there is one centred line and no strike-through;
								// otherwise the base amount sits on the left, struck through, with
								// the total beside it.
								if ( extra == 0 )
								{
									bbhh = string.Empty;

									storeboxline1Text[i5].localPositionX = 0f;
									strikethrough[i5].hidden = true;
								}
								else
								{
									strikethrough[i5].hidden = false;
								}

								storeboxline1Text[i5].text = bb;
								storeboxline2Text[i5].text = bbhh;
							}
							else
							{
								storeboxline1Text[i5].text = Dravevia.TextHandler.GetString("unabletoconnectMess");
								storeboxline2Text[i5].text = string.Empty;

								storeboxline1Text[i5].localPositionX = 0f;
								strikethrough[i5].hidden = true;
								strikethrough2[i5].hidden = true;
							}

							string formattedprice = string.Empty;

							aa = Exchange.comp.GetItemIDForCoinsPackNumber ( i5 );

							if ( Example.comp.doWeHaveOurProducts () )
							{
								// A linear search for the product with the pack's id;
								// formattedprice stays empty if none matches.
								for ( int k = 0; k < Exchange.comp.HowManyItems (); k++ )
								{
									Toolbox.Try.CatchArgumentOutOfRangeException<IAP.Product> ( "1", Example.comp.allProducts, k, true );
									if ( aa == Example.comp.allProducts[k].id )
									{
										formattedprice = Example.comp.allProducts[k].formattedPrice;
										break;
									}
								}
							}

							if ( Example.comp.doWeHaveOurProducts () == false )
							{
								storebuybuttonText[i5].text = Dravevia.TextHandler.GetString("closedMess");
							}
							else
							{
								storebuybuttonText[i5].text = formattedprice;
								if ( Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreCoinsOnSpecialOffer () )
								{
									int amount = Exchange.comp.GetBaseAmountForCoinsPackNumber ( i5 ) + Exchange.comp.GetExtraFreeForCoinsPackNumber ( i5 );

									// Tier 1 never takes the bonus. Other tiers add percent
									// truncated by integer division and show the strike-through.
									if ( pricetier != 1 )
									{
										// Example: 400 at 25% adds 100, showing 500 coinsMess and
										// the price.
										amount += amount * Exchange.comp.GetCoinsBonusPercentage () / 100;
										strikethrough2[i5].hidden = false;
									}

									string bb = string.Empty + amount + " " + Dravevia.TextHandler.GetString("coinsMess") + " " + formattedprice;
									storebuybuttonText[i5].text = bb;
								}
							}

							if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
							{
								storebuybuttonText[i5].scale = new Vector2 ( 0.441f,0.441f);
							}
							if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
							{
								storebuybuttonText[i5].scale = new Vector2 ( 0.455f,0.455f);
							}
							if ( Example.GetLanguageEnum() == Example.lang.RUSSIAN )
							{
								storebuybuttonText[i5].scale = new Vector2 ( 0.455f,0.455f);
							}

							storeboxline1Text[i5].localPositionY = 109.2f;

							if ( pricetier == 1 )
							{
								if ( Example.GetLanguageEnum() == Example.lang.FRENCH )
								{
									storeboxline1Text[i5].localPositionY = 67.2f;
								}
							}

							// Tier 10 gets the best-value badge. A sale or offer badge set
							// afterwards replaces it.
							if ( pricetier == 10 )
							{
								saleLabelPicture[i5].hiddenRecursive = false;
								// The best-value badge sits 126 left of and 56 below the box; sale
								// and offer badges sit 70 below.
								saleLabelPicture[i5].localPositionX = storeboxbuttoncontainer[i5].localPositionX - 126f;
								saleLabelPicture[i5].localPositionY = storeboxbuttoncontainer[i5].localPositionY - 56f;
								saleLabelText[i5].text = Dravevia.TextHandler.GetString("bestvalueMess");
								saleLabelText[i5].localPositionY = 42f;
							}

							if ( Exchange.comp.AreCoinsOnSale () && pricetier != 1 )
							{
								saleLabelPicture[i5].hiddenRecursive = false;
								saleLabelPicture[i5].localPositionX = storeboxbuttoncontainer[i5].localPositionX - 126f;
								saleLabelPicture[i5].localPositionY = storeboxbuttoncontainer[i5].localPositionY - 70f;
								saleLabelText[i5].text = Dravevia.TextHandler.GetString("saleMess");
								saleLabelText[i5].localPositionY = 28f;
							}

							if ( Exchange.comp.AreCoinsOnSpecialOffer () && pricetier != 1 )
							{
								saleLabelPicture[i5].hiddenRecursive = false;
								saleLabelPicture[i5].localPositionX = storeboxbuttoncontainer[i5].localPositionX - 126f;
								saleLabelPicture[i5].localPositionY = storeboxbuttoncontainer[i5].localPositionY - 70f;
								saleLabelText[i5].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[i5].localPositionY = 42f;
							}

							int offerrewardedad = 0;
							// The watch-ad button shows when IsAVideoAdAvailableNoTapJoy is true
							// and no coin offer is running.
							if ( VideoAdCascade.instance.IsAVideoAdAvailableNoTapJoy () == true )
							{
								offerrewardedad = 1;
							}
							if ( Exchange.comp.AreCoinsOnSpecialOffer () )
							{
								offerrewardedad = 0;
							}
							// Amazon builds always show the watch-ad button, whatever the ad
							// availability or offer state.
							if ( AndroidUtils.isAmazonBuild )
							{
								offerrewardedad = 1;
							}
							if ( offerrewardedad > 0 )
							{
								watchadvertButton.hiddenRecursive = false;
								watchadvertButton.localPositionX = 0f;

								watchadvertText.text = Dravevia.TextHandler.GetString("watchad100coinsMess");
								watchadvertText.scale = new Vector2 ( 0.56f,0.56f);

								if ( ( Example.GetLanguageEnum() == Example.lang.ITALIAN )
									|| ( Example.GetLanguageEnum() == Example.lang.FRENCH )
									|| ( Example.GetLanguageEnum() == Example.lang.GERMAN )
									|| ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
									|| ( Example.GetLanguageEnum() == Example.lang.RUSSIAN ) )
								{
									watchadvertText.scale = new Vector2 ( 0.5f,0.5f);
								}
							}
						}
						break;


					case popupid.STORE_TOKENS:

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TOKENS_MENU_CLICKED );

						// The same request and wait-screen rule as the coin store.
						if ( Example.comp.doWeHaveOurProducts () == false && tryProductsAgain == false )
						{
							if ( ( Example.comp.requestProductsStatus == Example.PRODUCTSStatus.NO_PRODUCTS ) || ( Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL ) )
							{
								Example.comp.doRequestProducts ();
							}
							if ( Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS )
							{
								popupMenuArrayIndex++;
								popupMenuArray[popupMenuArrayIndex] = popupid.PRE_STORE_TOKENS;
								popupStatus = popupstatus.GOTO_MENU;
								break;
							}
						}

						TurnOffEverything ();

						if ( popupMenuArrayIndex == 0 )
						{
							backButton.hidden = true;
						}
						else
						{
							backButton.hidden = false;
						}
						popupTitle.hiddenRecursive = false;
						popupTitle.text = Dravevia.TextHandler.GetString("tokensMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						toprowy = 136f;
						bottomrowy = -92f;
						if ( PlayerProgress.GetNoAdverts () == 0 )
						{
							noadvertsPicture.hiddenRecursive = false;
							toprowy = 112f;
							bottomrowy = -106f;
						}

						comp.storeboxbuttoncontainer[0].localPositionX = -210f;
						comp.storeboxbuttoncontainer[0].localPositionY = toprowy * 1.4f;
						comp.storeboxbuttoncontainer[1].localPositionX = 210f;
						comp.storeboxbuttoncontainer[1].localPositionY = toprowy * 1.4f;
						comp.storeboxbuttoncontainer[2].localPositionX = -210f;
						comp.storeboxbuttoncontainer[2].localPositionY = bottomrowy * 1.4f;
						comp.storeboxbuttoncontainer[3].localPositionX = 210f;
						comp.storeboxbuttoncontainer[3].localPositionY = bottomrowy * 1.4f;

						if ( ( Exchange.comp.HowManyTokensItems () == 1 ) || ( Exchange.comp.HowManyTokensItems () == 3 ) )
						{
							comp.storeboxbuttoncontainer[0].localPositionX = 0f;
							comp.storeboxbuttoncontainer[0].localPositionY = toprowy * 1.4f;
							comp.storeboxbuttoncontainer[1].localPositionX = -210f;
							comp.storeboxbuttoncontainer[1].localPositionY = bottomrowy * 1.4f;
							comp.storeboxbuttoncontainer[2].localPositionX = 210f;
							comp.storeboxbuttoncontainer[2].localPositionY = bottomrowy * 1.4f;
						}
						for ( int i5 = 0; i5 < Exchange.comp.HowManyTokensItems (); i5++ )
						{
							storeboxbuttoncontainer[i5].hiddenRecursive = false;

							// Coin box buttons are hidden so only the token buttons show.
							coinstoreboxButton[i5].hidden = true;

							int pricetier = Exchange.comp.GetIntegerPriceTierForTokensPackNumber ( i5 );

							if ( Example.comp.doWeHaveOurProducts () == false )
							{
								tokenstoreboxButton[i5].locked = true;
							}

							string aa = Exchange.comp.GetItemNameForTokenNumber ( i5, 0 );
							storeboxtitleText[i5].text = Dravevia.TextHandler.GetString ( aa );

							if ( Example.comp.doWeHaveOurProducts () )
							{
								int amount = Exchange.comp.GetBaseAmountForTokensPackNumber ( i5 );
								int extra = Exchange.comp.GetExtraFreeForTokensPackNumber ( i5 );

								string bb = string.Empty + amount + " " + Dravevia.TextHandler.GetString("tokensMess");
								string bbhh = string.Empty + ( amount + extra ) + " " + Dravevia.TextHandler.GetString("tokensMess");

								storeboxline1Text[i5].localPositionX = -92.4f;
								strikethrough2[i5].hidden = true;

								if ( extra == 0 )
								{
									bbhh = string.Empty;

									storeboxline1Text[i5].localPositionX = 0f;
									strikethrough[i5].hidden = true;
								}
								else
								{
									strikethrough[i5].hidden = false;
								}

								storeboxline1Text[i5].text = bb;
								storeboxline2Text[i5].text = bbhh;
							}
							else
							{
								storeboxline1Text[i5].text = Dravevia.TextHandler.GetString("unabletoconnectMess");
								storeboxline2Text[i5].text = string.Empty;

								storeboxline1Text[i5].localPositionX = 0f;
								strikethrough[i5].hidden = true;
								strikethrough2[i5].hidden = true;
							}

							string formattedprice = string.Empty;

							aa = Exchange.comp.GetItemIDForTokensPackNumber ( i5 );

							if ( Example.comp.doWeHaveOurProducts () )
							{
								for ( int k = 0; k < Exchange.comp.HowManyItems (); k++ )
								{
									Toolbox.Try.CatchArgumentOutOfRangeException<IAP.Product> ( "2", Example.comp.allProducts, k, true );

									if ( aa == Example.comp.allProducts[k].id )
									{
										formattedprice = Example.comp.allProducts[k].formattedPrice;
										break;
									}
								}
							}

							if ( Example.comp.doWeHaveOurProducts () == false )
							{
								storebuybuttonText[i5].text = Dravevia.TextHandler.GetString("closedMess");
							}
							else
							{
								storebuybuttonText[i5].text = formattedprice;
								if ( Exchange.comp.AreTokensOnSale () || Exchange.comp.AreTokensOnSpecialOffer () )
								{
									int amount = Exchange.comp.GetBaseAmountForTokensPackNumber ( i5 ) + Exchange.comp.GetExtraFreeForTokensPackNumber ( i5 );

									if ( pricetier != 1 )
									{
										// The same truncating bonus as coins: 90 at 10% adds 9.
										amount += amount * Exchange.comp.GetTokensBonusPercentage () / 100;
										strikethrough2[i5].hidden = false;
									}

									string bb = string.Empty + amount + " " + Dravevia.TextHandler.GetString("tokensMess") + " " + formattedprice;
									storebuybuttonText[i5].text = bb;
								}
							}

							storeboxline1Text[i5].localPositionY = 109.2f;

							if ( pricetier == 1 )
							{
								if ( Example.GetLanguageEnum() == Example.lang.FRENCH )
								{
									storeboxline1Text[i5].localPositionY = 67.2f;
								}
							}

							if ( pricetier == 10 )
							{
								saleLabelPicture[i5].hiddenRecursive = false;
								saleLabelPicture[i5].localPositionX = storeboxbuttoncontainer[i5].localPositionX - 126f;
								saleLabelPicture[i5].localPositionY = storeboxbuttoncontainer[i5].localPositionY - 56f;
								saleLabelText[i5].text = Dravevia.TextHandler.GetString("bestvalueMess");
								saleLabelText[i5].localPositionY = 42f;
							}
							if ( Exchange.comp.AreTokensOnSale () && pricetier != 1 )
							{
								saleLabelPicture[i5].hiddenRecursive = false;
								saleLabelPicture[i5].localPositionX = storeboxbuttoncontainer[i5].localPositionX - 126f;
								saleLabelPicture[i5].localPositionY = storeboxbuttoncontainer[i5].localPositionY - 70f;
								saleLabelText[i5].text = Dravevia.TextHandler.GetString("saleMess");
								saleLabelText[i5].localPositionY = 28f;
							}
							if ( Exchange.comp.AreTokensOnSpecialOffer () && pricetier != 1 )
							{
								saleLabelPicture[i5].hiddenRecursive = false;
								saleLabelPicture[i5].localPositionX = storeboxbuttoncontainer[i5].localPositionX - 126f;
								saleLabelPicture[i5].localPositionY = storeboxbuttoncontainer[i5].localPositionY - 70f;
								saleLabelText[i5].text = Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[i5].localPositionY = 42f;
							}
						}

						// The token store uses IsAVideoAdAvailable, where the coin store uses
						// IsAVideoAdAvailableNoTapJoy.
						int offerrewardedad2 = 0;
						if ( VideoAdCascade.instance.IsAVideoAdAvailable () == true )
						{
							offerrewardedad2 = 1;
						}
						if ( Exchange.comp.AreTokensOnSpecialOffer () )
						{
							offerrewardedad2 = 0;
						}
						if ( AndroidUtils.isAmazonBuild )
						{
							offerrewardedad2 = 1;
						}
						if ( offerrewardedad2 > 0 )
						{
							watchadvertButton.hiddenRecursive = false;
							// 210 places it right of the free-tokens button at -210.
							watchadvertButton.localPositionX = 210f;

							// Without Tapjoy the ad button takes the centre slot.
							if ( !PlayerProgress.GetTapjoyOn () )
							{
								watchadvertButton.localPositionX = 0f;
							}
							watchadvertText.text = Dravevia.TextHandler.GetString("watchaddMess");

							int myadverts = PlayerProgress.GetAdvertsNeededToGetAToken ();
							myadverts -= PlayerProgress.GetAdvertsWatchedCount ();
							watchadvertText.text = Dravevia.TextHandler.GetString("watchaddFlurryIOSMess");
							if ( myadverts == 5 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd5FlurryIOSMess");
							}
							if ( myadverts == 4 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd4FlurryIOSMess");
							}
							if ( myadverts == 3 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd3FlurryIOSMess");
							}
							if ( myadverts == 2 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd2FlurryIOSMess");
							}
							if ( myadverts == 1 )
							{
								watchadvertText.text = Dravevia.TextHandler.GetString("watchadd1FlurryIOSMess");
							}

							watchadvertText.scale = new Vector2 ( 0.56f,0.56f);
							if ( Example.GetLanguageEnum() == Example.lang.ITALIAN )
							{
								watchadvertText.scale = new Vector2 ( 0.525f,0.525f);
							}
						}

						// Free tokens show when GetTapjoyOn is true and no token offer is running;
						// they move to the centre when no ad button shows.
						if ( !Exchange.comp.AreTokensOnSpecialOffer () && PlayerProgress.GetTapjoyOn () )
						{
							freetokensButton.hiddenRecursive = false;
							freetokensText.text = Dravevia.TextHandler.GetString("freetokensTJMess");
							freetokensButton.localPositionX = -210f;
							if ( offerrewardedad2 == 0 )
							{
								freetokensButton.localPositionX = 0f;
							}

						}

						// Amazon builds hide the free-tokens and button 6 options and centre the
						// ad button.
						if ( AndroidUtils.isAmazonBuild )
						{
							freetokensButton.hiddenRecursive = true;
							popupButton[6].hiddenRecursive = true;
							watchadvertButton.localPositionX = 0f;
						}
						break;

					// Unlike START, this rebuild always shows restart and the plain give-up text,
					// without checking playingChallengeStatus.
					case popupid.NO_MORE_MOVES:

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("MJnomoremovesMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popuptext1.text = Dravevia.TextHandler.GetString("MJuseshuffleMess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2( 0.7f,0.7f);
						popuptext1.localPositionY = 308f;

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = 28f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");

						popupButton[1].hiddenRecursive = false;
						popupButton[1].localPositionY = -196f;
						popupLabel[1].text = Dravevia.TextHandler.GetString("MJnorestartMess");
						popupLabel[1].scale = new Vector2( 0.7f,0.7f);
						popupLabel[1].localPositionY = 42f;

						if ( ( Example.GetLanguageEnum() == Example.lang.GERMAN ) || ( Example.GetLanguageEnum() == Example.lang.ITALIAN ) || ( Example.GetLanguageEnum() == Example.lang.RUSSIAN ) || ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE ) )
						{
							popupLabel[1].scale = new Vector2( 0.56f,0.56f);
							popupLabel[1].localPositionY = 56f;
						}

						popupButton[2].hiddenRecursive = false;
						popupButton[2].localPositionY = -350f;
						popupLabel[2].text = Dravevia.TextHandler.GetString("MJgiveupMess");
						popupLabel[2].scale = new Vector2( 0.63f,0.63f);
						popupLabel[2].localPositionY = 28f;

						if ( ( Example.GetLanguageEnum() == Example.lang.FRENCH ) || ( Example.GetLanguageEnum() == Example.lang.GERMAN ) || ( Example.GetLanguageEnum() == Example.lang.SPANISH ) || ( Example.GetLanguageEnum() == Example.lang.RUSSIAN ) || ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE ) || ( Example.GetLanguageEnum() == Example.lang.ITALIAN ) )
						{
							popupLabel[2].scale = new Vector2( 0.56f,0.56f);
							popupLabel[2].localPositionY = 56f;
						}

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.NOT_ENOUGH_COINS_CHALLENGE:

						// The challenge version of not-enough-coins, with back instead of close.
						TurnOffEverything ();
						xButton.hiddenRecursive = true;
						backButton.hiddenRecursive = false;
						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = 0f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");

						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						if ( PlayerProgress.Getgivenfreecoinsflag() == 0 )
						{
							popuptext1.hiddenRecursive = false;
							popuptext1.localPositionY = 308f;
							popuptext1.text = Dravevia.TextHandler.GetString("coinsgiftMess");
							popuptext1.text += PlayerProgress.getGiftCoins ();
							popuptext1.text += Dravevia.TextHandler.GetString("coinsgift2Mess");
							popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");
						}
						popupTitle.text = Dravevia.TextHandler.GetString("notenoughcoinsMess");
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN );
						if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
						{
							popupTitle.scale = new Vector2 ( 0.7f,0.7f);
						}

						break;

					case popupid.NOT_ENOUGH_COINS:
					case popupid.NOT_ENOUGH_TOKENS:

						TurnOffEverything ();
						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = 0f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");

						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						popupTitle.localPositionY = 448f;

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						// Coins and tokens share the layout; only the coins screen offers the gift
						// text.
						if ( popupMenuArray[popupMenuArrayIndex] == popupid.NOT_ENOUGH_COINS )
						{
							if ( PlayerProgress.Getgivenfreecoinsflag() == 0 )
							{
								popuptext1.hiddenRecursive = false;
								popuptext1.localPositionY = 308f;
								popuptext1.text = Dravevia.TextHandler.GetString("coinsgiftMess");
								popuptext1.text += PlayerProgress.getGiftCoins ();
								popuptext1.text += Dravevia.TextHandler.GetString("coinsgift2Mess");
								popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");
							}
							popupTitle.text = Dravevia.TextHandler.GetString("notenoughcoinsMess");
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN );
						}
						if ( popupMenuArray[popupMenuArrayIndex] == popupid.NOT_ENOUGH_TOKENS )
						{
							popupTitle.text = Dravevia.TextHandler.GetString("notenoughtokensMess");
							Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN );

						}
						if ( Example.GetLanguageEnum() == Example.lang.SPANISH )
						{
							popupTitle.scale = new Vector2 ( 0.7f,0.7f);
						}
						break;

					case popupid.PROMOTE_THE_SALE:

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						// Rebuilt promo screens label button 0 with storeMess, where START used
						// takemetothestoreMess.
						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");

						popupTitle.text = Dravevia.TextHandler.GetString("salenowonMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);
						if ( Example.GetLanguageEnum() == Example.lang.PORTUGUESE )
						{
							popupTitle.scale = new Vector2 ( 0.84f,0.84f);
						}

						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 280f;

						int percent = 0;

						if ( Exchange.comp.AreCoinsOnSale () )
						{
							popuptext1.text = Dravevia.TextHandler.GetString("coinsonlysaleMess");
							percent = Exchange.comp.GetCoinsBonusPercentage ();

							if ( Exchange.comp.AreTokensOnSale () )
							{
								popuptext1.text = Dravevia.TextHandler.GetString("coinsandtokenssaleMess");
								percent = Exchange.comp.GetTokensBonusPercentage ();
							}
						}
						else
						{
							popuptext1.text = Dravevia.TextHandler.GetString("tokensonlysaleMess");
							percent = Exchange.comp.GetTokensBonusPercentage ();
						}

						popuptext2.text = string.Empty + percent + Dravevia.TextHandler.GetString("stockupMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = 98f;

						if ( percent == 100 )
						{
							popuptext2.text = Dravevia.TextHandler.GetString("bogofMess");
						}

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("saleMess");

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.PROMOTE_SPECIALOFFER1:

						// Rebuilt without the label scale and badge height that START set for this
						// offer.
						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);

						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer1Mess");
						popuptext1.text += PlayerProgress.SpecialOffer1Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer1bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer1cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;

					case popupid.PROMOTE_SPECIALOFFER2:

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);

						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer2Mess");
						popuptext1.text += PlayerProgress.SpecialOffer2Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer2bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer2cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;

					case popupid.PROMOTE_SPECIALOFFER3:

						TurnOffEverything ();
						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);

						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer3Mess");
						popuptext1.text += PlayerProgress.SpecialOffer3Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer3bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer3cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;

					case popupid.PROMOTE_SPECIALOFFER4:

						TurnOffEverything ();
						popupButton[0].hiddenRecursive = false;
						popupButton[0].localPositionY = -140f;
						popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");

						popupTitle.text = Dravevia.TextHandler.GetString("specialofferMess");
						popupTitle.hiddenRecursive = false;
						popupTitle.scale = new Vector2 ( 0.98f,0.98f);

						popupTitle.localPositionY = 448f;

						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 308f;
						popuptext1.text = Dravevia.TextHandler.GetString("specialoffer4Mess");
						popuptext1.text += PlayerProgress.SpecialOffer4Extra;
						popuptext1.text += Dravevia.TextHandler.GetString("specialoffer4bMess");

						popuptext2.text = Dravevia.TextHandler.GetString("specialoffer4cMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -252f;

						saleLabelPicture[0].hiddenRecursive = false;
						saleLabelPicture[0].localPositionY = popupButton[0].localPositionY;
						saleLabelText[0].text = Dravevia.TextHandler.GetString("specialoffer2Mess");

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;

					case popupid.QUESTS_MENU:

						// Quests menu: completed rows are locked and green, and open rows are
						// unlocked with the skip text.
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_QUESTS_PAGE_SELECTED );
						backButton.hidden = false;

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("questsMess");
						popupID = popupMenuArray[popupMenuArrayIndex];

						popuptext1.text = Dravevia.TextHandler.GetString("currentquestsMess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2( 0.63f,0.63f);
						popuptext1.localPositionY = 154f;

						string questName = Quests.comp.findNameofValidQuestforSlotNum ( 0, false, false );
						quest1Label.text = questName;

						questName = Quests.comp.findNameofValidQuestforSlotNum ( 1, false, false );
						quest2Label.text = questName;
						questName = Quests.comp.findNameofValidQuestforSlotNum ( 2, false, false );
						quest3Label.text = questName;

						if ( Quests.comp.hasPlayerBeatenQuestInSlot ( 0 ) )
						{
							quest1Label.colour = highScoreColor;
							quest1background.locked = true;
							quest1Label2.text = Dravevia.TextHandler.GetString("completeMess");
							quest1Label2.colour = highScoreColor;
						}
						else
						{
							quest1Label.colour = Color.white;
							quest1background.locked = false;
							quest1Label2.text = GetSkipQuestString ();
							quest1Label2.colour = Grid.popuptextcol;
							
						}

						if ( Quests.comp.hasPlayerBeatenQuestInSlot ( 1 ) )
						{
							quest2Label.colour = highScoreColor;
							quest2background.locked = true;
							quest2Label2.text = Dravevia.TextHandler.GetString("completeMess");
							quest2Label2.colour = highScoreColor;
						}
						else
						{
							quest2Label.colour = Color.white;
							quest2background.locked = false;
							quest2Label2.text = GetSkipQuestString ();
							quest2Label2.colour = Grid.popuptextcol;
						}

						if ( Quests.comp.hasPlayerBeatenQuestInSlot ( 2 ) )
						{
							quest3Label.colour = highScoreColor;
							quest3background.locked = true;
							quest3Label2.text = Dravevia.TextHandler.GetString("completeMess");
							quest3Label2.colour = highScoreColor;
						}
						else
						{
							quest3Label.colour = Color.white;
							quest3background.locked = false;
							quest3Label2.text = GetSkipQuestString ();
							quest3Label2.colour = Grid.popuptextcol;
						}

						questMenuItemContainer.hiddenRecursive = false;

						statsLabel[7].hidden = false;
						// The level always uses offset 1 here: 9 beaten gives level 4.
						string levelkey = "PCstatuslevel" + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + 1 ) + "Mess";

						string leveltext = string.Empty + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + 1 ) + ". " + Dravevia.TextHandler.GetString ( levelkey );

						statsDataLabel[7].text = leveltext;
						statsDataLabel[7].hidden = false;

						statsPanel.hidden = false;

						page1ButtonText.text = Dravevia.TextHandler.GetString("yesMess");
						page2ButtonText.text = Dravevia.TextHandler.GetString("noMess");

						popuptext2.text = Dravevia.TextHandler.GetString("skipthisquestforMess") + PlayerProgress.getCostPerQuest () + " " + Dravevia.TextHandler.GetString("coinsMess") + ": " + Dravevia.TextHandler.GetString("areyousureMess");
						popuptext2.scale = new Vector2 ( 0.525f,0.56f);
						popuptext2.localPositionY = -336f;
						popuptext2.width = 490f;

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.DAILY_REWARDS:

						// Menu view of the chest; its jiggle runs in WAITING_FOR_INPUT's
						// DAILY_REWARDS case.
						backButton.hidden = false;

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("dailyrewardsMess");
						popupTitle.scale = new Vector2(0.91f,0.91f);
						popupTitle.localPositionY = 448f;
						popupID = popupMenuArray[popupMenuArrayIndex];

						TreasureChestPicture.localRotation = 0f;
						TreasureChestPicture.localPositionX = 0f;
						TreasureChestPicture.localPositionY = 0f;

						TreasureChestPicture.hiddenRecursive = false;
						rewardwatchAdBarPicture.hiddenRecursive = true;
						TreasureBoxBubble.hiddenRecursive = true;
						TreasureChestPicture.textureIndex = 2;

						popuptext1.text = Dravevia.TextHandler.GetString("MJplayeverydayMess");
						popuptext1.hiddenRecursive = false;

						popuptext1.scale = new Vector2( 0.84f,0.84f);
						if ( Example.GetLanguageEnum() == Example.lang.GERMAN )
						{
							popuptext1.scale = new Vector2( 0.7f, 0.7f);
						}
						popuptext1.localPositionY = 322f;

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.PROFILE_MENU:

						TurnOffEverything ();
						popupTitle.hiddenRecursive = false;

						for ( i = 0; i < 4; i++ )
						{
							// Four rows 122 apart: 266, 95.2, -75.6 and -246.4.
							popupButton[i].localPositionY = ( 190 - 122 * i ) * 1.4f;
							popupButton[i].hiddenRecursive = false;
						}

						popupLabel[0].text = Dravevia.TextHandler.GetString("questsMess");
						popupLabel[1].text = Dravevia.TextHandler.GetString("trophiesMess");
						popupLabel[2].text = Dravevia.TextHandler.GetString("achievementsMess");
						popupLabel[3].text = Dravevia.TextHandler.GetString("statsMess");

						popupTitle.text = Dravevia.TextHandler.GetString("progressMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_PROGRESS_PAGE_SHOWN );
						break;


					case popupid.PROFILE_TROPHIES:

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_TROPHIES_PAGE_SELECTED );

						backButton.hidden = false;
						// Reached as root, with no parent to go back to.
						if ( popupMenuArrayIndex < 1 )
						{
							backButton.hidden = true;
						}
						popupTitle.text = Dravevia.TextHandler.GetString("trophiesMess");

						// Start positions and scales are set first, then the container is shown,
						// then the sets are made small.
						setTrophyStartPosAndScale ();

						trophyContainer.hiddenRecursive = false;

						setTrophySmall ();

						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;

						// TurnOffEverything runs after the container is shown, and the 15 sets are
						// shown again below.
						TurnOffEverything ();

						for ( i = 0; i < 15; i++ )
						{
							trophySet[i].button.hidden = false;
							trophySet[i].trophysetTitle.hidden = false;
							trophySet[i].trophy1.hidden = false;
							trophySet[i].trophy2.hidden = false;
							trophySet[i].trophy3.hidden = false;
						}

						break;


					case popupid.SHOW_TROPHY:

						backButton.hidden = false;

						TurnOffEverything ();

						if ( setSpecialBackgroundFlag )
						{
							setSpecialBackgroundFlag = false;
							specialbackground.hidden = false;
						}

						// The title comes from the set's first trophy id, whichTrophySet × 3.
						popupTitle.text = TextDataCreator.comp.GetTrophyCollectionName ( whichTrophySet * 3 );
						popupTitle.hiddenRecursive = false;

						trophySet[whichTrophySet].button.localPosition = new Vector2 ( 0f, 0f );

						trophySet[whichTrophySet].trophy1.hidden = false;
						trophySet[whichTrophySet].trophy1.scale = new Vector2 ( 1.4f, 1.4f );
						trophySet[whichTrophySet].trophy1.localPosition = new Vector2 ( -238f, 126f );

						trophySet[whichTrophySet].trophy2.hidden = false;
						trophySet[whichTrophySet].trophy2.scale = new Vector2 ( 1.4f, 1.4f );
						trophySet[whichTrophySet].trophy2.localPosition = new Vector2 ( 238f, 126f );

						trophySet[whichTrophySet].trophy3.hidden = false;
						trophySet[whichTrophySet].trophy3.scale = new Vector2 ( 1.4f, 1.4f );
						trophySet[whichTrophySet].trophy3.localPosition = new Vector2 ( 0f, -224f );

						setTrophyColours ();

						// Unowned trophies show "???" with a circle button in place of the trophy.
						if ( PlayerProgress.GetDoesPlayerOwnTrophy ( whichTrophySet * 3 ) == 1 )
						{
							popuptext1.text = TextDataCreator.comp.getTrophyWord ( whichTrophySet * 3 );
						}
						else
						{
							popuptext1.text = "???";
							// Circle button 0 stands in for trophy 1 when it is not owned; circle
							// buttons 1 and 2 do the same below.
							circleButton[0].hiddenRecursive = false;
							trophySet[whichTrophySet].trophy1.hidden = true;
						}
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2(0.7f,0.7f);
						popuptext1.localPosition = new Vector2(-238f,-21f);

						// One colour for all three trophy words.
						Color wordcolour = Color.white;
						wordcolour.r = 0.92941177f;
						wordcolour.g = 0.2509804f;
						wordcolour.b = 0.35686275f;
						popuptext1.colour = wordcolour;

						if ( PlayerProgress.GetDoesPlayerOwnTrophy ( whichTrophySet * 3 + 1 ) == 1 )
						{
							popuptext2.text = TextDataCreator.comp.getTrophyWord ( whichTrophySet * 3 + 1 );
						}
						else
						{
							popuptext2.text = "???";
							circleButton[1].hiddenRecursive = false;
							trophySet[whichTrophySet].trophy2.hidden = true;
						}
						popuptext2.hiddenRecursive = false;
						popuptext2.scale = new Vector2(0.7f,0.7f);
						popuptext2.localPosition = new Vector2(238f,-21f);

						popuptext2.colour = wordcolour;

						if ( PlayerProgress.GetDoesPlayerOwnTrophy ( whichTrophySet * 3 + 2 ) == 1 )
						{
							popuptext3.text = TextDataCreator.comp.getTrophyWord ( whichTrophySet * 3 + 2 );
						}
						else
						{
							popuptext3.text = "???";
							circleButton[2].hiddenRecursive = false;
							trophySet[whichTrophySet].trophy3.hidden = true;
						}
						popuptext3.hiddenRecursive = false;
						popuptext3.scale = new Vector2(0.7f,0.7f);
						popuptext3.localPosition = new Vector2(0f,-371f);

						popuptext3.colour = wordcolour;

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.PROFILE_ACHIEVEMENTS:

						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED );

						// Consumes the one-shot flag, so only this showing uses it.
						backButton.hidden = disableBackButton;

						disableBackButton = false;

						TurnOffEverything ();

						float from = 195f;

						int j2 = 0;

						Achievements.comp.getAchievementPerCent ();

						Color white = Color.white;


						Color achiev = Color.white;
						achiev.r = 0.98039216f;
						achiev.g = 0.91764706f;
						achiev.b = 0.81960785f;

						Color finalcompleted = Color.white;
						finalcompleted.r = 0.75686276f;
						finalcompleted.g = 0.6509804f;
						finalcompleted.b = 0.5882353f;


						// Ten achievements in two columns of five. Rows start at 195 and step 94,
						// giving y 273, 141.4, 9.8, −121.8, −253.4; the reset after index 4 starts
						// column two.
						for ( i = 0; i < 10; i++ )
						{
							// j2 runs alongside i, so achievement i reads its own won flag and
							// keys.
							int achievementwon = PlayerProgress.GetAchievementWon ( j2 );

							if ( achievementwon == 1 )
							{
								achievements[i].trophyPic.textureIndex = 1;
							}
							else
							{
								achievements[i].trophyPic.textureIndex = 0;
							}


							string titleKey = Achievements.comp.achievements[j2].title;
							string taskKey = Achievements.comp.achievements[j2].task1;

							achievements[i].textTitle.text = Dravevia.TextHandler.GetString ( titleKey );
							if ( achievementwon == 1 )
							{
								achievements[i].textTitle.colour = white;
								achievements[i].textTask.colour = white;
							}
							else
							{
								achievements[i].textTitle.colour = achiev;
								achievements[i].textTask.colour = finalcompleted;
							}

							// Read after getAchievementPerCent refreshed the table above.
							int percentdone = Achievements.achievementPerCent[i];

							string percenttext = " (" + percentdone + "%)";

							achievements[i].textTitle.text = achievements[i].textTitle.text + percenttext;
							achievements[i].textTask.text = Dravevia.TextHandler.GetString ( taskKey );
							achievements[i].trophyPic.localPositionY = from * 1.4f;

							from -= 94f;

							if ( i == 4 )
							{
								from = 195f;
							}
							j2++;
						}

						popupTitle.text = Dravevia.TextHandler.GetString("achievementsMess");
						popupTitle.hiddenRecursive = false;
						popupID = popupMenuArray[popupMenuArrayIndex];

						achievementsMenuItemContainer.hiddenRecursive = false;
						page1ButtonText.text = "1";
						page2ButtonText.text = "2";

						popuptext2.hiddenRecursive = false;
						popuptext2.text = string.Empty;
						popuptext2.scale = new Vector2 ( 0.525f,0.525f);
						popuptext2.localPosition = new Vector2 ( 0f,-378f );

						// Page 1 is selected on entry.
						processpage1ButtonPressed ();

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.PROFILE_STATS:
						Example.comp.setUpFlurryAnalyticsEvent ( Example.flurryEvent.FE_STATS_PAGE_SELECTED );

						backButton.hidden = false;
						if ( popupMenuArrayIndex == 0 )
						{
							backButton.hidden = true;
						}
						TurnOffEverything ();
						popupTitle.text = Dravevia.TextHandler.GetString("statsMess");

						popupID = popupMenuArray[popupMenuArrayIndex];

						statsLabel[1].text = Dravevia.TextHandler.GetString("sectionscompletedMess");
						statsLabel[2].text = Dravevia.TextHandler.GetString("trophiescollectedMess");
						statsLabel[3].text = Dravevia.TextHandler.GetString("questscompletedMess");
						statsLabel[4].text = Dravevia.TextHandler.GetString("achievementsMess")+":";
						statsLabel[5].text = Dravevia.TextHandler.GetString("timespentingameMess");

						Color statshd = UnityEngine.Color.cyan;
						statshd.g = 0.6039216f;
						statshd.b = 0.61960787f;

						// Row y = (70 − 45·i) × 1.4; row 1 is at 35.
						int xxy = -120;
						// Rows 1 to 6 take the teal colour, overriding START's textCol for rows 3
						// to 6.
						for ( i = 1; i < 7; i++ )
						{
							u = ( 190 + xxy - 45 * i ) * 1.4f;
							statsLabel[i].localPositionY = u;
							statsDataLabel[i].localPositionY = u;

							statsLabel[i].colour = statshd;
							statsDataLabel[i].colour = statshd;
						}

						statsPanel.hidden = false;

						// The denominators are the game's fixed totals: 400 sections, 45 trophies,
						// 57 quests, 10 achievements.
						statsDataLabel[1].text = PlayerProgress.GetNumberOfSectionsCompleted () + "/400";
						statsDataLabel[2].text = PlayerProgress.GetNumberOfTrophiesOwned () + "/45";
						statsDataLabel[3].text = PlayerProgress.GetNumberOfQuestsBeaten () + "/57";
						statsDataLabel[4].text =  PlayerProgress.getNumberOfAchievements () + "/10";
						statsDataLabel[5].text = PlayerProgress.getTimeString ();

						levelkey = "PCstatuslevel" + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + 1 ) + "Mess";

						statsDataLabel[7].text = string.Empty + ( PlayerProgress.GetNumberOfQuestsBeaten () / 3 + 1 ) + ". " + Dravevia.TextHandler.GetString ( levelkey );

						statsMenuItemContainer.hiddenRecursive = false;
						// Row 6 is hidden; rows 1 to 5 and the level row 7 stay.
						statsLabel[6].hiddenRecursive = true;
						statsDataLabel[6].hiddenRecursive = true;

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.SETTINGS_MENU:

						backButton.hidden = false;

						TurnOffEverything ();

						popupButton[0].hiddenRecursive = false;
						popupButton[1].hiddenRecursive = false;
						popupButton[2].hiddenRecursive = false;
						// Help, credits and notices go on buttons 0 to 2; Russian shrinks the
						// notices label.
						popupLabel[0].text = Dravevia.TextHandler.GetString("helpMess");
						popupLabel[1].text = Dravevia.TextHandler.GetString("creditsMess");
						popupLabel[2].text = Dravevia.TextHandler.GetString("noticesMess");
						if ( Example.GetLanguageEnum() == Example.lang.RUSSIAN )
						{
							popupLabel[2].scale = new Vector2 ( 0.91f,0.91f);
						}

						popupTitle.text = Dravevia.TextHandler.GetString("moreMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.MAIN_MENU_RETURN:

						backButton.hidden = false;

						TurnOffEverything ();
						popuptext2.hiddenRecursive = false;
						popuptext2.text = Dravevia.TextHandler.GetString("returnmainMess");
						popuptext2.localPositionY = 280f;
						// The loss warning shows only while a puzzle is open, when viewModeAim is
						// 0.
						if ( Grid.comp.viewModeAim == 0f )
						{
							popuptext3.hiddenRecursive = false;
							popuptext3.text = Dravevia.TextHandler.GetString("progresswillbelostMess");
							popuptext3.localPositionY = 210f;
						}

						popupButton[1].hiddenRecursive = false;
						popupButton[2].hiddenRecursive = false;
						// Yes and no use buttons 1 and 2.
						popupLabel[1].text = Dravevia.TextHandler.GetString("yesMess");
						popupLabel[2].text = Dravevia.TextHandler.GetString("noMess");
						popupTitle.text = Dravevia.TextHandler.GetString("mainmenuMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.SETTINGS_AUDIO:

						TurnOffEverything ();
						popupTitle.text = Dravevia.TextHandler.GetString("settingsMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						volumeContainer.hiddenRecursive = false;

						// The volumes run from 0 to 1, and each slider's value takes the same
						// number.
						float musicvolume = Example.comp.musicVolume;
						float sfxvolume = Example.comp.sfxVolume;

						// The slider bar width scales with volume, 1.5 × the 0–1 value.
						volume[0].slideBar.scale = new Vector2 ( musicvolume * 1.5f, 1.54f );
						volume[0].slider.currentValue = musicvolume;
						volume[1].slideBar.scale = new Vector2 ( sfxvolume * 1.5f, 1.54f );
						volume[1].slider.currentValue = sfxvolume;

						// Tile style --------------------------------------------------

						popuptext3.text = Dravevia.TextHandler.GetString("MJTileStyleMess");
						popuptext3.localPositionX = -168f;
						popuptext3.localPositionY = -42f;
						popuptext3.scale = new Vector2 ( 0.7f,0.7f);
						popuptext3.hiddenRecursive = false;

						tilestyle1Button.hiddenRecursive = false;
						tilestyle2Button.hiddenRecursive = false;
						tilestyle3Button.hiddenRecursive = false;

						// With no extra sets a locked placeholder fills the fourth slot. One extra
						// set adds style 4 plus a placeholder; two or more show styles 4 and 5.
						if ( PlayerProgress.NumExtraTileSets == 0 )
						{
							tilestyleqm1Button.hiddenRecursive = false;
							tilestyle1Button.scale = new Vector2 ( 1.2f, 1.2f );
							tilestyle1Button.localPositionX = -223f;
							tilestyle2Button.scale = new Vector2 ( 1.2f, 1.2f );
							tilestyle2Button.localPositionX = -328f;
							tilestyle3Button.scale = new Vector2 ( 1.2f, 1.2f );
							tilestyle3Button.localPositionX = -115f;
							tilestyleqm1Button.scale = new Vector2 ( 1.2f, 1.2f );
							tilestyleqm1Button.localPositionX = -8f;
						}
						else
						{
							if ( PlayerProgress.NumExtraTileSets == 1 )
							{
								tilestyle4Button.hiddenRecursive = false;
								tilestyleqm2Button.hiddenRecursive = false;

								tilestyle4Button.scale = new Vector2 ( 1.0f, 1.0f );
								tilestyle4Button.localPositionX = -78f;

								tilestyleqm2Button.scale = new Vector2 ( 1.0f, 1.0f );
								tilestyleqm2Button.localPositionX = 12f;
							}
							else
							{
								tilestyle4Button.hiddenRecursive = false;
								tilestyle5Button.hiddenRecursive = false;

								tilestyle4Button.scale = new Vector2 ( 1.0f, 1.0f );
								tilestyle4Button.localPositionX = -78f;

								tilestyle5Button.scale = new Vector2 ( 1.0f, 1.0f );
								tilestyle5Button.localPositionX = 12f;
							}

							tilestyle1Button.scale = new Vector2 ( 1.0f, 1.0f );
							tilestyle1Button.localPositionX = -258f;
							tilestyle2Button.scale = new Vector2 ( 1.0f, 1.0f );
							tilestyle2Button.localPositionX = -348f;
							tilestyle3Button.scale = new Vector2 ( 1.0f, 1.0f );
							tilestyle3Button.localPositionX = -168f;
						}

						popuptext1.text = Dravevia.TextHandler.GetString("hintsMess");
						popuptext1.localPositionX = 238f;
						popuptext1.localPositionY = -42f;
						popuptext1.scale = new Vector2 ( 0.7f,0.7f);
						popuptext1.hiddenRecursive = false;

						page1Button.hiddenRecursive = false;
						page2Button.hiddenRecursive = false;

						page1ButtonText.text = Dravevia.TextHandler.GetString("onMess");
						page2ButtonText.text = Dravevia.TextHandler.GetString("offMess");

						page1Button.localPosition = new Vector2 ( 168f, -168f );
						page2Button.localPosition = new Vector2 ( 308f, -168f );

						// The chosen hint setting is white and the other grey.
						if ( PlayerProgress.Gethintson () )
						{
							page1Button.upColour = Color.white;
							page2Button.upColour = Color.grey;
						}
						else
						{
							page1Button.upColour = Color.grey;
							page2Button.upColour = Color.white;
						}

						// The placeholders are always grey.
						tilestyleqm1Button.upColour = Color.grey;
						tilestyleqm2Button.upColour = Color.grey;

						//-------- tilestyle.
						if ( PlayerProgress.GetTileStyle () == 0 )
						{
							tilestyle1Button.upColour = Color.white;
							tilestyle2Button.upColour = Color.grey;
							tilestyle3Button.upColour = Color.grey;
							tilestyle4Button.upColour = Color.grey;
							tilestyle5Button.upColour = Color.grey;
						}
						if ( PlayerProgress.GetTileStyle () == 1 )
						{
							tilestyle1Button.upColour = Color.grey;
							tilestyle2Button.upColour = Color.white;
							tilestyle3Button.upColour = Color.grey;
							tilestyle4Button.upColour = Color.grey;
							tilestyle5Button.upColour = Color.grey;
						}
						if ( PlayerProgress.GetTileStyle () == 2 )
						{
							tilestyle1Button.upColour = Color.grey;
							tilestyle2Button.upColour = Color.grey;
							tilestyle3Button.upColour = Color.white;
							tilestyle4Button.upColour = Color.grey;
							tilestyle5Button.upColour = Color.grey;
						}
						if ( PlayerProgress.GetTileStyle () == 3 )
						{
							tilestyle1Button.upColour = Color.grey;
							tilestyle2Button.upColour = Color.grey;
							tilestyle3Button.upColour = Color.grey;
							tilestyle4Button.upColour = Color.white;
							tilestyle5Button.upColour = Color.grey;
						}
						if ( PlayerProgress.GetTileStyle () == 4 )
						{
							tilestyle1Button.upColour = Color.grey;
							tilestyle2Button.upColour = Color.grey;
							tilestyle3Button.upColour = Color.grey;
							tilestyle4Button.upColour = Color.grey;
							tilestyle5Button.upColour = Color.white;
						}

						popuptext2.text = Dravevia.TextHandler.GetString("visualstyleMess");
						popuptext2.localPositionY = -238f;
						popuptext2.scale = new Vector2 ( 0.7f,0.7f);
						popuptext2.hiddenRecursive = false;

						style1Button.hiddenRecursive = false;
						style2Button.hiddenRecursive = false;
						style3Button.hiddenRecursive = false;
						style4Button.hiddenRecursive = false;
						style5Button.hiddenRecursive = false;

						// The tick steps 140 units per visual style, 0–4.
						if ( PlayerProgress.Getvisualstyle () == 0 )
						{
							styletick.localPositionX = 0f;
						}

						if ( PlayerProgress.Getvisualstyle () == 1 )
						{
							styletick.localPositionX = 140f;
						}

						if ( PlayerProgress.Getvisualstyle () == 2 )
						{
							styletick.localPositionX = 280f;
						}

						if ( PlayerProgress.Getvisualstyle () == 3 )
						{
							styletick.localPositionX = 420f;
						}

						if ( PlayerProgress.Getvisualstyle () == 4 )
						{
							styletick.localPositionX = 560f;
						}

						popupStatus = popupstatus.WAITING_FOR_INPUT;

						break;


					case popupid.SETTINGS_HELP_AT_START:

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("helpMess");
						popupID = popupMenuArray[popupMenuArrayIndex];

						popuptext1.text = Dravevia.TextHandler.GetString("PChelp1Mess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2(0.595f,0.595f);
						popuptext1.localPosition = new Vector2(0f,350f);
						popuptext1.width = 812f;

						popuptext2.text = Dravevia.TextHandler.GetString("PChelp2Mess");
						popuptext2.hiddenRecursive = false;
						popuptext2.scale = new Vector2(0.595f,0.595f);
						popuptext2.localPosition = new Vector2(0f,196f);
						popuptext2.width = 812f;

						popuptext3.text = Dravevia.TextHandler.GetString("PChelp3Mess");
						popuptext3.hiddenRecursive = false;
						popuptext3.scale = new Vector2(0.595f,0.595f);
						popuptext3.localPosition = new Vector2(0f,42f);
						popuptext3.width = 812f;

						popuptext4.text = Dravevia.TextHandler.GetString("PChelp4Mess");
						popuptext4.hiddenRecursive = false;
						popuptext4.scale = new Vector2(0.595f,0.595f);
						popuptext4.localPosition = new Vector2(0f,-84f);
						popuptext4.width = 812f;

						popuptext5.text = Dravevia.TextHandler.GetString("PChelp5Mess");
						popuptext5.hiddenRecursive = false;
						popuptext5.scale = new Vector2(0.595f,0.595f);
						popuptext5.localPosition = new Vector2(0f,-266f);
						popuptext5.width = 812f;

						popuptext6.text = Dravevia.TextHandler.GetString("helpnavMess");
						popuptext6.hiddenRecursive = false;
						popuptext6.scale = new Vector2(0.56f,0.56f);
						popuptext6.localPosition = new Vector2(0f,-448f);
						popuptext6.width = 812f;

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;



					// The same help text as the start-up help, but without the navigation line.
					case popupid.SETTINGS_HELP:

						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("helpMess");
						popupID = popupMenuArray[popupMenuArrayIndex];

						popuptext1.text = Dravevia.TextHandler.GetString("PChelp1Mess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2(0.595f,0.595f);
						popuptext1.localPosition = new Vector2(0f,350f);
						popuptext1.width = 812f;

						popuptext2.text = Dravevia.TextHandler.GetString("PChelp2Mess");
						popuptext2.hiddenRecursive = false;
						popuptext2.scale = new Vector2(0.595f,0.595f);
						popuptext2.localPosition = new Vector2(0f,196f);
						popuptext2.width = 812f;

						popuptext3.text = Dravevia.TextHandler.GetString("PChelp3Mess");
						popuptext3.hiddenRecursive = false;
						popuptext3.scale = new Vector2(0.595f,0.595f);
						popuptext3.localPosition = new Vector2(0f,42f);
						popuptext3.width = 812f;

						popuptext4.text = Dravevia.TextHandler.GetString("PChelp4Mess");
						popuptext4.hiddenRecursive = false;
						popuptext4.scale = new Vector2(0.595f,0.595f);
						popuptext4.localPosition = new Vector2(0f,-84f);
						popuptext4.width = 812f;

						popuptext5.text = Dravevia.TextHandler.GetString("PChelp5Mess");
						popuptext5.hiddenRecursive = false;
						popuptext5.scale = new Vector2(0.595f,0.595f);
						popuptext5.localPosition = new Vector2(0f,-266f);
						popuptext5.width = 812f;

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.SETTINGS_CREDITS:
						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("creditsMess");
						popupID = popupMenuArray[popupMenuArrayIndex];

						popuptext1.text = Dravevia.TextHandler.GetString("actualcredits1Mess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2( 0.91f,0.91f);
						popuptext1.localPosition = new Vector2( 0f,308f);

						popuptext2.text = Dravevia.TextHandler.GetString("actualcredits2Mess");
						popuptext2.hiddenRecursive = false;
						popuptext2.scale = new Vector2( 0.7f,0.7f);
						popuptext2.localPosition = new Vector2( 0f,84f);

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.SETTINGS_NOTICES:
						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("noticesMess");
						if ( Example.GetLanguageEnum() == Example.lang.RUSSIAN )
						{
							popupTitle.scale = new Vector2 ( 0.91f,0.91f);
							popupTitle.localPositionY = 448f;
						}

						popupID = popupMenuArray[popupMenuArrayIndex];

						popuptext1.text = Dravevia.TextHandler.GetString("actualnotices1Mess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2( 0.7f,0.7f);
						popuptext1.localPosition = new Vector2( 0f,308f);
						CreativeUK.hiddenRecursive = false;

						string version = Data.instance.GetVersion();
						// A missing version string gets a placeholder.
						if ( version == null )
						{
							version = "Version number: unknown";
						}
						popuptext2.text = version;
						popuptext2.hiddenRecursive = false;
						popuptext2.scale = new Vector2(0.7f,0.7f);
						popuptext2.localPosition = new Vector2(0f,-308f);

						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


					case popupid.BUY_TROPHY:
						TurnOffEverything ();

						popupTitle.text = Dravevia.TextHandler.GetString("findtrophyMess");
						popupID = popupMenuArray[popupMenuArrayIndex];

						// Example: a cost of 100 reads costMess 100 coinsMess.
						popuptext1.text = Dravevia.TextHandler.GetString("costMess") + " " + PlayerProgress.getcostpertrophy () + " " + Dravevia.TextHandler.GetString("coinsMess");
						popuptext1.hiddenRecursive = false;
						popuptext1.scale = new Vector2( 0.91f,0.91f);
						popuptext1.localPosition = new Vector2( 0f,308f);
						popupButton[1].hiddenRecursive = false;
						popupLabel[1].text = Dravevia.TextHandler.GetString("okMess");
						popupStatus = popupstatus.WAITING_FOR_INPUT;
						break;


				}
				// Every GOTO_MENU build ends here; the screen it built runs in WAITING_FOR_INPUT
				// from the next call.
				break;
		}
	}
}
