/*
 * Builds every widget of the game's popup and menu screens in one pass, and holds the code that
 * reacts to their touches. CreatePopup stores each widget in a field of the Popup singleton and
 * parents it under popupContainer or under another widget. Each widget's delegate either changes
 * that singleton directly or calls one of the numbered press, quest, trophy or circle methods.
 * Those methods read Popup.comp.popupID to learn which screen is up, so one button does different
 * work on each screen; most push a new popup id by incrementing popupMenuArrayIndex, writing
 * popupMenuArray at the new index and setting popupStatus to GOTO_MENU. The challenge prize
 * sequence is driven by playingChallengeStatus, which the play, gatcha, prize-ball and Done
 * handlers read and write in turn. Awake must run before anything reads comp, and CreatePopup
 * needs Popup.comp, Example.comp, Grid.comp and FrontEnd.comp already in place.
 */
using System;
using UnityEngine;
using Nui;
using Generics;
using System.IO;
using P31.Utils;
using Dravevia;

// The UI controller class for all pop-up messages and menu screens in the game
public class Popup2:MonoBehaviour{
	
	/// <summary>
	/// Stage of the challenge prize sequence. This class sets 1 when a play button is pressed,
	/// moves 2 to 3 when the gatcha machine is tapped, accepts prize-ball taps only at 5 or above,
	/// and resets to 0 on Done; the other values are set outside this class. The no-more-moves
	/// branch of press 2 also reads it: 0 returns to the map, and any other value ends the
	/// challenge.
	/// </summary>
	public int playingChallengeStatus = 0;
	/// <summary>
	/// Set when the first play button is pressed without enough coins, just before the
	/// not-enough-coins popup is pushed. Start clears it, and nothing else in this class reads it.
	/// </summary>
	public bool buyingCoinsFromChallengeStartup = false;
	/// <summary>
	/// Set by the second play button before a video ad is requested, and cleared by
	/// WatchARewardScreenRewardedAd before its own request. It therefore records whether the latest
	/// ad request made here came from the challenge screen.
	/// </summary>
	public bool playVideoForChallenge = false;
	
	/// <summary>
	/// Backing field for comp. Awake writes it, so it is null until this component has woken; if
	/// more than one Popup2 wakes, the last one to do so wins.
	/// </summary>
	static private Popup2 m_component = null;
	/// <summary>
	/// Static access point that the rest of the game uses instead of a scene lookup. Reading it
	/// before Awake has run gives null.
	/// </summary>
	static public Popup2 comp{
		get{return m_component;}
	}
	#region test widgets
	
	/// <summary>
	/// Builds the complete popup widget tree with the renderers on Example.comp and the strings
	/// from TextHandler, and stores every piece on Popup.comp. A second call would create a second
	/// set of widgets and subscribe a second handler to the static
	/// FacebookWBCW.postSuccessfulAction event, so every post would then be rewarded twice. The
	/// root argument is the parent of the two top-level containers only; everything else hangs
	/// below them.
	/// </summary>
	public void CreatePopup(NuiRoot root){
		// Grid's colour swatches must be filled in before popuptextcol, popuptextcol2,
		// questpopupcol and the popup button colours are read below. If this call moved later,
		// those reads would get whatever the fields held before.
		Grid.SetupColourSwatches ();
		
		Popup.comp.textCol = Grid.popuptextcol;
		
		// Local copies of the two text colours. UnityEngine.Color is a struct, so each label
		// created below receives its own copy, and changing Popup.comp.textCol after this method
		// does not recolour existing labels.
		UnityEngine.Color textcol = Popup.comp.textCol;
		UnityEngine.Color textcol2 = Grid.popuptextcol2;
		
		// Create the top-level popup container.
		Popup.comp.popupContainer = NuiContainer.Create ("popupContainer", new Vector2 (165, -20));
		Popup.comp.popupContainer.parent = root;
		//---
		Popup.comp.questprogressContainer = NuiContainer.Create ("questprogressContainer", new Vector2 ((0), 440));
		// The quest progress container hangs from root rather than from popupContainer, so the
		// recursive hide of popupContainer at the end of this method does not touch it.
		Popup.comp.questprogressContainer.parent = root;
		
		int layer = 6;
		// Text scale for the quest progress lines is 0.625 × 0.7 = 0.4375. Many sizes in this
		// method are written as a base value times 0.7, and most widget scales as 2.0 × 0.7 = 1.4.
		float big = 0.625f * 0.7f;
				
		// Two stacked lines for the progress banner: the fixed heading 56 units up, and an empty
		// line at the origin whose text is set outside this method. Both wrap at 728 units.
		Popup.comp.questprogresstext0 = NuiFlowingText.Create ("questprogresstext0", Example.comp.popupFontRenderer, new Vector2 (0, 56), 728, TextHandler.GetString ("questprogressMess"), big, textcol, layer);
		Popup.comp.questprogresstext0.parent = Popup.comp.questprogressContainer;
		
		Popup.comp.questprogresstext1 = NuiFlowingText.Create ("questprogresstext1", Example.comp.popupFontRenderer, new Vector2 (0, 0), 728, string.Empty, big, textcol, layer);
		Popup.comp.questprogresstext1.parent = Popup.comp.questprogressContainer;
		
		Popup.comp.questprogressbackground = NuiPicture.Create ("questprogressbackground", Example.comp.popupBlendRenderer, new Vector2 (0, 0),"Button_Menu_An.png", layer);
		Popup.comp.questprogressbackground.colour = Grid.questpopupcol;
		Popup.comp.questprogressbackground.parent = Popup.comp.questprogressContainer;
		// The banner picture gets the common 1.4 scale. The two text lines are its siblings under
		// the same container, not its children, so they keep their own scale.
		Popup.comp.questprogressbackground.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		//---
		// Create popup sparkles special effect
		Popup.comp.specialbackground = NuiPicture.Create ("popupspecialbackground", Example.comp.popupBlendRenderer, new Vector2 (0, 0),"Fanfare_An.png", 9);
		// The fanfare picture is enlarged ten times and turned 45 degrees. It is created on layer
		// 9, a different layer from the 5 and 6 used for the rest of the popup.
		Popup.comp.specialbackground.scale = new Vector2 (10.0f, 10.0f);
		Popup.comp.specialbackground.parent = Popup.comp.popupContainer;
		Popup.comp.specialbackground.localRotation = 45;
		
		//---
		
		// Create a container for and populate the start popup
		layer = 5;
		big = 0.7f;
		
		// Purple used for every challenge text, the gatcha message and the tiles-collected text:
		// (154, 61, 202) out of 255, which is about (0.604, 0.239, 0.792).
		UnityEngine.Color challengecol = UnityEngine.Color.white;
		challengecol.r = 154.0f / 255.0f;
		challengecol.g = 61.0f / 255.0f;
		challengecol.b = 202.0f / 255.0f;
		
		// challengetext1 starts with a placeholder string and the other two start empty. This
		// method sets no further text on them.
		Popup.comp.challengetext1 = NuiText.Create ("popupchallengetext1",Example.comp.popupFontRenderer, new Vector2 (0, 330), "Here1", big, challengecol, layer);
		Popup.comp.challengetext1.parent = Popup.comp.popupContainer;
		
		big = 0.75f * 0.7f;
		
		Popup.comp.challengetext2 = NuiText.Create ("popupchallengetext2", Example.comp.popupFontRenderer, new Vector2 (0, 70), string.Empty, big, challengecol, layer);
		Popup.comp.challengetext2.parent = Popup.comp.popupContainer;
		
		big = 0.7f;
		
		Popup.comp.challengetext3 = NuiText.Create ("popupchallengetext3", Example.comp.popupFontRenderer, new Vector2 (0, -160), string.Empty, big, challengecol, layer);
		Popup.comp.challengetext3.parent = Popup.comp.popupContainer;
		
		// Five decorative capsules above the machine, each with its own colour texture and a small
		// tilt. They hang from popupContainer, not from the machine, so hiding only the machine
		// leaves them in place.
		Popup.comp.challengeprizeballs [0] = NuiPicture.Create ("challengeprizeballs1", Example.comp.popupTrophyRenderer, new Vector2 (-100, 180), "Capsule_Blue.png", layer);
		Popup.comp.challengeprizeballs [0].localRotation = 20.0f;
		Popup.comp.challengeprizeballs [0].parent = Popup.comp.popupContainer;
		
		Popup.comp.challengeprizeballs [1] = NuiPicture.Create ("challengeprizeballs2", Example.comp.popupTrophyRenderer, new Vector2 (100, 180), "Capsule_Green.png", layer);
		Popup.comp.challengeprizeballs [1].localRotation = -5.0f;
		Popup.comp.challengeprizeballs [1].parent = Popup.comp.popupContainer;
		
		Popup.comp.challengeprizeballs [2] = NuiPicture.Create ("challengeprizeballs3", Example.comp.popupTrophyRenderer, new Vector2 (-200, 150), "Capsule_Orange.png", layer);
		Popup.comp.challengeprizeballs [2].localRotation = -5.0f;
		Popup.comp.challengeprizeballs [2].parent = Popup.comp.popupContainer;
		
		Popup.comp.challengeprizeballs [3] = NuiPicture.Create ("challengeprizeballs4", Example.comp.popupTrophyRenderer, new Vector2 (0, 150), "Capsule_Red.png", layer);
		Popup.comp.challengeprizeballs [3].parent = Popup.comp.popupContainer;
		
		Popup.comp.challengeprizeballs [4] = NuiPicture.Create ("challengeprizeballs5", Example.comp.popupTrophyRenderer, new Vector2 (200, 150), "Capsule_Yellow.png", layer);
		Popup.comp.challengeprizeballs [4].localRotation = 8.0f;
		Popup.comp.challengeprizeballs [4].parent = Popup.comp.popupContainer;
		
		// The gatcha machine is a button, and its touch handler below is the machine tap. The
		// knob, the sixteen mini capsules, both messages, the prize balls and the Done button are
		// all parented to it; the knob gets a 1.4 scale of its own beneath the machine's 1.4.
		Popup.comp.challengeGatcha = NuiButton.Create ("challengeGatcha", Example.comp.popupTrophyRenderer, new Vector2 (0, -10), "GachaMachine.png", "GachaMachine.png", layer);
		Popup.comp.challengeGatcha.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.challengeGatcha.parent = Popup.comp.popupContainer;
		
		Popup.comp.gatchaKnob = NuiPicture.Create ("gatchaknob", Example.comp.popupTrophyRenderer, new Vector2 (0, -140), "GachaMachine_Lever.png", layer);
		Popup.comp.gatchaKnob.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.gatchaKnob.parent = Popup.comp.challengeGatcha;
		
		// Tapping the machine does something only while the status is 2. It moves to 3 at once, so
		// a second tap in the same sequence is ignored; then it plays the knob sound and seeds the
		// flight data of the five prize balls.
		Popup.comp.challengeGatcha.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			if (playingChallengeStatus == 2){
				playingChallengeStatus = 3;
				
				Sfx.instance.Play ("knobTurn");
				
				// Start time of the next ball. It drops by 0.2 per ball, so balls 0 to 4 get times
				// 0, -0.2, -0.4, -0.6 and -0.8, each with a duration of 0.4.
				float accumTime = 0;

				int i;

				// These are the flight targets for the five prize balls, stored as pairs (endX,
				// endY). Ball i reads row[i*2] and row[i*2+1], so ball 2 flies to (-690,0).
				int[] row = { -610, 300, -720, 170, -690, 0, -540, 0, -500, 170 };
				
				// Every ball starts at (0, -270) at scale 0.65 and ends at its row pair at scale
				// 1.0 with status 0. The prize-ball taps further down only act on status 1, which
				// is set outside this handler.
				for (i = 0; i < 5; i++) {
					Popup.comp.ballData[i].startX = 0;
					Popup.comp.ballData[i].startY = -270;
					Popup.comp.ballData[i].endX = row[i * 2];
					Popup.comp.ballData[i].endY = row[i * 2 + 1];
					Popup.comp.ballData[i].startScale = 0.65f;
					Popup.comp.ballData[i].endScale = 1.0f;
					Popup.comp.ballData[i].time = accumTime;
					Popup.comp.ballData[i].duration = 0.4f;
					Popup.comp.ballData[i].status = 0;
					
					accumTime -= 0.2f;
					
					// UnityEngine.Random.Range with int arguments excludes the upper bound, so
					// this picks 0 to 6. That matches the seven capsule textures given to
					// prizeBallPic when it was created.
					Popup.comp.prizeBallPic[i].textureIndex = UnityEngine.Random.Range(0, 7);
				}
			}
		};
		
		// Sixteen (x, y) pairs for the small capsules inside the machine. Capsule i reads
		// minirow[i*2] and minirow[i*2+1], so capsule 3 sits at (-60, 5). The loop below reads all
		// 32 entries, so adding a capsule needs a new pair, a larger loop bound and a long enough
		// minichallengeprizeballs array.
		int[] minirow = { -135, 95, -30, 95, 90, 95, -60, 5, 140, 100, 30, 60, -80, 60, -95, 25, 20, 20, 120, 55, 95, 25, -20, -5, 50, -5, 80, 60, -40, 40, -125, 60 };

		string[] mcolours = { "CapsuleMini_Blue.png", "CapsuleMini_Green.png", "CapsuleMini_Orange.png", "CapsuleMini_Pink.png", "CapsuleMini_Purple.png", "CapsuleMini_Red.png", "CapsuleMini_Yellow.png" };
		
		Vector2 temppos;
		
		for (int i = 0; i < 16; i++) {
			temppos.x = minirow[i * 2];
			temppos.y = minirow[i * 2 + 1];
			Popup.comp.minichallengeprizeballs [i] = NuiMultiPicture.Create ("minichallengeprizeballs" + i, Example.comp.popupTrophyRenderer, temppos, mcolours, layer);
			// Mini capsule colours cycle through the seven textures by index. Capsules 0, 7 and 14
			// take index 0, the blue texture, and capsule 15 takes index 1, the green one.
			Popup.comp.minichallengeprizeballs [i].textureIndex = i % 7;
			Popup.comp.minichallengeprizeballs [i].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			Popup.comp.minichallengeprizeballs [i].parent = Popup.comp.challengeGatcha;
		}
		
		Popup.comp.gatchaMessage = NuiText.Create ("gatchaMessage", Example.comp.popupFontRenderer, new Vector2 (0, -350), TextHandler.GetString ("tapgatchaMess"), 0.8f, challengecol, layer);
		Popup.comp.gatchaMessage.parent = Popup.comp.challengeGatcha;
		
		// Resting positions of the five prize ball buttons, pictures and tile backs, read in pairs
		// like row in the machine handler. They are a separate table from those flight targets:
		// ball 0 rests at (-610, 200) but its flight ends at (-610, 300), so editing one table
		// does not move the other.
		int[] row2 = { -610, 200, -720, 65, -690, -100, -540, -100, -510, 65 };
		
		string[] prizeBallPaths = { "Capsule_Blue.png", "Capsule_Green.png", "Capsule_Orange.png", "Capsule_Pink.png", "Capsule_Purple.png", "Capsule_Red.png", "Capsule_Yellow.png" };

		string[] prizeTilePaths = { "Capsule_White.png", "Capsule_Coin.png", "Capsule_Token.png" };

		// For each of the five prize slots this makes a tappable button, a picture that can switch
		// between seven capsule colours, a tile back that can switch between three faces, and an
		// empty text 100 units wide on the tile back. The first three share the same position.
		for (int i = 0; i < 5; i++) {
			temppos.x = row2[i * 2];
			temppos.y = row2[i * 2 + 1];
			Popup.comp.prizeBall [i] = NuiButton.Create ("prizeBall" + i, Example.comp.popupTrophyRenderer, temppos, "Capsule_Red.png", "Capsule_Red.png", layer);
			Popup.comp.prizeBall [i].parent = Popup.comp.challengeGatcha;
			
			Popup.comp.prizeBallPic [i] = NuiMultiPicture.Create ("prizeBallPic" + i, Example.comp.popupTrophyRenderer, temppos, prizeBallPaths, layer);
			Popup.comp.prizeBallPic [i].parent = Popup.comp.challengeGatcha;
			
			Popup.comp.prizeTileBack [i] = NuiMultiPicture.Create ("prizeTileBack" + i, Example.comp.popupTrophyRenderer, temppos, prizeTilePaths, layer);
			Popup.comp.prizeTileBack [i].parent = Popup.comp.challengeGatcha;
			
			Popup.comp.prizeTileBackText [i] = NuiFlowingText.Create ("prizeTileBackText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 60), 100, string.Empty, 0.55f, UnityEngine.Color.white, layer);
			Popup.comp.prizeTileBackText [i].parent = Popup.comp.prizeTileBack [i];
		}
		
		// A prize ball tap counts only once the status is 5 or more. It moves that ball's data
		// from status 1 to 2 and plays the knob sound; in any other ball status the sound still
		// plays and nothing else changes. The five handlers differ only in the index they use.
		Popup.comp.prizeBall [0].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			if (playingChallengeStatus >= 5) {
				if (Popup.comp.ballData[0].status == 1) {
					Popup.comp.ballData[0].status = 2;
				}
				Sfx.instance.Play ("knobTurn");
			}
		};
		
		Popup.comp.prizeBall [1].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			if (playingChallengeStatus >= 5) {
				if (Popup.comp.ballData[1].status == 1) {
					Popup.comp.ballData[1].status = 2;
				}
				Sfx.instance.Play ("knobTurn");
			}
		};
		
		Popup.comp.prizeBall [2].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			if (playingChallengeStatus >= 5) {
				if (Popup.comp.ballData[2].status == 1) {
					Popup.comp.ballData[2].status = 2;
				}
				Sfx.instance.Play ("knobTurn");
			}
		};
		
		Popup.comp.prizeBall [3].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			if (playingChallengeStatus >= 5) {
				if (Popup.comp.ballData[3].status == 1) {
					Popup.comp.ballData[3].status = 2;
				}
				Sfx.instance.Play ("knobTurn");
			}
		};
		
		Popup.comp.prizeBall [4].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			if (playingChallengeStatus >= 5) {
				if (Popup.comp.ballData[4].status == 1) {
					Popup.comp.ballData[4].status = 2;
				}
				Sfx.instance.Play ("knobTurn");
			}
		};
		
		// The tap-to-open text sits at (-620, -250), below the column of prize balls that lies
		// between x -720 and -500, and wraps at 350 units.
		Popup.comp.gatchaMessage2 = NuiFlowingText.Create ("gatchaMessage2", Example.comp.popupFontRenderer, new Vector2 (-620, -250), 350, TextHandler.GetString ("taptoopenMess"), 0.8f, UnityEngine.Color.white, layer);
		Popup.comp.gatchaMessage2.parent = Popup.comp.challengeGatcha;
		
		Popup.comp.gatchaDone = NuiButton.Create ("gatchaDone", Example.comp.popupTrophyRenderer, new Vector2 (-620, 0), "Button_24HourChallengeDone_An.png", "Button_24HourChallengeDone_Ap.png", layer);
		Popup.comp.gatchaDone.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		// Done ends the challenge and returns to the front end. It clears the challenge visuals,
		// puts the status back to 0, reapplies the music volume, switches off all 144 mahjong
		// panel tiles and the five prize tiles, starts the fade, and sets the new-game state to
		// OFF. It then closes the popup the same way the other close paths do:
		// restoreDisabledButtons runs before the container is hidden.
		Popup.comp.gatchaDone.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Grid.comp.specialbackgroundChallenge.hidden = true;
			// The solved board's fanfare and last pair stay up until hidden, as the menu return does.
			Grid.comp.tilefanfare.hiddenRecursive = true;
			FrontEnd.comp.SwitchAllMahjongTilesOnOff (false);
			playingChallengeStatus = 0;
			Music.instance.SetVolume ();
				
			// The mahjong tile panel is treated as exactly 144 entries. This bound has to match
			// the length of FrontEnd.comp.mahjongtilespanel, or the loop stops short or throws
			// IndexOutOfRangeException.
			for (int i2 = 0; i2 < 144; i2++){
				FrontEnd.comp.mahjongtilespanel[i2].gameObject.SetActive(false);
			}
				
			// Each prize tile's mesh is resized to the size kept in its ball's endScaleX and
			// endScaleY before the tile is deactivated, so the tile holds that size when it is
			// next activated.
			for (int i2 = 0; i2 < 5; i2++) {
				Vector2 temppos2;
				temppos2.x = Popup.comp.ballData[i2].endScaleX;
				temppos2.y = Popup.comp.ballData[i2].endScaleY;
				FrontEnd.comp.mahjongprizetiles [i2].size = temppos2;
				FrontEnd.comp.mahjongprizetiles [i2].UpdateMesh ();
				FrontEnd.comp.mahjongprizetiles[i2].gameObject.SetActive(false);
			}
			
			// Setting the fade direction and resetting the value together starts FrontEnd's fade
			// from zero.
			FrontEnd.comp.fadeDir = 1;
			FrontEnd.comp.fadeVal = 0;
			Example.newGameStatus = (int)Example.newgamestatus.OFF;
			
			PlayerProgress.AdvancePromoOrSocial();
			
			Popup.comp.restoreDisabledButtons ();
			Popup.comp.popupContainer.hiddenRecursive = true;
			FrontEnd.comp.fadebackground.hidden = true;
			Popup.comp.doingPopup = false;
			Popup.comp.popupStatus = Popup.popupstatus.START;
			// updateTimeFlag takes whatever restartTimerFlag held, and the flag is then cleared,
			// so a request to restart the timer survives only one close.
			Example.comp.updateTimeFlag = Popup.comp.restartTimerFlag;
			Popup.comp.restartTimerFlag = false;
		};
		
		Popup.comp.gatchaDone.parent = Popup.comp.challengeGatcha;
		//---
		Popup.comp.gatchaDoneText = NuiText.Create ("gatchaDoneText", Example.comp.popupFontRenderer, new Vector2 (0, 40), TextHandler.GetString ("doneMess"), 1.0f, UnityEngine.Color.white, layer);
		Popup.comp.gatchaDoneText.parent = Popup.comp.gatchaDone;
		//----
		Popup.comp.tilesCollectedText = NuiFlowingText.Create ("tilesCollectedText", Example.comp.popupFontRenderer, new Vector2 (0, 360), 700, string.Empty, 0.8f, challengecol, layer);
		Popup.comp.tilesCollectedText.parent = Popup.comp.challengeGatcha;
		//-----
		UnityEngine.Color bg = UnityEngine.Color.white;

		bg.r = (180.0f / 255.0f);
		bg.g = (155.0f / 255.0f);
		bg.b = (137.0f / 255.0f);
		
		// Small beige text, (180, 155, 137) out of 255, below the machine: 0.5 scale, lines at 75%
		// spacing, 750 units wide, empty at creation.
		Popup.comp.keepplayingchallengeText = NuiFlowingText.Create ("keepplayingchallengeText", Example.comp.popupFontRenderer, new Vector2 (0, -355), 750, string.Empty, 0.5f, bg, layer);
		Popup.comp.keepplayingchallengeText.lineSpacingScale = 0.75f;
		Popup.comp.keepplayingchallengeText.parent = Popup.comp.challengeGatcha;
		
		layer = 5;
		big = 0.7f;
		Popup.comp.popuptext1 = NuiFlowingText.Create ("popuptext1", Example.comp.popupFontRenderer, new Vector2 (0, 364), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext1.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext2 = NuiFlowingText.Create ("popuptext2", Example.comp.popupFontRenderer, new Vector2 (0, 112), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext2.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext3 = NuiFlowingText.Create ("popuptext3", Example.comp.popupFontRenderer, new Vector2 (0, 56), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext3.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext4 = NuiFlowingText.Create ("popuptext4", Example.comp.popupFontRenderer, new Vector2 (0, 0), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext4.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext5 = NuiFlowingText.Create ("popuptext5", Example.comp.popupFontRenderer, new Vector2 (0, -84), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext5.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext6 = NuiFlowingText.Create ("popuptext6", Example.comp.popupFontRenderer, new Vector2 (0, -140), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext6.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext7 = NuiFlowingText.Create ("popuptext7", Example.comp.popupFontRenderer, new Vector2 (0, -196), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext7.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext8 = NuiFlowingText.Create ("popuptext8", Example.comp.popupFontRenderer, new Vector2 (0, -252), 861, string.Empty, big, textcol, layer);
		Popup.comp.popuptext8.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext1.lineSpacingScale = 0.8f;
		Popup.comp.popuptext2.lineSpacingScale = 0.8f;
		Popup.comp.popuptext3.lineSpacingScale = 0.8f;
		Popup.comp.popuptext4.lineSpacingScale = 0.8f;
		Popup.comp.popuptext5.lineSpacingScale = 0.8f;
		Popup.comp.popuptext6.lineSpacingScale = 0.8f;
		Popup.comp.popuptext7.lineSpacingScale = 0.8f;
		Popup.comp.popuptext8.lineSpacingScale = 0.8f;
		UnityEngine.Color white = UnityEngine.Color.white;
		Popup.comp.popupbackground = NuiPicture.Create ("popupfadebackground", Example.comp.popupBlendRenderer, new Vector2 (0, 0), "Box_Menu_An.png", layer);
		Popup.comp.popupbackground.parent = Popup.comp.popupContainer;
		Popup.comp.popupbackground.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.popupminibackground = NuiPicture.Create ("popupminibackground", Example.comp.popupBlendRenderer, new Vector2 (-165, -100), "Box_Information_Bn.png", layer);
		Popup.comp.popupminibackground.parent = Popup.comp.popupContainer;
		Popup.comp.popupminibackground.scale = new UnityEngine.Vector2 (1.0f, 0.875f);
		Popup.comp.popupminibackground.colour = white;
		Popup.comp.popupminibackground.scale = new UnityEngine.Vector2 (1.3f, 1.3f);
		
		// First play button, which pays for the challenge with coins. Pressing it always sets the
		// status to 1, even when the player cannot pay.
		Popup.comp.playchallenge1button = NuiButton.Create ("playchallengebutton1", Example.comp.popupBlendRenderer, new Vector2 (0, -80), "Button_Play_An.png", "Button_Play_Ap.png", 4);
		Popup.comp.playchallenge1button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			playingChallengeStatus = 1;
			
			// Coins are compared with >=, so exact change is enough. With CoinsNeededForChallenge
			// at 50, 50 or 60 coins pass and leave 0 or 10, while 49 coins lead to the
			// not-enough-coins popup. The paying path closes the popup and sets updateTimeFlag
			// true; the other path keeps the popup open and pushes the new screen.
			if (PlayerProgress.GetCoins () >= PlayerProgress.CoinsNeededForChallenge) {
				PlayerProgress.SpendCoins (PlayerProgress.CoinsNeededForChallenge);
				
				Popup.comp.restoreDisabledButtons ();
				Popup.comp.popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				Popup.comp.doingPopup = false;
				Popup.comp.popupStatus = Popup.popupstatus.START;
				Example.comp.updateTimeFlag = true;
			} else {
				// The coins popup is pushed on top of the current one by raising the index before
				// writing, and buyingCoinsFromChallengeStartup records that the push came from the
				// challenge start.
				buyingCoinsFromChallengeStartup = true;
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.NOT_ENOUGH_COINS_CHALLENGE;
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			}
		};
		Popup.comp.playchallenge1button.parent = Popup.comp.popupContainer;
	
		Popup.comp.playchallenge2button = NuiButton.Create ("playchallengebutton2", Example.comp.popupBlendRenderer, new Vector2 (0, -310), "Button_Play_An.png", "Button_Play_Ap.png", 4);
		// Second play button, which starts the challenge through a video ad instead of coins. The
		// status and the video flag are both set before ShowAVideoAd is entered.
		Popup.comp.playchallenge2button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			playingChallengeStatus = 1;
			playVideoForChallenge = true;
			VideoAdCascade.instance.ShowAVideoAd(false);
		};
		
		// Half-transparent grey, Color.grey with alpha 0.5, used for the ad play button's locked
		// state.
		UnityEngine.Color lockedColour = UnityEngine.Color.grey;
		lockedColour.a = 0.5f;
		Popup.comp.playchallenge2button.lockedColour = lockedColour;
		
		
		Popup.comp.playchallenge2button.parent = Popup.comp.popupContainer;

		Popup.comp.playchallenge1button.scale = new UnityEngine.Vector2 (1.5f, 1.5f);
		Popup.comp.playchallenge2button.scale = new UnityEngine.Vector2 (1.5f, 1.5f);
			
		Popup.comp.challengebutton1label1 = NuiText.Create ("challengebutton1label1", Example.comp.popupFontRenderer, new Vector2 (0, 80), string.Empty, 1.0f, UnityEngine.Color.white, 4);
		Popup.comp.challengebutton1label1.parent = Popup.comp.playchallenge1button;
		Popup.comp.challengebutton1label2 = NuiText.Create ("challengebutton1label2", Example.comp.popupFontRenderer, new Vector2 (0, 0), string.Empty, 0.65f, UnityEngine.Color.white, 4);
		Popup.comp.challengebutton1label2.parent = Popup.comp.playchallenge1button;
		
		Popup.comp.challengebutton2label1 = NuiText.Create ("challengebutton2label1", Example.comp.popupFontRenderer, new Vector2 (0, 80), string.Empty, 1.0f, UnityEngine.Color.white, 4);
		Popup.comp.challengebutton2label1.parent = Popup.comp.playchallenge2button;
		Popup.comp.challengebutton2label2 = NuiText.Create ("challengebutton2label2", Example.comp.popupFontRenderer, new Vector2 (0, 0), string.Empty, 0.65f, UnityEngine.Color.white, 4);
		Popup.comp.challengebutton2label2.parent = Popup.comp.playchallenge2button;
		
		UnityEngine.Color green = UnityEngine.Color.green;
		green.r = 0.4737255f;
		green.g = 0.74352944f;
		green.b = 0.056470588f;
		// Facebook share button with a token icon and green text; the green is about (0.474,
		// 0.744, 0.056). The Twitter button below is built the same way at the mirrored x of -230.
		Popup.comp.faceBookButton = NuiButton.Create ("facebookbutton", Example.comp.popupBlendRenderer, new Vector2 (230, 40), "Button_Facebook_Bn.png", "Button_Facebook_Bp.png", 4);
		Popup.comp.faceBookButton.parent = Popup.comp.popupContainer;
		Popup.comp.faceBookButtonText = NuiText.Create ("facebookbuttonText", Example.comp.popupFontRenderer, new Vector2 (25, -12.5f), string.Empty, 0.40625f, green, 4);
		Popup.comp.faceBookButtonText.parent = Popup.comp.faceBookButton;
		
		Popup.comp.faceBookButtonPicture = NuiPicture.Create ("facebookbuttonPicture", Example.comp.popupBlendRenderer, new Vector2 (-25, -31.25f), "Hud_Tokens_An.png", 4);
		Popup.comp.faceBookButtonPicture.scale = new UnityEngine.Vector2 (0.6f, 0.6f);
		Popup.comp.faceBookButtonPicture.parent = Popup.comp.faceBookButton;
		
		// The post text depends on facebookposttype: 0 for the themed puzzle message naming the
		// first valid grid, 1 for a quest status message, 2 for a beaten challenge message. The
		// button hides itself first, so it is gone for the rest of this popup.
		Popup.comp.faceBookButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.faceBookButton.hiddenRecursive = true;
			string intro = string.Empty;
			
			if (Popup.comp.facebookposttype == 0) {
				intro = TextHandler.GetString ("PCthemedsectionMess");
				intro += " ";
				intro += TextHandler.GetString ("getitfreeMess");
				if (Example.GetLanguageEnum () == Example.lang.ENGLISH) {
					// Only in English, the puzzle name is inserted at the first "xxxx", and every
					// "xxxx" is then removed by Replace with null. The English string must contain
					// xxxx: otherwise IndexOf returns -1 and Insert throws
					// ArgumentOutOfRangeException. For instance, "Play xxxx now" with the name
					// "Lotus" becomes "Play Lotusxxxx now" and then "Play Lotus now".
					intro = intro.Insert (intro.IndexOf ("xxxx"), TextDataCreator.comp.getPuzzleNameString (Grid.comp.validGrids [0]));
					intro = intro.Replace ("xxxx", null);
					intro += "\n\r";
				}
			}
				
			if (Popup.comp.facebookposttype == 1) {
				intro = TextHandler.GetString ("MJfbbeatenquestMess");
				// The status level key is built from quests beaten divided by three, plus one,
				// with integer division. Seven quests give 7 / 3 = 2, so the key is
				// PCstatuslevel3Mess. The level name is wrapped in single quotes and followed by
				// the get-it-free text.
				string s = "PCstatuslevel" + (((PlayerProgress.GetNumberOfQuestsBeaten ()) / 3) + 1) + "Mess";
				string s2 = "'" + TextHandler.GetString (s) + "'";
				intro += s2;
				intro += ".  ";
				intro += TextHandler.GetString ("getitfreeMess");
			}
			
			if (Popup.comp.facebookposttype == 2) {
				intro = TextHandler.GetString ("fbbeatenchallengesectionMess");
				intro = intro + " " + TextHandler.GetString ("getitfreeMess");
			}
			
			FacebookWBCW.comp.Post (intro);
		};

		// This handler is added to a static event each time CreatePopup runs; FacebookWBCW drops it
		// when the scene is destroyed.
		FacebookWBCW.postSuccessfulAction += delegate(bool success, string msg) {
			
			// Posts of type 0 or 2 share one counter. The first post (counter 0) gives the
			// configured tokens and sets the counter to 1. Later posts only count up, and once the
			// count passes NumFaceBookPostsForFreeToken it returns to 0, so the next post pays
			// again. With that setting at 3: post 1 pays (0 to 1), posts 2 to 4 take it to 2, 3
			// and 4, and because 4 > 3 it resets to 0, so post 5 pays.
			if (Popup.comp.facebookposttype == 0 || Popup.comp.facebookposttype == 2) {
				if (PlayerProgress.GetNumFaceBookPosts () == 0) {
					PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForFacebookPost"));
					PlayerProgress.SetNumFaceBookPosts (PlayerProgress.GetNumFaceBookPosts () + 1);
				} else {
					PlayerProgress.SetNumFaceBookPosts (PlayerProgress.GetNumFaceBookPosts () + 1);
					int posts = PlayerProgress.GetNumFaceBookPosts ();
					
					int postsForFreeToken = Dravevia.ConfigHandler.GetInt("NumFaceBookPostsForFreeToken");
					
					if (posts > postsForFreeToken) {
						PlayerProgress.SetNumFaceBookPosts (0);
					}
				}
			}
			
			// Quest posts (type 1) pay their own configured token amount on every post, with no
			// counter. After the reward, every post type logs the same analytics event.
			if (Popup.comp.facebookposttype == 1) {
				PlayerProgress.GiveTokens (Dravevia.ConfigHandler.GetInt("NumTokensForQuestFacebookPost"));
			}
			
			Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_POSTED_TO_FACEBOOK);
		};
		
		Popup.comp.twitterButton = NuiButton.Create ("twitterButton", Example.comp.popupBlendRenderer, new Vector2 (-230, 40), "Button_Twitter_Bn.png", "Button_Twitter_Bp.png", 4);
		Popup.comp.twitterButton.parent = Popup.comp.popupContainer;
		Popup.comp.twitterButtonText = NuiText.Create ("twitterButtonText", Example.comp.popupFontRenderer, new Vector2 (25, -12.5f), string.Empty, 0.40625f, green, 4);
		Popup.comp.twitterButtonText.parent = Popup.comp.twitterButton;
		
		Popup.comp.twitterButtonPicture = NuiPicture.Create ("twitterButtonPicture", Example.comp.popupBlendRenderer, new Vector2 (-25, -31.25f), "Hud_Tokens_An.png", 4);
		Popup.comp.twitterButtonPicture.scale = new UnityEngine.Vector2 (0.6f, 0.6f);
		Popup.comp.twitterButtonPicture.parent = Popup.comp.twitterButton;
		
		// Tweet text follows the same three types as the Facebook post, but types 0 and 2 append
		// MJtwitterURLMess after a line break instead of the get-it-free text. The post type is
		// passed on to PostTweet. For type 0 in English the same xxxx rule applies, so that
		// localised string must contain it too.
		Popup.comp.twitterButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.twitterButton.hiddenRecursive = true;
			string intro = string.Empty;
			
			if (Popup.comp.facebookposttype == 0) {
				intro = TextHandler.GetString ("MJthemedsectionTwitterMess");
				intro = intro + "\n\r" + TextHandler.GetString ("MJtwitterURLMess");
				if (Example.GetLanguageEnum () == Example.lang.ENGLISH) {
					intro = intro.Insert (intro.IndexOf ("xxxx"), TextDataCreator.comp.getPuzzleNameString (Grid.comp.validGrids [0]));
					intro = intro.Replace ("xxxx", null);
					intro += "\n\r";
				}
			}
				
			if (Popup.comp.facebookposttype == 1) {
				intro = TextHandler.GetString ("MJtwitterbeatenquestMess");
				string s = "PCstatuslevel" + (((PlayerProgress.GetNumberOfQuestsBeaten ()) / 3) + 1) + "Mess";
				string s2 = "'" + TextHandler.GetString (s) + "'";
				intro += s2;
				intro += ".  ";
				intro += TextHandler.GetString ("getitfreeMess");
			}

			if (Popup.comp.facebookposttype == 2) {
				intro = TextHandler.GetString ("fbbeatenchallengesectionMess");
				intro = intro + "\n\r" + TextHandler.GetString ("MJtwitterURLMess");
			}
			
			Twitter.comp.PostTweet(intro, Popup.comp.facebookposttype);
		};
		
		Popup.comp.popupTitle = NuiText.Create ("popupTitle", Example.comp.popupFontRenderer, new Vector2 (0, 330), TextHandler.GetString ("pauseMess"), 0.85f, UnityEngine.Color.white, 5);
		Popup.comp.popupTitle.parent = Popup.comp.popupContainer;
		Popup.comp.xButton = NuiButton.Create ("popupxbutton", Example.comp.popupBlendRenderer, new Vector2 (413, 442.4f), "Button_Close_An.png", "Button_Close_Ap.png", 4);
		Popup.comp.xButton.parent = Popup.comp.popupContainer;
		
		// The close and back buttons mirror each other at x ±413 near the top. Their work is done
		// by processXButtonPress and processBackButtonPress on Popup, not in this class.
		Popup.comp.xButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processXButtonPress ();
		};
		
		Popup.comp.xButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.backButton = NuiButton.Create ("popupbackbutton", Example.comp.popupBlendRenderer, new Vector2 (-413, 442.4f), "Button_Back_An.png", "Button_Back_Ap.png", 4);
		Popup.comp.backButton.parent = Popup.comp.popupContainer;
		
		Popup.comp.backButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processBackButtonPress ();
		};
		
		Popup.comp.backButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		float y0;
		
		y0 = 140.0f;
		
		float buttonSpacing = 100.0f;
		
		// y0 is in unscaled units, and most rows multiply by 1.4: the coins button sits at 140 ×
		// 1.4 = 196 and the tokens button at (140 - 114) × 1.4 = 36.4. Both call the same press
		// methods as menu buttons 0 and 1, so what they do depends on the current popupID.
		Popup.comp.coinsButton = NuiButton.Create ("coinsButton", Example.comp.popupBlendRenderer, new Vector2 (0, y0 * (2.0f * 0.7f)), "Button_MenuCoins_An.png", "Button_MenuCoins_An.png", "Button_Menu_An.png", 4);
		Popup.comp.coinsButton.parent = Popup.comp.popupContainer;
		Popup.comp.tokensButton = NuiButton.Create ("tokensButton", Example.comp.popupBlendRenderer, new Vector2 (0, (y0 - 114) * (2.0f * 0.7f)), "Button_MenuTokens_An.png", "Button_MenuTokens_An.png", "Button_Menu_An.png", 4);
		Popup.comp.tokensButton.parent = Popup.comp.popupContainer;
		Popup.comp.coinsButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.tokensButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		UnityEngine.Color td = UnityEngine.Color.gray;
		
		Popup.comp.tokensButton.downColour = td;
		Popup.comp.coinsButton.downColour = td;
		Popup.comp.coinsButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress0 ();
		};
		
		Popup.comp.tokensButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress1 ();
		};
		
		//----
		big = 1.05f;
		Popup.comp.coinsbuttonLabel = NuiFlowingText.Create ("coinsbuttonLabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 500, string.Empty, big, textcol, 3);
		Popup.comp.coinsbuttonLabel.parent = Popup.comp.coinsButton;
		
		Popup.comp.tokensbuttonLabel = NuiFlowingText.Create ("tokensbuttonLabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 500, string.Empty, big, textcol, 3);
		Popup.comp.tokensbuttonLabel.parent = Popup.comp.tokensButton;
		
		// Create the five buttons
		
		for (int i = 0; i < 5; i++) {
			// The five menu buttons are 100 units apart in unscaled y starting at 140, so 140, 40,
			// -60, -160, -260. Unlike the buttons further down, these positions are not multiplied by 1.4.
			Popup.comp.popupButton [i] = NuiButton.Create ("popupbutton", Example.comp.popupBlendRenderer, new Vector2 (0, y0 - (i * buttonSpacing)), "Button_Menu_An.png", "Button_Menu_An.png", "Button_Menu_An.png", 4);
			Popup.comp.popupButton [i].upColour = Grid.popupbuttoncolup;
			Popup.comp.popupButton [i].downColour = Grid.popupbuttoncoldown;
			Popup.comp.popupButton [i].lockedColour = Grid.popupbuttoncoldown;
			Popup.comp.popupButton [i].parent = Popup.comp.popupContainer;
			Popup.comp.popupButton [i].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		}
		
		// Buttons 0 to 4 hand off to the numbered press methods: 0 and 1 live on Popup, and 2 to 4
		// are in this class further down. Each method decides from Popup.comp.popupID what the
		// press means.
		Popup.comp.popupButton [0].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress0 ();
		};
		
		Popup.comp.popupButton [1].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress1 ();
		};
		
		Popup.comp.popupButton [2].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress2 ();
		};
		
		Popup.comp.popupButton [3].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress3 ();
		};
		
		Popup.comp.popupButton [4].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress4 ();
		};
		// Buttons 5 and 6 sit side by side at x ±245 on the row of button 3, which after scaling
		// is (140 - 3 × 100) × 1.4 = -224.
		Popup.comp.popupButton [5] = NuiButton.Create ("popupbutton", Example.comp.popupBlendRenderer, new Vector2 (245, ((y0 - (3 * buttonSpacing)) * (2.0f * 0.7f))), "Button_Menu_Cn.png", "Button_Menu_Cn.png", 4);
		Popup.comp.popupButton [5].upColour = Grid.popupbuttoncolup;
		Popup.comp.popupButton [5].downColour = Grid.popupbuttoncoldown;
		
		Popup.comp.popupButton [5].parent = Popup.comp.popupContainer;
		
		Popup.comp.popupButton [5].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress5 ();
		};
		
		Popup.comp.popupButton [5].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.popupButton [6] = NuiButton.Create ("popupbutton", Example.comp.popupBlendRenderer, new Vector2 (-245, ((y0 - (3 * buttonSpacing)) * (2.0f * 0.7f))), "Button_Menu_Cn.png", "Button_Menu_Cn.png", 4);
		Popup.comp.popupButton [6].upColour = Grid.popupbuttoncolup;
		Popup.comp.popupButton [6].downColour = Grid.popupbuttoncoldown;
		
		Popup.comp.popupButton [6].parent = Popup.comp.popupContainer;
		
		Popup.comp.popupButton [6].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress6 ();
		};
		
		Popup.comp.popupButton [6].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		// Button 7 sits at x -42 and y (140 - 437) × 1.4 = -415.8, near the bottom of the box.
		Popup.comp.popupButton [7] = NuiButton.Create ("popupbutton", Example.comp.popupBlendRenderer, new Vector2 (-42, ((y0 - 437) * (2.0f * 0.7f))), "Button_Menu_Cn.png", "Button_Menu_Cn.png", 4);
		Popup.comp.popupButton [7].upColour = Grid.popupbuttoncolup;
		Popup.comp.popupButton [7].downColour = Grid.popupbuttoncoldown;
		
		Popup.comp.popupButton [7].parent = Popup.comp.popupContainer;
		Popup.comp.popupButton [7].scale = new UnityEngine.Vector2 (0.7f, 1.0f);
		
		Popup.comp.popupButton [7].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress7 ();
		};
		
		Popup.comp.popupButton [7].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		// Buttons 8 and 9 sit at x ∓145 × 1.4 = ∓203 and y (140 + 50 - 342) × 1.4 = -212.8.
		Popup.comp.popupButton [8] = NuiButton.Create ("popupbutton", Example.comp.popupBlendRenderer, new Vector2 (-145.0f * (2.0f * 0.7f), ((y0 + (0.5f * buttonSpacing) - 342) * (2.0f * 0.7f))), "Button_Menu_Bn.png", "Button_Menu_Bn.png", 4);
		Popup.comp.popupButton [8].upColour = Grid.popupbuttoncolup;
		Popup.comp.popupButton [8].downColour = Grid.popupbuttoncoldown;
		Popup.comp.popupButton [8].parent = Popup.comp.popupContainer;
		Popup.comp.popupButton [8].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress8 ();
		};
		
		Popup.comp.popupButton [8].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.popupButton [9] = NuiButton.Create ("popupbutton", Example.comp.popupBlendRenderer, new Vector2 (145.0f * (2.0f * 0.7f), ((y0 + (0.5f * buttonSpacing) - 342) * (2.0f * 0.7f))), "Button_Menu_Bn.png", "Button_Menu_Bn.png", 4);
		Popup.comp.popupButton [9].upColour = Grid.popupbuttoncolup;
		Popup.comp.popupButton [9].downColour = Grid.popupbuttoncoldown;
		Popup.comp.popupButton [9].parent = Popup.comp.popupContainer;
		
		Popup.comp.popupButton [9].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress9 ();
		};
		
		Popup.comp.popupButton [9].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		
		//---
		
		UnityEngine.Color bb = UnityEngine.Color.white;
		// One colour is stepped from blue towards green with red held at 0. Button 0 gets (0,
		// 0.47, 0.83), 1 gets (0, 0.59, 0.79) and 2 gets (0, 0.73, 0.78); 3, 7, 8 and 9 share (0,
		// 0.79, 0.67), and 4, 5 and 6 share (0, 0.76, 0.55). These replace the up colours taken
		// from Grid above, and since Color is a struct each assignment keeps the value of that
		// moment.
		bb.r = 0;
		bb.g = 0.47f;
		bb.b = 0.83f;
		Popup.comp.popupButton [0].upColour = bb;
		
		bb.g = 0.59f;
		bb.b = 0.79f;
		Popup.comp.popupButton [1].upColour = bb;

		bb.g = 0.73f;
		bb.b = 0.78f;
		Popup.comp.popupButton [2].upColour = bb;
		bb.g = 0.79f;
		bb.b = 0.67f;
		Popup.comp.popupButton [3].upColour = bb;
		Popup.comp.popupButton [7].upColour = bb;
		Popup.comp.popupButton [8].upColour = bb;
		Popup.comp.popupButton [9].upColour = bb;
		bb.g = 0.76f;
		bb.b = 0.55f;
		Popup.comp.popupButton [4].upColour = bb;
		Popup.comp.popupButton [5].upColour = bb;
		Popup.comp.popupButton [6].upColour = bb;
		
		//
		Popup.comp.PauseIconStore = NuiPicture.Create ("PauseIconStore", Example.comp.popupBlendRenderer, new Vector2 (315, 150), "Icon_MenuStore_An.png", 3);
		// The store, progress and help icons share the position (315, 150) on layer 3.
		Popup.comp.PauseIconStore.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconStore.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.PauseIconProgress = NuiPicture.Create ("PauseIconProgress", Example.comp.popupBlendRenderer, new Vector2 (315, 150), "Icon_MenuProgress_An.png", 3);
		Popup.comp.PauseIconProgress.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconProgress.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.PauseIconDailyRewards = NuiPicture.Create ("PauseIconDailyRewards", Example.comp.popupBlendRenderer, new Vector2 (315, 150), "Icon_MenuHelp_An.png", 3);
		Popup.comp.PauseIconDailyRewards.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconDailyRewards.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		
		
		Popup.comp.popuphelpexclamation = NuiPicture.Create ("popuphelpexclamation", Example.comp.popupBlendRenderer, new Vector2 (-315, -52), "Icon_MenuExplanationMark_An.png", 3);
		Popup.comp.popuphelpexclamation.parent = Popup.comp.popupContainer;
		Popup.comp.popuphelpexclamation.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		

		//---
		
		for (int i = 0; i < 5; i++) {
			big = 1.05f;
			// The main labels on buttons 0 to 4 sit 56 units up and wrap at 700 units.
			Popup.comp.popupLabel [i] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 700, string.Empty, big, textcol, 3);
			Popup.comp.popupLabel [i].parent = Popup.comp.popupButton [i];
		}
		
		// The smaller second line, in the second text colour, goes on buttons 0 to 8; button 9
		// gets none.
		for (int i = 0; i < 9; i++) {
			big = 0.56f;
			Popup.comp.popupLabel2 [i] = NuiFlowingText.Create ("popuplabel2", Example.comp.popupFontRenderer, new Vector2 (0, 0), 700, string.Empty, big, textcol2, 3);
			Popup.comp.popupLabel2 [i].parent = Popup.comp.popupButton [i];
		}
		
		big = 1.05f;
		// Labels 5 to 9 are narrower (336, 210 or 280 units wide) to match their buttons, and each
		// starts with a preset text.
		Popup.comp.popupLabel [5] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 336, TextHandler.GetString ("moreMess"), big, textcol, 3);
		Popup.comp.popupLabel [5].parent = Popup.comp.popupButton [5];
		
		big = 0.63f;
		Popup.comp.popupLabel [6] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 336, TextHandler.GetString ("mainmenuMess"), big, textcol, 3);
		Popup.comp.popupLabel [6].parent = Popup.comp.popupButton [6];
		Popup.comp.popupLabel [6].lineSpacingScale = 0.85f;
		
		big = 0.63f;
		Popup.comp.popupLabel [7] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 210, TextHandler.GetString ("mainmenuMess"), big, textcol, 3);
		Popup.comp.popupLabel [7].parent = Popup.comp.popupButton [7];
		Popup.comp.popupLabel [7].lineSpacingScale = 0.85f;
		Popup.comp.popupLabel [7].text = TextHandler.GetString ("freetokensFlurryMess");
		
		big = 1.05f;
		Popup.comp.popupLabel [8] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 56), 280, TextHandler.GetString ("settingsMess"), big, textcol, 3);
		Popup.comp.popupLabel [8].parent = Popup.comp.popupButton [8];
		
		big = 0.84f;
		Popup.comp.popupLabel [9] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 42), 280, TextHandler.GetString ("mainmenuMess"), big, textcol, 3);
		Popup.comp.popupLabel [9].parent = Popup.comp.popupButton [9];
		Popup.comp.popupLabel [9].lineSpacingScale = 0.8f;
		
		// The achievements button at y -364 opens the platform's achievement list through
		// SocialGamingManager.system.
		Popup.comp.iosAchievement = NuiButton.Create ("iosachievement", Example.comp.popupBlendRenderer, new Vector2 (0, -364), "Button_GameCircle_An.png", "Button_GameCircle_Ap.png", 4);
		Popup.comp.iosAchievement.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.iosAchievement.parent = Popup.comp.popupContainer;
		
		Popup.comp.iosAchievement.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			SocialGamingManager.system.ShowAchievements ();
		};
		
		// The chest picture can switch between four textures, two reward-box faces and two
		// gift-box faces. This method does not choose which one is shown.
		string[] MainMenuPaths = { "Icon_RewardBox_An.png", "Icon_RewardBox_Ao.png", "Icon_Giftbox_An.png", "Icon_Giftbox_Ao.png" };
		Popup.comp.TreasureChestPicture = NuiMultiPicture.Create ("TreasureChestPicture", Example.comp.popupBlendRenderer, new Vector2 (0, 52), MainMenuPaths, 5);
		Popup.comp.TreasureChestPicture.parent = Popup.comp.popupContainer;
		Popup.comp.TreasureChestPicture.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.TreasureBoxBubble = NuiPicture.Create ("TreasureBoxBubble", Example.comp.popupBlendRenderer, new Vector2 (-160, 80), "Box_RewardBubble_An.png", 5);
		Popup.comp.TreasureBoxBubble.parent = Popup.comp.TreasureChestPicture;
		Popup.comp.TreasureBoxBubble.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		// The bubble texts start as "75" and "Coins" in yellow, and are recoloured white a few
		// lines below.
		Popup.comp.TreasureBoxBubbleText1 = NuiText.Create ("TreasureBoxBubbleText1", Example.comp.popupFontRenderer, new Vector2 (0, 98), "75", 1.9f * 0.7f, UnityEngine.Color.yellow, 5);
		Popup.comp.TreasureBoxBubbleText1.parent = Popup.comp.TreasureBoxBubble;
				
		Popup.comp.TreasureBoxBubbleText2 = NuiText.Create ("TreasureBoxBubbleText2", Example.comp.popupFontRenderer, new Vector2 (0, -8.4f), "Coins", 0.9f * 0.7f, UnityEngine.Color.yellow, 5);
		Popup.comp.TreasureBoxBubbleText2.parent = Popup.comp.TreasureBoxBubble;

		
		Popup.comp.rewardwatchAdBarPicture = NuiPicture.Create ("rewardwatchAdBarPicture", Example.comp.popupBlendRenderer, new Vector2 (0, -210), "Box_ViewAdvert_An.png", 5);
		Popup.comp.rewardwatchAdBarPicture.parent = Popup.comp.TreasureChestPicture;
		Popup.comp.rewardwatchAdBarPicture.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.rewardwatchadvertButton = NuiButton.Create ("rewardwatchadvertButton", Example.comp.popupBlendRenderer, new Vector2 (170, 0), "Button_ViewAdvert_An.png", "Button_ViewAdvert_Ap.png", 5);
		Popup.comp.rewardwatchadvertButton.parent = Popup.comp.rewardwatchAdBarPicture;
		
		Popup.comp.rewardwatchadvertButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			WatchARewardScreenRewardedAd ();
		};
		
		Popup.comp.rewardwatchadvertButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.rewardwatchadvertText = NuiFlowingText.Create ("rewardwatchadvertText", Example.comp.popupFontRenderer, new Vector2 (-148.4f, 50.4f), 380 * 1.4f, string.Empty, 0.85f * 0.7f, UnityEngine.Color.yellow, 5);
		Popup.comp.rewardwatchadvertText.lineSpacingScale = 0.8f;
		
		Popup.comp.rewardwatchadvertText.parent = Popup.comp.rewardwatchAdBarPicture;
		
		// For these six languages the ad text gets scale 0.7 × 0.7 = 0.49; its wrap width stays
		// 380 × 1.4 = 532.
		if (Example.GetLanguageEnum () == Example.lang.FRENCH || Example.GetLanguageEnum () == Example.lang.GERMAN || Example.GetLanguageEnum () == Example.lang.ITALIAN || Example.GetLanguageEnum () == Example.lang.SPANISH || Example.GetLanguageEnum () == Example.lang.RUSSIAN || Example.GetLanguageEnum () == Example.lang.PORTUGUESE) {
			Popup.comp.rewardwatchadvertText.scale = new UnityEngine.Vector2 (0.7f * 0.7f, 0.7f * 0.7f);
		}
		
		Popup.comp.TreasureBoxBubble.colour = UnityEngine.Color.green;
		Popup.comp.rewardwatchadvertButton.upColour = UnityEngine.Color.green;
		Popup.comp.rewardwatchadvertButton.downColour = UnityEngine.Color.green;
		Popup.comp.rewardwatchadvertText.colour = UnityEngine.Color.white;
		Popup.comp.TreasureBoxBubbleText1.colour = UnityEngine.Color.white;
		Popup.comp.TreasureBoxBubbleText2.colour = UnityEngine.Color.white;
		
		Popup.comp.CreativeUK = NuiPicture.Create ("CreativeUK", Example.comp.popupBlendRenderer, new Vector2 (0, -80), "Logo_MadeInCreativeUk_An.png", 5);
		Popup.comp.CreativeUK.parent = Popup.comp.popupContainer;
		Popup.comp.CreativeUK.scale = new UnityEngine.Vector2 (1.4f, 1.4f);
				
		UnityEngine.Color setcol = UnityEngine.Color.white;
		// A light grey of 0.8 on every channel, used as the pressed colour of the store pack
		// buttons.
		setcol.r = setcol.g = setcol.b = 1.0f * (0.8f);

		// Four store boxes. Each container holds a coin pack button and a token pack button, a
		// title, two strike lines, two price texts and a buy picture. All four start at (-196,
		// -336) and are moved to their grid cells after the loop.
		Popup.comp.storeboxbuttoncontainer[0] = NuiContainer.Create ("storeboxbuttoncontainer0", new Vector2 (-196, -336));
		Popup.comp.storeboxbuttoncontainer[1] = NuiContainer.Create ("storeboxbuttoncontainer1", new Vector2 (-196, -336));
		Popup.comp.storeboxbuttoncontainer[2] = NuiContainer.Create ("storeboxbuttoncontainer2", new Vector2 (-196, -336));
		Popup.comp.storeboxbuttoncontainer[3] = NuiContainer.Create ("storeboxbuttoncontainer3", new Vector2 (-196, -336));
		Popup.comp.coinstoreboxButton[0] = NuiButton.Create ("storeboxButton0", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_CoinsMegaPack_An.png", "Box_CoinsMegaPack_An.png", "Box_CoinsMegaPack_An.png", 5);
		Popup.comp.coinstoreboxButton[1] = NuiButton.Create ("storeboxButton1", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_CoinsSuperPack_An.png", "Box_CoinsSuperPack_An.png", "Box_CoinsSuperPack_An.png", 5);
		Popup.comp.coinstoreboxButton[2] = NuiButton.Create ("storeboxButton2", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_CoinsBoosterPack_An.png", "Box_CoinsBoosterPack_An.png", "Box_CoinsBoosterPack_An.png", 5);
		Popup.comp.coinstoreboxButton[3] = NuiButton.Create ("storeboxButton3", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_CoinsStarterPack_An.png", "Box_CoinsStarterPack_An.png", "Box_CoinsStarterPack_An.png", 5);
		
		Popup.comp.tokenstoreboxButton[0] = NuiButton.Create ("storeboxButton0", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_TokensMegaPack_An.png", "Box_TokensMegaPack_An.png", "Box_TokensMegaPack_An.png", 5);
		Popup.comp.tokenstoreboxButton[1] = NuiButton.Create ("storeboxButton1", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_TokensSuperPack_An.png", "Box_TokensSuperPack_An.png", "Box_TokensSuperPack_An.png", 5);
		Popup.comp.tokenstoreboxButton[2] = NuiButton.Create ("storeboxButton2", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_TokensBoosterPack_An.png", "Box_TokensBoosterPack_An.png", "Box_TokensBoosterPack_An.png", 5);
		Popup.comp.tokenstoreboxButton[3] = NuiButton.Create ("storeboxButton3", Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0), "Box_TokensStarterPack_An.png", "Box_TokensStarterPack_An.png", "Box_TokensStarterPack_An.png", 5);

		// The coin and token pack buttons of a box share one container at the same spot, so they
		// overlap exactly.
		for (int i = 0; i < 4; i++) {
			Popup.comp.coinstoreboxButton[i].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			Popup.comp.tokenstoreboxButton[i].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
	
			Popup.comp.storeboxbuttoncontainer[i].parent = Popup.comp.popupContainer;

			Popup.comp.tokenstoreboxButton[i].parent = Popup.comp.storeboxbuttoncontainer[i];
			Popup.comp.tokenstoreboxButton[i].downColour = setcol;
			Popup.comp.tokenstoreboxButton[i].lockedColour = UnityEngine.Color.gray;
			
			Popup.comp.coinstoreboxButton[i].parent = Popup.comp.storeboxbuttoncontainer[i];
			Popup.comp.coinstoreboxButton[i].downColour = setcol;
			Popup.comp.coinstoreboxButton[i].lockedColour = UnityEngine.Color.gray;
		
			Popup.comp.storeboxtitleText[i] = NuiFlowingText.Create ("storeboxtitleText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 147), 392, string.Empty, 0.7f * 0.7f, UnityEngine.Color.white, 3);
			Popup.comp.storeboxtitleText[i].parent = Popup.comp.storeboxbuttoncontainer[i];
			Popup.comp.storeboxtitleText[i].lineSpacingScale = 0.8f;
			
			// Store box titles get the narrower scale (0.455, 0.49) for Spanish, Portuguese and
			// Russian.
			if (Example.GetLanguageEnum () == Example.lang.SPANISH || Example.GetLanguageEnum () == Example.lang.PORTUGUESE || Example.GetLanguageEnum () == Example.lang.RUSSIAN) {
				Popup.comp.storeboxtitleText[i].scale = new UnityEngine.Vector2 (0.7f * 0.65f, 0.7f * 0.7f);
			}

			// The two strike lines lie over the two price texts at x ∓92.4, tilted 6 degrees and
			// stretched to 4.9 × 1.4.
			Popup.comp.strikethrough[i] = NuiPicture.Create ("strikethrough" + i, Example.comp.popupBlendRenderer, new Vector2 (-92.4f, 86.8f), "strikethrough.png", 2);
			Popup.comp.strikethrough[i].colour = UnityEngine.Color.black;
			
			Popup.comp.strikethrough[i].scale = new UnityEngine.Vector2 (7 * 0.7f, 2.0f * 0.7f);
			Popup.comp.strikethrough[i].localRotation = 6;
			
			Popup.comp.strikethrough[i].parent = Popup.comp.storeboxbuttoncontainer[i];
		
			Popup.comp.strikethrough2[i] = NuiPicture.Create ("strikethrough2" + i, Example.comp.popupBlendRenderer, new Vector2 (92.4f, 86.8f), "strikethrough.png", 2);
			Popup.comp.strikethrough2[i].colour = UnityEngine.Color.black;
			Popup.comp.strikethrough2[i].scale = new UnityEngine.Vector2 (7 * 0.7f, 2.0f * 0.7f);
			Popup.comp.strikethrough2[i].localRotation = 6;
			Popup.comp.strikethrough2[i].parent = Popup.comp.storeboxbuttoncontainer[i];
	
			Popup.comp.storeboxline1Text[i] = NuiFlowingText.Create ("storeboxline1Text" + i, Example.comp.popupFontRenderer, new Vector2 (-92.4f, 106.4f), 600 * 0.7f, string.Empty, 0.6f * 0.7f, UnityEngine.Color.white, 3);
			Popup.comp.storeboxline1Text[i].parent = Popup.comp.storeboxbuttoncontainer[i];
		
			Popup.comp.storeboxline2Text[i] = NuiFlowingText.Create ("storeboxline2Text" + i, Example.comp.popupFontRenderer, new Vector2 (92.4f, 106.4f), 600f * 0.7f, string.Empty, 0.6f * 0.7f, UnityEngine.Color.white, 3);
			Popup.comp.storeboxline2Text[i].parent = Popup.comp.storeboxbuttoncontainer[i];
		}
		
		// Token and coin pack buttons share press methods 0 to 3 with the menu buttons. Those
		// methods choose the coin or token purchase from popupID, so pack i on either store calls
		// press method i.
		Popup.comp.tokenstoreboxButton[0].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress0 ();
		};
		
		Popup.comp.tokenstoreboxButton[1].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress1 ();
		};
		
		Popup.comp.tokenstoreboxButton[2].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress2 ();
		};
		Popup.comp.tokenstoreboxButton[3].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress3 ();
		};
		Popup.comp.coinstoreboxButton[0].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress0 ();
		};
		
		Popup.comp.coinstoreboxButton[1].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processPopupButtonPress1 ();
		};
		
		Popup.comp.coinstoreboxButton[2].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress2 ();
		};
		Popup.comp.coinstoreboxButton[3].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress3 ();
		};
		
		//---
		Popup.comp.storeboxbuttoncontainer[0].localPositionX = -210;
		// The boxes form a 2 × 2 grid, at x ±210, with y 196 for the top row and -154 for the
		// bottom row.
		Popup.comp.storeboxbuttoncontainer[0].localPositionY = 196;
		
		Popup.comp.storeboxbuttoncontainer[1].localPositionX = 210;
		Popup.comp.storeboxbuttoncontainer[1].localPositionY = 196;
		
		Popup.comp.storeboxbuttoncontainer[2].localPositionX = -210;
		Popup.comp.storeboxbuttoncontainer[2].localPositionY = -154;
		
		Popup.comp.storeboxbuttoncontainer[3].localPositionX = 210;
		Popup.comp.storeboxbuttoncontainer[3].localPositionY = -154;
		
		string[] wholepricepaths = { "Label_Value_An.png", "ItemOwned_An.png" };

		for (int i = 0; i < 5; i++) {
			big = 0.8f * 0.7f;
			
			// Five price labels at x 336 and five sale labels at x -336, on rows at (200 - 122 i)
			// × 1.4: 280, 109.2, -61.6, -232.4 and -403.2. Each picture can switch between a value
			// tag and an owned mark.
			Popup.comp.priceLabelPicture [i] = NuiMultiPicture.Create("priceLabelPicture" + i, Example.comp.popupBlendRenderer, new Vector2 (336, (200 - 122 * i) * (2.0f * 0.7f)), wholepricepaths, 3);
			Popup.comp.priceLabelPicture [i].parent = Popup.comp.popupContainer;
			Popup.comp.priceLabelText [i] = NuiFlowingText.Create ("priceLabelText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 56), 70, string.Empty, big * (2.0f * 0.7f), textcol2, 3);
			Popup.comp.priceLabelText [i].parent = Popup.comp.priceLabelPicture [i];
			Popup.comp.priceLabelText[i].lineSpacingScale = 0.9f;
			
			big = 0.65f * 0.7f;
			
			Popup.comp.saleLabelPicture[i] = NuiMultiPicture.Create("saleLabelPicture" + i, Example.comp.popupBlendRenderer, new Vector2 (-336, (200 - 122 * i) * (2.0f*0.7f)), wholepricepaths, 4);
			Popup.comp.saleLabelPicture[i].parent = Popup.comp.popupContainer;
			
			Popup.comp.saleLabelPicture[i].scale = new Vector2(2.0f*0.7f,2.0f*0.7f);
			
			Popup.comp.saleLabelText [i] = NuiFlowingText.Create ("saleLabelText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 28), 70, string.Empty, big, UnityEngine.Color.white, 4);
			Popup.comp.saleLabelText [i].parent = Popup.comp.saleLabelPicture [i];
			Popup.comp.saleLabelText[i].lineSpacingScale = 0.75f;
		}
		
		for (int i = 0; i < 4; i++) {
			// 184 / 2 is integer division, giving 92, and × 1.4 gives -128.8, so the buy picture
			// sits below the centre of its box. Its text starts as a fixed sample price string.
			Popup.comp.storebuybuttonPicture [i] = NuiPicture.Create ("storebuybuttonPicture" + i, Example.comp.popupBlendRenderer, new Vector2 (0 * (2.0f * 0.7f), 0 - 184 / 2 * 1.4f), "Button_Buy_An.png", 3);
			Popup.comp.storebuybuttonPicture [i].parent = Popup.comp.storeboxbuttoncontainer[i];
			Popup.comp.storebuybuttonPicture [i].scale = new UnityEngine.Vector2 (2.52f, 1.4f);
			
			Popup.comp.storebuybuttonText [i] = NuiFlowingText.Create ("storebuybuttonText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 28), 600 * 0.7f, "$0.79", 0.7f * 0.7f, UnityEngine.Color.white, 3);
			Popup.comp.storebuybuttonText [i].parent = Popup.comp.storebuybuttonPicture [i];
			
		}
		
		// The free-tokens and watch-advert buttons sit side by side at x ∓210 and y -270 × 1.4 =
		// -378. They call press methods 6 and 5, so they follow whichever popupID branch is
		// current there.
		Popup.comp.freetokensButton = NuiButton.Create ("freetokensButton", Example.comp.popupBlendRenderer, new Vector2 (-210, 0 - 270 * (2.0f * 0.7f)),"Button_Menu_Bn.png", "Button_Menu_Bn.png", "Button_Menu_Bn.png", 5);
		Popup.comp.freetokensButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.freetokensButton.parent = Popup.comp.popupContainer;
		
		Popup.comp.freetokensButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress6 ();
		};
		
		Popup.comp.freetokensText = NuiText.Create ("freetokensText", Example.comp.popupFontRenderer, new Vector2 (0, 56 * 0.7f), string.Empty, 1.0f * 0.7f, UnityEngine.Color.white, 5);
		Popup.comp.freetokensText.parent = Popup.comp.freetokensButton;
		
		Popup.comp.watchadvertButton = NuiButton.Create ("watchadvertButton", Example.comp.popupBlendRenderer, new Vector2 (210, 0 - 270 * (2.0f * 0.7f)),"Button_Menu_Bn.png", "Button_Menu_Bn.png", "Button_Menu_Bn.png", 5);
		Popup.comp.watchadvertButton.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.watchadvertButton.parent = Popup.comp.popupContainer;
		
		Popup.comp.watchadvertButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processPopupButtonPress5 ();
		};
		
		
		Popup.comp.watchadvertText = NuiFlowingText.Create ("watchadvertText", Example.comp.popupFontRenderer, new Vector2 (0, 53.2f), 364, string.Empty, 0.8f * 0.7f, UnityEngine.Color.white, 5);
		Popup.comp.watchadvertText.lineSpacingScale = 0.8f;
		Popup.comp.watchadvertText.parent = Popup.comp.watchadvertButton;
		
		if (Example.GetLanguageEnum () == Example.lang.ITALIAN) {
			Popup.comp.watchadvertText.localPositionY = 64.4f;
		}
		
		// Magenta, (232, 28, 120) out of 255, for these two buttons. The pressed colour divides
		// each channel by 1.25, so red goes from about 0.91 to about 0.73.
		UnityEngine.Color butcol = UnityEngine.Color.white;
		
		butcol.r = (232.0f / 255.0f);
		butcol.g = (28.0f / 255.0f);
		butcol.b = (120.0f / 255.0f);
								
		Popup.comp.watchadvertButton.upColour = butcol;
		Popup.comp.freetokensButton.upColour = butcol;
		
		butcol.r = ((232.0f / 255.0f) / 1.25f);
		butcol.g = ((28.0f / 255.0f) / 1.25f);
		butcol.b = ((120.0f / 255.0f) / 1.25f);
		
		Popup.comp.watchadvertButton.downColour = butcol;
		Popup.comp.freetokensButton.downColour = butcol;
		
		Popup.comp.noadvertsPicture = NuiPicture.Create ("noadvertsPicture", Example.comp.popupBlendRenderer, new Vector2 (0, 336), "RemoveAdsMessage.png", 5);
		Popup.comp.noadvertsPicture.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		Popup.comp.noadvertsPicture.parent = Popup.comp.popupContainer;
		Popup.comp.noadvertsText = NuiText.Create ("noadvertsText", Example.comp.popupFontRenderer, new Vector2 (0, 28), TextHandler.GetString ("noadswithpurchaseMess"), 0.7f * 0.7f, UnityEngine.Color.white, 5);
		Popup.comp.noadvertsText.parent = Popup.comp.noadvertsPicture;

		// Three trophy circles, two at (±238, 105) and one at (0, -245). Each passes its index to
		// CircleAction.
		Vector2[] circlepos = { new Vector2 (-238, 105), new Vector2 (238, 105), new Vector2 (0, -245) };
		
		for (int i = 0; i < 3; i++) {
			Popup.comp.circleButton [i] = NuiButton.Create ("circleButton" + i, Example.comp.popupTrophyRenderer, circlepos [i], "Box_Trophy_Al.png", "Box_Trophy_Al.png", "Box_Trophy_Al.png", 5);
			Popup.comp.circleButton [i].scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			
			Popup.comp.circleButton [i].parent = Popup.comp.popupContainer;
		}
		
		Popup.comp.circleButton [0].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			CircleAction (0);
		};
		
		Popup.comp.circleButton [1].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			CircleAction (1);
		};
		
		Popup.comp.circleButton [2].onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			CircleAction (2);
		};
		
		// Create menu popup for Quest info
		Popup.comp.questMenuItemContainer = NuiContainer.Create ("questmenuitemContainer", new Vector2 (0, 0 * (2.0f * 0.7f)));
		Popup.comp.questMenuItemContainer.parent = Popup.comp.popupContainer;
		string[] tilePaths = { "BoxButton_Quest_An.png", "BoxButton_Quest_Ap.png", "BoxButton_Quest_Ac.png" };
		//---
		
		Popup.comp.quest1background = NuiButton.Create ("quest1background", Example.comp.popupBlendRenderer, new Vector2 (0, 19.6f), tilePaths, layer);
		Popup.comp.quest1background.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.quest1background.parent = Popup.comp.questMenuItemContainer;
		Popup.comp.quest1background.upTouchOffset = new Nui.TouchOffset(-10.0f);
		//----
				
		Popup.comp.quest2background = NuiButton.Create ("quest2background", Example.comp.popupBlendRenderer, new Vector2 (0, -117.6f), tilePaths, layer);
		Popup.comp.quest2background.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.quest2background.parent = Popup.comp.questMenuItemContainer;
		Popup.comp.quest2background.upTouchOffset = new Nui.TouchOffset(-10.0f);
		//---
			
		Popup.comp.quest3background = NuiButton.Create ("quest3background", Example.comp.popupBlendRenderer, new Vector2 (0, -254.8f), tilePaths, layer);
		Popup.comp.quest3background.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.quest3background.parent = Popup.comp.questMenuItemContainer;
		Popup.comp.quest3background.upTouchOffset = new Nui.TouchOffset(-10.0f);
		
		// The quest boxes sit at y 19.6, -117.6 and -254.8, which are 137.2 (98 × 1.4) apart. Each
		// gets a title line and a smaller detail line, and the whole container is hidden once they
		// are built.
		Popup.comp.quest1background.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processQuest1ButtonPress ();
		};
		
		Popup.comp.quest2background.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processQuest2ButtonPress ();
		};
		
		Popup.comp.quest3background.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			processQuest3ButtonPress ();
		};

		// Add first label and set position and text
		layer = 5;
		big = (0.64f * 0.7f);
		Popup.comp.quest1Label = NuiFlowingText.Create ("quest1Label", Example.comp.popupFontRenderer, new Vector2 (0, 70), 784, string.Empty, big, textcol, layer);
		Popup.comp.quest1Label.parent = Popup.comp.quest1background;
		
		// Add second label and set position and text
		Popup.comp.quest2Label = NuiFlowingText.Create ("quest2Label", Example.comp.popupFontRenderer, new Vector2 (0, 70), 784, string.Empty, big, textcol, layer);
		Popup.comp.quest2Label.parent = Popup.comp.quest2background;
		
		// Add third label and set position and text
		Popup.comp.quest3Label = NuiFlowingText.Create ("quest3Label", Example.comp.popupFontRenderer, new Vector2 (0, 70), 784, string.Empty, big, textcol, layer);
		Popup.comp.quest3Label.parent = Popup.comp.quest3background;
		Popup.comp.quest1Label.lineSpacingScale = 0.7f;
		Popup.comp.quest2Label.lineSpacingScale = 0.7f;
		Popup.comp.quest3Label.lineSpacingScale = 0.7f;
		
		// Add second label and set position and text
		big = (0.62f * 0.7f);
		Popup.comp.quest1Label2 = NuiFlowingText.Create ("quest1Label2", Example.comp.popupFontRenderer, new Vector2 (0, -2.8f), 812, string.Empty, big, textcol, layer);
		Popup.comp.quest1Label2.parent = Popup.comp.quest1background;
		
		// Add second label and set position and text
		Popup.comp.quest2Label2 = NuiFlowingText.Create ("quest2Label2", Example.comp.popupFontRenderer, new Vector2 (0, -2.8f), 812, string.Empty, big, textcol, layer);
		Popup.comp.quest2Label2.parent = Popup.comp.quest2background;
		
		// Add second label and set position and text
		Popup.comp.quest3Label2 = NuiFlowingText.Create ("quest3Label2", Example.comp.popupFontRenderer, new Vector2 (0, -2.8f), 812, string.Empty, big, textcol, layer);
		Popup.comp.quest3Label2.parent = Popup.comp.quest3background;
		Popup.comp.questMenuItemContainer.hiddenRecursive = true;
		
		//--
		Popup.comp.secretmessageMenuItemContainer = NuiContainer.Create ("questmenuitemContainer", new Vector2 (0, 0 * (2.0f * 0.7f)));
		Popup.comp.secretmessageMenuItemContainer.parent = Popup.comp.popupContainer;
		layer = 5;
		big = 0.74f * 0.7f;
		// One flush-left text block, 1220 × 0.7 = 854 units wide, holds the secret message text.
		Popup.comp.secretmessageLabel = NuiFlowingText.Create ("profilelabel", Example.comp.popupFontRenderer, new Vector2 (0, 329), 1220 * 0.7f, string.Empty, big, textcol, layer);
		Popup.comp.secretmessageLabel.alignment = Nui.Alignment.FlushLeft;
		Popup.comp.secretmessageLabel.parent = Popup.comp.secretmessageMenuItemContainer;
		Popup.comp.secretmessageLabel.lineSpacingScale = 0.925f;
		//---
		big = 0.74f * 0.7f;
		Popup.comp.statsMenuItemContainer = NuiContainer.Create ("statsmenuitemContainer", new Vector2 (0, 0 * (2.0f * 0.7f)));
		Popup.comp.statsMenuItemContainer.parent = Popup.comp.popupContainer;
		
		// Stats rows are 45 units apart starting at 190 + topline, all scaled by 1.4. Row 0 is at
		// (190 - 120) × 1.4 = 98, row 1 at 35, down to the eighth row at (190 - 315 - 120) × 1.4 =
		// -343. Labels sit on the left at x -378 and values on the right at x 378.
		int topline = -120;
		
		Popup.comp.statsLabel [0] = NuiText.Create ("stats0", Example.comp.popupFontRenderer, new Vector2 (-378, (190 + 0 + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [1] = NuiText.Create ("stats1", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [2] = NuiText.Create ("stats2", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 * 2.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [3] = NuiText.Create ("stats3", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 * 3.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [4] = NuiText.Create ("stats4", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 * 4.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [5] = NuiText.Create ("stats5", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 * 5.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [6] = NuiText.Create ("stats6", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 * 6.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		// Index 8 takes the eighth row, because index 7 of both arrays is used for the
		// status-level heading and value created further down. Index 8 gets its anchor and parent
		// here, while the loop handles 0 to 6.
		Popup.comp.statsLabel [8] = NuiText.Create ("stats8", Example.comp.popupFontRenderer, new Vector2 (-378, (190 - 45 * 7.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsLabel [8].horizontalAnchor = Nui.HorizontalAnchor.Left;
		Popup.comp.statsLabel [8].parent = Popup.comp.statsMenuItemContainer;
		
		for (int i = 0; i < 7; i++) {
			Popup.comp.statsDataLabel [i] = NuiText.Create ("data" + i, Example.comp.popupFontRenderer, new Vector2 (378, (190 - 45 * i + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
			Popup.comp.statsLabel [i].horizontalAnchor = Nui.HorizontalAnchor.Left;
			Popup.comp.statsLabel [i].parent = Popup.comp.statsMenuItemContainer;
			Popup.comp.statsDataLabel [i].horizontalAnchor = Nui.HorizontalAnchor.Right;
			Popup.comp.statsDataLabel [i].parent = Popup.comp.statsMenuItemContainer;
		}
		
		Popup.comp.statsDataLabel [8] = NuiText.Create ("data8", Example.comp.popupFontRenderer, new Vector2 (378, (190 - 45 * 7.0f + topline) * (2.0f * 0.7f)), string.Empty, big, textcol, layer);
		Popup.comp.statsDataLabel [8].horizontalAnchor = Nui.HorizontalAnchor.Right;
		Popup.comp.statsDataLabel [8].parent = Popup.comp.statsMenuItemContainer;
		/////
		big = 0.7f;
		// The status level heading sits at 450 × 0.7 = 315 and its value at 360 × 0.7 = 252, both
		// in white, over the player-level panel at 238.
		Popup.comp.statsLabel[7] = NuiText.Create ("stats7", Example.comp.popupFontRenderer, new Vector2 (0, 450 * 0.7f), TextHandler.GetString("statuslevelMess"), big, UnityEngine.Color.white, layer);
		Popup.comp.statsLabel[7].parent = Popup.comp.statsMenuItemContainer;

		big = 0.77f;
		Popup.comp.statsDataLabel[7] = NuiText.Create ("data7", Example.comp.popupFontRenderer, new Vector2 (0, 360 * 0.7f), string.Empty, big, UnityEngine.Color.white, layer);
		Popup.comp.statsDataLabel[7].parent = Popup.comp.statsMenuItemContainer;
		///----

		Popup.comp.statsPanel = NuiPicture.Create ("statsPanel", Example.comp.popupBlendRenderer, new Vector2 (0, 238), "Box_PlayerLevel_An.png", 5);
		Popup.comp.statsPanel.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.statsPanel.parent = Popup.comp.statsMenuItemContainer;
		//---
		Popup.comp.achievementsMenuItemContainer = NuiContainer.Create ("achievementsmenuitemContainer", new Vector2 (0, 0 * (2.0f * 0.7f)));
		Popup.comp.achievementsMenuItemContainer.parent = Popup.comp.popupContainer;
		
		float achievementY = 205.0f;
		string[] achievementsPaths = { "Box_Achievement_An.png", "Box_Achievement_Ac.png" };

		// The ten achievement rows step down by 131.6 each. After row 4 the y value is reset to
		// 287 and the next step takes it to 155.4, so the second group of five starts at a
		// different height. All of them share one container, and paging presumably chooses which
		// five are shown.
		for (int i = 0; i < 10; i++) {
			Popup.comp.achievements [i].trophyPic = NuiMultiPicture.Create ("achievementspic", Example.comp.popupBlendRenderer, new Vector2 (0, (achievementY * (2.0f * 0.7f))), achievementsPaths, layer);
			Popup.comp.achievements [i].trophyPic.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			
			Popup.comp.achievements [i].textTitle = NuiText.Create ("achievementtitle", Example.comp.popupFontRenderer, new Vector2 (0, 58.8f), string.Empty, 0.7f * 0.7f, textcol, layer);
			Popup.comp.achievements [i].textTask = NuiText.Create ("achievementtask", Example.comp.popupFontRenderer, new Vector2 (0, 2.8f), string.Empty, 0.64f * 0.7f, textcol2, layer);
			
			Popup.comp.achievements [i].textTitle.horizontalAnchor = Nui.HorizontalAnchor.Centre;
			Popup.comp.achievements [i].textTask.horizontalAnchor = Nui.HorizontalAnchor.Centre;
			
			Popup.comp.achievements [i].trophyPic.parent = Popup.comp.achievementsMenuItemContainer;
			Popup.comp.achievements [i].textTitle.parent = Popup.comp.achievements [i].trophyPic;
			Popup.comp.achievements [i].textTask.parent = Popup.comp.achievements [i].trophyPic;
			
			achievementY -= 131.6f;
			
			// Row 0 is at 205 × 1.4 = 287 and row 4 at (205 - 4 × 131.6) × 1.4 = -449.96. Row 5
			// uses 287 before scaling, so it is drawn at 401.8, and rows 6 to 9 step down from
			// there.
			if (i == 4) {
				achievementY = 287.0f;
			}
		}
		
		// Five tile style buttons 90 units apart at y -168: the West one at -348, East at -258,
		// then C, D and E at -168, -78 and 12. The two incomplete-style buttons overlap D and E
		// exactly.
		Popup.comp.tilestyle1Button = NuiButton.Create ("tilestyle1Button", Example.comp.popupBlendRenderer, new Vector2 (-258, -168), "Button_TileStyleEast_Ano.png", "Button_TileStyleEast_Apo.png", "Button_TileStyleEast_Ano.png", layer);
		Popup.comp.tilestyle2Button = NuiButton.Create ("tilestyle2Button", Example.comp.popupBlendRenderer, new Vector2 (-348, -168), "Button_TileStyleWest_Ano.png", "Button_TileStyleWest_Apo.png", "Button_TileStyleWest_Ano.png", layer);
		
		Popup.comp.tilestyle3Button = NuiButton.Create ("tilestyle3Button", Example.comp.popupBlendRenderer, new Vector2 (-168, -168), "Button_TileStyleC_Ano.png", "Button_TileStyleC_Apo.png", "Button_TileStyleC_Ano.png", layer);
		Popup.comp.tilestyle4Button = NuiButton.Create ("tilestyle4Button", Example.comp.popupBlendRenderer, new Vector2 (-78, -168), "Button_TileStyleD_Ano.png", "Button_TileStyleD_Apo.png", "Button_TileStyleD_Ano.png", layer);
		Popup.comp.tilestyle5Button = NuiButton.Create ("tilestyle5Button", Example.comp.popupBlendRenderer, new Vector2 (12, -168), "Button_TileStyleE_Ano.png", "Button_TileStyleE_Apo.png", "Button_TileStyleE_Ano.png", layer);
		
		Popup.comp.tilestyleqm1Button = NuiButton.Create ("tilestyleqm1Button", Example.comp.popupBlendRenderer, new Vector2 (-78, -168), "Button_TileStyleIncomplete_Ano.png", "Button_TileStyleIncomplete_Apo.png", "Button_TileStyleIncomplete_Ano.png", layer);
		Popup.comp.tilestyleqm2Button = NuiButton.Create ("tilestyleqm2Button", Example.comp.popupBlendRenderer, new Vector2 (12, -168), "Button_TileStyleIncomplete_Ano.png", "Button_TileStyleIncomplete_Apo.png", "Button_TileStyleIncomplete_Ano.png", layer);
		
		Popup.comp.tilestyle1Button.parent = Popup.comp.popupContainer;
		Popup.comp.tilestyle2Button.parent = Popup.comp.popupContainer;
		Popup.comp.tilestyle3Button.parent = Popup.comp.popupContainer;
		Popup.comp.tilestyle4Button.parent = Popup.comp.popupContainer;
		Popup.comp.tilestyle5Button.parent = Popup.comp.popupContainer;
		Popup.comp.tilestyleqm1Button.parent = Popup.comp.popupContainer;
		Popup.comp.tilestyleqm2Button.parent = Popup.comp.popupContainer;
		
		Popup.comp.tilestyle1Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyle1ButtonPressed ();
		};
		Popup.comp.tilestyle2Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyle2ButtonPressed ();
		};
		
		Popup.comp.tilestyle3Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyle3ButtonPressed ();
		};
		
		Popup.comp.tilestyle4Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyle4ButtonPressed ();
		};

		Popup.comp.tilestyle5Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyle5ButtonPressed ();
		};
		
		Popup.comp.tilestyleqm1Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyleqm1ButtonPressed ();
		};
		
		Popup.comp.tilestyleqm2Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processtilestyleqm2ButtonPressed ();
		};
		// Page buttons 1 and 2 sit at x ±308 near the bottom of the achievements container;
		// qbutoff also shows them for the quest screen.
		Popup.comp.page1Button = NuiButton.Create ("page1button", Example.comp.popupBlendRenderer, new Vector2 (-308, -420f), "Button_PlayingTips_Ano.png", "Button_PlayingTips_Apo.png", "Button_PlayingTips_Ano.png", layer);
		Popup.comp.page2Button = NuiButton.Create ("page2button", Example.comp.popupBlendRenderer, new Vector2 (308, -420f), "Button_PlayingTips_Ano.png", "Button_PlayingTips_Apo.png", "Button_PlayingTips_Ano.png", layer);
		Popup.comp.page1Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.page2Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.page1Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.page2Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.page1Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processpage1ButtonPressed ();
		};
		
		Popup.comp.page2Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processpage2ButtonPressed ();
		};
		
		Popup.comp.page1ButtonText = NuiText.Create ("page1buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 56 * 0.7f), "1", 0.77f, UnityEngine.Color.white, layer);
		Popup.comp.page1ButtonText.parent = Popup.comp.page1Button;
		
		Popup.comp.page2ButtonText = NuiText.Create ("page2buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 56 * 0.7f), "2", 0.77f, UnityEngine.Color.white, layer);
		Popup.comp.page2ButtonText.parent = Popup.comp.page2Button;
		
		// Five visual-style buttons 140 units apart at y -364, each tinted with its own up colour
		// below.
		Popup.comp.style1Button = NuiButton.Create ("style1button", Example.comp.popupBlendRenderer, new Vector2 (-280, -364f), "Button_VisualStyle.png", "Button_VisualStyle.png", "Button_VisualStyle.png", layer);
		Popup.comp.style1Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style2Button = NuiButton.Create ("style2button", Example.comp.popupBlendRenderer, new Vector2 (-140, -364f), "Button_VisualStyle.png", "Button_VisualStyle.png", "Button_VisualStyle.png", layer);
		Popup.comp.style2Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style3Button = NuiButton.Create ("style3button", Example.comp.popupBlendRenderer, new Vector2 (0, -364f), "Button_VisualStyle.png", "Button_VisualStyle.png", "Button_VisualStyle.png", layer);
		Popup.comp.style3Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style4Button = NuiButton.Create ("style4button", Example.comp.popupBlendRenderer, new Vector2 (140, -364f), "Button_VisualStyle.png", "Button_VisualStyle.png", "Button_VisualStyle.png", layer);
		Popup.comp.style4Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style5Button = NuiButton.Create ("style5button", Example.comp.popupBlendRenderer, new Vector2 (280, -364f), "Button_VisualStyle.png", "Button_VisualStyle.png", "Button_VisualStyle.png", layer);
		Popup.comp.style5Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style1Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.style2Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.style3Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.style4Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		Popup.comp.style5Button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		UnityEngine.Color bc = UnityEngine.Color.white;

		bc.r = 0.69019616f;
		bc.g = 0.8784314f;
		bc.b = 1.0f;
		Popup.comp.style1Button.upColour = bc;
		bc.r = 1.0f;
		bc.g = 0.7529412f;
		bc.b = 0.9411765f;
		Popup.comp.style2Button.upColour = bc;
		bc.r = 1.0f;
		bc.g = 0.627451f;
		bc.b = 0.4392157f;
		Popup.comp.style3Button.upColour = bc;
		bc.r = 0.5647059f;
		bc.g = 1.0f;
		bc.b = 0.627451f;
		Popup.comp.style4Button.upColour = bc;
		bc.r = 0.627451f;
		bc.g = 0.4392157f;
		bc.b = 1.0f;
		Popup.comp.style5Button.upColour = bc;
		Popup.comp.style1Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processstyle1ButtonPressed ();
		};
		Popup.comp.style2Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processstyle2ButtonPressed ();
		};
		
		Popup.comp.style3Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processstyle3ButtonPressed ();
		};
		
		Popup.comp.style4Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processstyle4ButtonPressed ();
		};
		
		Popup.comp.style5Button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			Popup.comp.processstyle5ButtonPressed ();
		};

		// All nine Grid backgrounds take the saved visual style as their texture index when the
		// popups are built.
		for (int i = 0; i < 9; i++) {
			Grid.comp.background [i].textureIndex = PlayerProgress.Getvisualstyle ();
		}
		
		// The tick starts as a child of the first style button.
		Popup.comp.styletick = NuiPicture.Create ("styletick", Example.comp.popupBlendRenderer, new Vector2 (0, 0), "tick.png", layer);
		Popup.comp.styletick.parent = Popup.comp.style1Button;
		Popup.comp.styletick.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
		
		//--
		string[] trophyStrings = { "Trophy_01n.png", "Trophy_02n.png","Trophy_03n.png", "Trophy_04n.png", "Trophy_05n.png", "Trophy_06n.png", "Trophy_07n.png", "Trophy_08n.png", "Trophy_09n.png", "Trophy_10n.png","Trophy_11n.png", "Trophy_12n.png", "Trophy_13n.png", "Trophy_14n.png", "Trophy_15n.png", "Trophy_16n.png", "Trophy_17n.png", "Trophy_18n.png", "Trophy_19n.png", "Trophy_20n.png","Trophy_21n.png", "Trophy_22n.png", "Trophy_23n.png", "Trophy_24n.png", "Trophy_25n.png", "Trophy_26n.png", "Trophy_27n.png", "Trophy_28n.png", "Trophy_29n.png", "Trophy_30n.png","Trophy_31n.png", "Trophy_32n.png", "Trophy_33n.png", "Trophy_34n.png", "Trophy_35n.png", "Trophy_36n.png", "Trophy_37n.png", "Trophy_38n.png", "Trophy_39n.png", "Trophy_40n.png","Trophy_41n.png", "Trophy_42n.png", "Trophy_43n.png", "Trophy_44n.png", "Trophy_45n.png",  "Trophy_01ns.png", "Trophy_02ns.png","Trophy_03ns.png", "Trophy_04ns.png", "Trophy_05ns.png", "Trophy_06ns.png", "Trophy_07ns.png", "Trophy_08ns.png", "Trophy_09ns.png", "Trophy_10ns.png","Trophy_11ns.png", "Trophy_12ns.png", "Trophy_13ns.png", "Trophy_14ns.png", "Trophy_15ns.png", "Trophy_16ns.png", "Trophy_17ns.png", "Trophy_18ns.png", "Trophy_19ns.png", "Trophy_20ns.png","Trophy_21ns.png", "Trophy_22ns.png", "Trophy_23ns.png", "Trophy_24ns.png", "Trophy_25ns.png", "Trophy_26ns.png", "Trophy_27ns.png", "Trophy_28ns.png", "Trophy_29ns.png", "Trophy_30ns.png","Trophy_31ns.png", "Trophy_32ns.png", "Trophy_33ns.png", "Trophy_34ns.png", "Trophy_35ns.png", "Trophy_36ns.png", "Trophy_37ns.png", "Trophy_38ns.png", "Trophy_39ns.png", "Trophy_40ns.png","Trophy_41ns.png", "Trophy_42ns.png", "Trophy_43ns.png", "Trophy_44ns.png", "Trophy_45ns.png" };
		
		// trophyStrings holds 90 names: 45 plain trophies, then the matching variants, so the
		// variant of trophy k is at k + 45.
		Popup.comp.trophyContainer = NuiContainer.Create ("trophyContainer", new Vector2 (0 , 0 * (2.0f * 0.7f)));
		Popup.comp.trophyContainer.parent = Popup.comp.popupContainer;
		
		float trophyX = -200f;
		float trophyY = 180f;
		
		string[] sharedTrophyStringSet = { "Icon_TrophyLockedSmall_An.png", "Icon_Trophy_01n.png", "Icon_Trophy_01ns.png" };
		
		// Fifteen trophy sets, three per row: x goes -200, 0, 200, and every third set starts a
		// new row 110 lower, from y 180 down to -260, all then × 1.4. Set 4 therefore sits at (0,
		// 70 × 1.4 = 98), with its title 54 units higher before scaling. Each title comes from
		// GetTrophyCollectionName of the set's first trophy, set × 3.
		for (int i = 0; i < 15; i++) {
			if (i % 3 == 0 && i > 0) {
				trophyX = -200f;
				trophyY = trophyY - 110f;
			}
			
			Popup.comp.trophySet [i].button = NuiButton.Create ("trophybutton", Example.comp.popupTrophyRenderer, new Vector2 (trophyX * (2.0f * 0.7f), trophyY * (2.0f * 0.7f)), "Button_TrophyGroup_An.png", "Button_TrophyGroup_Ap.png", layer);
			Popup.comp.trophySet [i].button.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			
			Popup.comp.trophySet [i].button.parent = Popup.comp.trophyContainer;
			//---
			string title = TextDataCreator.comp.GetTrophyCollectionName (i * 3);
			Popup.comp.trophySet [i].trophysetTitle = NuiText.Create ("trophysettitle", Example.comp.popupFontRenderer, new Vector2 (trophyX * (2.0f * 0.7f), (trophyY + 54.0f) * (2.0f * 0.7f)), title, 0.66f * 0.7f, textcol, layer);
			Popup.comp.trophySet [i].trophysetTitle.parent = Popup.comp.popupContainer;
			//---
			Popup.comp.trophySet [i].Trophy1Background = NuiPicture.Create ("trophy1background", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), "Box_Trophy_An.png", 5);
			Popup.comp.trophySet [i].Trophy1Background.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].Trophy1Background.scale = new Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			
			Popup.comp.trophySet [i].Trophy2Background = NuiPicture.Create ("trophy2background", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), "Box_Trophy_An.png", 5);
			Popup.comp.trophySet [i].Trophy2Background.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].Trophy2Background.scale = new Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			
			Popup.comp.trophySet [i].Trophy3Background = NuiPicture.Create ("trophy3background", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), "Box_Trophy_An.png", 5);
			Popup.comp.trophySet [i].Trophy3Background.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].Trophy3Background.scale = new Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			//---
			sharedTrophyStringSet [1] = trophyStrings [i * 3];
			sharedTrophyStringSet [2] = trophyStrings [(i * 3) + 45];
			
			Popup.comp.trophySet [i].trophy1 = NuiMultiPicture.Create ("trophypicture", Example.comp.popupTrophyRenderer, new Vector2 (-70, 0 + -7 - 7), sharedTrophyStringSet, 5);
			Popup.comp.trophySet [i].trophy1.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].trophy1.scale = new Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			//--
			sharedTrophyStringSet [1] = trophyStrings [(i * 3) + 1];
			sharedTrophyStringSet [2] = trophyStrings [(i * 3) + 1 + 45];
			
			Popup.comp.trophySet [i].trophy2 = NuiMultiPicture.Create ("trophypicture", Example.comp.popupTrophyRenderer, new Vector2 (0, 0 + -7 - 7), sharedTrophyStringSet, 5);
			Popup.comp.trophySet [i].trophy2.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].trophy2.scale = new Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			//--
			sharedTrophyStringSet [1] = trophyStrings [(i * 3) + 2];
			sharedTrophyStringSet [2] = trophyStrings [(i * 3) + 2 + 45];
			
			Popup.comp.trophySet [i].trophy3 = NuiMultiPicture.Create ("trophypicture", Example.comp.popupTrophyRenderer, new Vector2 (70, 0 + -7 - 7), sharedTrophyStringSet, 5);
			Popup.comp.trophySet [i].trophy3.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].trophy3.scale = new Vector2 (2.0f * 0.7f, 2.0f * 0.7f);	
					
			trophyX = trophyX + 200;
		}
		
		// Each set button opens that set's trophy screen, passing the same index the layout loop
		// used.
		Popup.comp.trophySet [0].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (0);
		};
		
		Popup.comp.trophySet [1].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (1);
		};
		
		Popup.comp.trophySet [2].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (2);
		};
		
		Popup.comp.trophySet [3].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (3);
		};
		
		Popup.comp.trophySet [4].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (4);
		};
		
		Popup.comp.trophySet [5].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (5);
		};
		
		Popup.comp.trophySet [6].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (6);
		};
		
		Popup.comp.trophySet [7].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (7);
		};
		
		Popup.comp.trophySet [8].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (8);
		};
		
		Popup.comp.trophySet [9].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (9);
		};
		
		Popup.comp.trophySet [10].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (10);
		};
		
		Popup.comp.trophySet [11].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (11);
		};
		
		Popup.comp.trophySet [12].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (12);
		};
		
		Popup.comp.trophySet [13].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (13);
		};
		
		Popup.comp.trophySet [14].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch) {
			gotoThisTrophySet (14);
		};
		
		UnityEngine.Color ccyan = UnityEngine.Color.cyan;
		
		ccyan.r = 0;
		ccyan.g = 154.0f / 255.0f;
		ccyan.b = 158.0f / 255.0f;
		
		Popup.comp.volumeContainer = NuiContainer.Create ("volumeContainer", new Vector2 (0, 0 * (2.0f * 0.7f)));
		Popup.comp.volumeContainer.parent = Popup.comp.popupContainer;
		// Music and sound effect titles in teal, (0, 154, 158) out of 255, at 244 × 1.4 and 114 ×
		// 1.4.
		Popup.comp.volume [0].title = NuiText.Create ("title", Example.comp.popupFontRenderer, new Vector2 (0, 244.0f * (2.0f * 0.7f)), TextHandler.GetString ("musicvolumeMess"), 1.0f * 0.7f, ccyan, layer);
		Popup.comp.volume [1].title = NuiText.Create ("title", Example.comp.popupFontRenderer, new Vector2 (0, 114.0f * (2.0f * 0.7f)), TextHandler.GetString ("sfxvolumeMess"), 1.0f * 0.7f, ccyan, layer);
		
		for (int i = 0; i < 2; i++) {
			Popup.comp.volume [i].title.parent = Popup.comp.volumeContainer;
			// Bar i sits at y (160 - 130 i) × 1.4, which is 224 for music and 42 for effects. Both
			// bar pictures are left-anchored at x -369.6, and the front pictures at -380.8.
			Popup.comp.volume [i].slideBar = NuiPicture.Create ("sliderbar", Example.comp.popupBlendRenderer, new Vector2 (0 - 264 * (2.0f * 0.7f), (160 - i * 130) * (2.0f * 0.7f)), "Slider_VolumeBar_An.png", 5);
			Popup.comp.volume [i].slideBar.scale = new UnityEngine.Vector2 (1.5f, 1.4f);
			Popup.comp.volume [i].slideBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			Popup.comp.volume [i].slideBar.parent = Popup.comp.volumeContainer;
			Popup.comp.volume [i].frontBar = NuiPicture.Create ("sliderfront", Example.comp.popupBlendRenderer, new Vector2 (0 - 272 * (2.0f * 0.7f), (160 - i * 130) * (2.0f * 0.7f)), "Slider_VolumeFront_An.png", 5);
			Popup.comp.volume [i].frontBar.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			Popup.comp.volume [i].frontBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			Popup.comp.volume [i].frontBar.parent = Popup.comp.volumeContainer;
			
			// The knob is a child of its bar, with a track 556 × 1.4 = 778.4 units long and a
			// touch offset of 30.
			Popup.comp.volume [i].slider = NuiSlider.Create ("slider", Example.comp.popupBlendRenderer, new Vector2 (260 * (2.0f * 0.7f), 0), Nui.Orientation.Horizontal, 556 * 1.4f, "Slider_VolumeButton_An.png", "Slider_VolumeButton_Ap.png", 5);
			Popup.comp.volume [i].slider.scale = new UnityEngine.Vector2 (2.0f * 0.7f, 2.0f * 0.7f);
			Popup.comp.volume [i].slider.parent = Popup.comp.volume [i].slideBar;
			Popup.comp.volume [i].slider.touchOffset = new Nui.TouchOffset (30);
		}
		
		// The bar's x scale follows the slider value: 0.5 gives 0.75 and 1.0 gives 1.5. The music
		// value is stored on Example.comp and applied at once through Music.instance.SetVolume,
		// while the effects handler below only stores its value.
		Popup.comp.volume [0].slider.onValueChanged += delegate(NuiSlider sender) {
			float val = sender.currentValue;
			
			Popup.comp.volume [0].slideBar.scale = new UnityEngine.Vector2 (val * 1.5f, 1.54f);
			
			Example.comp.musicVolume = val;
			Music.instance.SetVolume ();
		};
		
		Popup.comp.volume [1].slider.onValueChanged += delegate(NuiSlider sender) {
			float val = sender.currentValue;
			
			Popup.comp.volume [1].slideBar.scale = new UnityEngine.Vector2 (val * 1.5f, 1.54f);

			Example.comp.sfxVolume=val;
		};
		
		// Everything under popupContainer starts hidden and the status starts at START.
		Popup.comp.popupContainer.hiddenRecursive = true;
		Popup.comp.popupStatus = Popup.popupstatus.START;
	}
	
	/// <summary>
	/// Opens one set's trophy screen. The set goes into whichTrophySet, which CircleAction later
	/// multiplies by three, and SHOW_TROPHY is pushed on the menu stack.
	/// </summary>
	public void gotoThisTrophySet(int whichSet){
		Sfx.instance.Play ("select");
		Popup.comp.whichTrophySet = whichSet;
		Popup.comp.popupMenuArrayIndex++;
		Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOW_TROPHY;
		Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
	}
	
	public string getNextToCompletemess (Popup.popupid ID){
		return(string.Empty);
	}
	
	/// <summary>
	/// Adds the current quest progress text to a ten-slot queue, in the first slot equal to
	/// string.Empty. Each pass of the loop checks slot n and moves on. Once slot 9 has been checked
	/// with no match, the entries from slot 2 onward move down one place and the new text goes into
	/// slot 9. Popup.questprogressQueue must have at least ten entries.
	/// </summary>
	public void QueueAQuestProgress(){
		bool found = false;
		int n = 0;
		
		while (!found) {
			if (Popup.questprogressQueue[n] == string.Empty){
				Popup.questprogressQueue[n] = Quests.comp.GetQuestProgressInfoString();
				found = true;
			}
			n++;
			if (!found && n == 10){
				for (int i=1;i<9;i++){
					Popup.questprogressQueue[i] = Popup.questprogressQueue[i+1];
				}				
				Popup.questprogressQueue[9] = Quests.comp.GetQuestProgressInfoString();
				found = true;
			}
		}
	}
	
	/// <summary>
	/// Buys a trophy only from the three trophy screens; on any other screen the press only plays
	/// the sound. The trophy number is set × 3 + circle, so circle 2 in set 4 gives 14; it is
	/// stored in Popup.trophytobuy before BUY_TROPHY is pushed.
	/// </summary>
	public void CircleAction(int whichTrophy){
		
		Sfx.instance.Play ("select");
		
		switch (Popup.comp.popupID) {
		case Popup.popupid.PROFILE_TROPHIES:
		case Popup.popupid.SHOW_TROPHY:
		case Popup.popupid.TROPHY_WORD_FOUND:
			// spend to get
			Popup.trophytobuy = (Popup.comp.whichTrophySet * 3) + whichTrophy;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.BUY_TROPHY;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		}
	}
	
	//---
	public void processQuest1ButtonPress(){
		// Choosing one quest hides the other two and disables the chosen one, so it does not take
		// a second press; qbutoff then records the slot.
		Popup.comp.quest2background.hiddenRecursive = true;
		Popup.comp.quest3background.hiddenRecursive = true;
		Popup.comp.quest1background.disabled = true;
		qbutoff(0);
	}
	
	public void processQuest2ButtonPress(){
		Popup.comp.quest1background.hiddenRecursive = true;
		Popup.comp.quest3background.hiddenRecursive = true;
		Popup.comp.quest2background.disabled = true;
		qbutoff(1);
	}
	
	public void processQuest3ButtonPress(){
		Popup.comp.quest2background.hiddenRecursive = true;
		Popup.comp.quest1background.hiddenRecursive = true;
		Popup.comp.quest3background.disabled = true;
		qbutoff(2);
	}
	
	/// <summary>
	/// slot is 0, 1 or 2 and is stored as Popup.questtoskip. The page buttons and the second text
	/// line are then shown, while button 0 and both share buttons are hidden.
	/// </summary>
	private void qbutoff(int slot) {
		Popup.questtoskip = slot;
		Popup.comp.page1Button.hiddenRecursive = false;
		Popup.comp.page2Button.hiddenRecursive = false;
		Popup.comp.popuptext2.hiddenRecursive = false;
		Popup.comp.popupButton [0].hiddenRecursive = true;
		Popup.comp.faceBookButton.hiddenRecursive = true;
		Popup.comp.twitterButton.hiddenRecursive = true;
	}
	
	/// <summary>
	/// Button 9 means main menu only on the pause screen, where it pushes MAIN_MENU_RETURN. On any
	/// other screen it only plays the sound and records buttonPress.
	/// </summary>
	public void processPopupButtonPress9(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 9;
		
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.MAIN_MENU_RETURN;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		}
	}
	
	/// <summary>
	/// On the pause screen button 8 shows the back button and pushes the audio settings. Press 3
	/// does exactly the same on that screen.
	/// </summary>
	public void processPopupButtonPress8(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 8;
		
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.backButton.hidden = false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_AUDIO;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		}
	}
	
	/// <summary>
	/// Button 7 asks for a rewarded fullscreen ad, and unlike the other press methods it ignores
	/// popupID. With FAA status CB_CACHE_FAIL or CB_INVALID nothing is shown and adStatus stays 0,
	/// and after a cache failure a new fetch is started. Any other status counts as ready: it sets
	/// adprovider to 0 and pushes SHOWING_ADVERT.
	/// </summary>
	public void processPopupButtonPress7(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 7;
		
		int adStatus = 0;
		
		if (Example.comp.FAAFullscreenRewardStatus == Example.CBStatus.CB_CACHE_FAIL || Example.comp.FAAFullscreenRewardStatus == Example.CBStatus.CB_INVALID) {
			
			
			if (Example.comp.FAAFullscreenRewardStatus == Example.CBStatus.CB_CACHE_FAIL) {
				Example.comp.startFAAFullscreenRewardFetchCache ();
			}
		} else {
			adStatus = 1;
				
		}
		
		if(adStatus == 1){
			Popup.comp.adprovider = 0;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
		}
		// Popup.AdClickedStatus gets 0 or 1, and the same analytics event fires whether or not an
		// ad was ready.
		Popup.AdClickedStatus = adStatus;
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
	}
	
	/// <summary>
	/// Button 6 opens the more-games screen from pause. On the token store, where the free-tokens
	/// button also calls it, it records the press in PlayerProgress and asks TJManager to show its
	/// "offerwall" placement.
	/// </summary>
	public void processPopupButtonPress6(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 6;
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.MORE_GAMES;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			
			// When the AndroidUtils build flag is set, the more press is also recorded on
			// AndroidQuit.
			if (AndroidUtils.isAmazonBuild) {
				AndroidQuit.morePressed = true;
			}
			break;
		case Popup.popupid.STORE_TOKENS:
			PlayerProgress.setTapJoyPressed();
			TJManager.system.ShowPlacement("offerwall", null);
			break;
		}
	}
	
	/// <summary>
	/// Button 5 opens settings from pause, and asks for a rewarded video on either store.
	/// AdClickedStatus ends as 0 when no video is available, 1 when one is, and 3 when the player
	/// has no free ad tokens left; every store case fires the same analytics event.
	/// </summary>
	public void processPopupButtonPress5(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 5;
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_MENU;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_TOKENS:
			// A zero count of remaining ad rewards goes straight to the used-up popup, with no
			// check on whether a video is available.
			if (PlayerProgress.GetNumFreeTokensFromWatchingAd () == 0) {
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.USED_UP_FLURRY_ADS;
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				Popup.AdClickedStatus = 3;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
				
			} else {
				// tokensAdStatus is only ever 0 or 1, so exactly one of the two ids is written at
				// the new index.
				int tokensAdStatus = 0;
				if (VideoAdCascade.instance.IsAVideoAdAvailable()) {
					tokensAdStatus = 1;
				}
				
				Popup.comp.popupMenuArrayIndex++;
				
				if (tokensAdStatus == 0) {
					Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
				}
				if (tokensAdStatus == 1) {
					Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
				}
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				
				Popup.AdClickedStatus=tokensAdStatus;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			}
			break;
		// The coin store sets Main.coinsstorerewardedad even when no video turns out to be
		// available. It checks with IsAVideoAdAvailableNoTapJoy, not with IsAVideoAdAvailable as
		// the token store does.
		case Popup.popupid.STORE_COINS:
			Main.coinsstorerewardedad = true;
			int coinsAdStatus = 0;
			if (VideoAdCascade.instance.IsAVideoAdAvailableNoTapJoy()) {
				coinsAdStatus = 1;
			}
			
			Popup.comp.popupMenuArrayIndex++;
			
			if (coinsAdStatus == 0) {
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
			}
			if (coinsAdStatus == 1) {
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
			}
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			
			Popup.AdClickedStatus=coinsAdStatus;
			
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);

			break;
		}
	}
	
	/// <summary>
	/// Button 4 only buys coin pack 4, and only on the coin store.
	/// </summary>
	public void processPopupButtonPress4(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 4;
		switch (Popup.comp.popupID) {
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins (4);
			break;
		}
	}
	
	/// <summary>
	/// Button 3 serves four screens: audio settings from pause, pack 3 on either store, and stats
	/// from the profile menu.
	/// </summary>
	public void processPopupButtonPress3(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 3;
		
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.backButton.hidden = false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_AUDIO;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins (3);
			break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.PROFILE_STATS;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.purchasingTokens (3);
			break;
		}
	}
	
	/// <summary>
	/// Button 2 has seven meanings, picked by popupID, and any other screen only plays the sound.
	/// </summary>
	public void processPopupButtonPress2(){
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 2;
		
		switch (Popup.comp.popupID) {
		case Popup.popupid.NO_MORE_MOVES:
			// Outside a challenge, running out of moves returns the board to map mode and
			// dismisses the popup with a timer restart requested. In a challenge it ends the
			// challenge directly, with the same close steps as the gatcha Done button, but without
			// switching off the tile panels and prize tiles.
			if (comp.playingChallengeStatus == 0) {
				Info.comp.tophudonoffaim = 1.0f;
				Grid.comp.SetMapMode ();
				Popup.comp.restartTimerFlag = true;
				Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			} else {
				FrontEnd.comp.SwitchAllMahjongTilesOnOff (false);
				FrontEnd.comp.fadeDir = 1;
				FrontEnd.comp.fadeVal = 0;
				Example.newGameStatus = (int)Example.newgamestatus.OFF;
					
				PlayerProgress.AdvancePromoOrSocial ();
					
				Popup.comp.restoreDisabledButtons ();
				Popup.comp.popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				Popup.comp.doingPopup = false;
				Popup.comp.popupStatus = Popup.popupstatus.START;
				Example.comp.updateTimeFlag = Popup.comp.restartTimerFlag;
				Popup.comp.restartTimerFlag = false;
			}
				
			break;
		case Popup.popupid.MAIN_MENU_RETURN:
			Popup.comp.restartTimerFlag = true;
			Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			break;
		case Popup.popupid.MAIN_GAME_PAUSE:
			// Opens the FAQs through Common.HS with the player's balances and progress attached.
			// Dictionary.Add throws on a repeated key, and the lifetimeIAP ranges below do not
			// overlap, so at most one hs-tags entry is added: 0 is non-payer, 1 to 3 tier0, 4 to 9
			// tier1, 10 to 19 tier2 and above 19 big-spender. A value of 5 gives {"paid",
			// "tier1"}, and a negative value adds no tag.
			System.Collections.Generic.Dictionary<string, object> data = new System.Collections.Generic.Dictionary<string, object> ();
			
			//Pass attributes
			int lifetimeIAP = PlayerProgress.GetlifetimeIAPvalue();
			data.Add ("Lifetime IAP", lifetimeIAP);
						
			data.Add ("Tokens balance", PlayerProgress.GetTokens());

			data.Add ("Coins balance", PlayerProgress.GetCoins());

			data.Add ("Puzzles complete", PlayerProgress.GetNumberOfSectionsCompleted());
			
			data.Add("Time in game", PlayerProgress.getTimeString());
			
			if (lifetimeIAP == 0) {
				data.Add ("hs-tags", new string[]{"non-payer"});
			}

			if ((lifetimeIAP > 0) && (lifetimeIAP <= 3)) {
				data.Add ("hs-tags",new string [] {"paid","tier0"});
			}

			if ((lifetimeIAP > 3) && (lifetimeIAP <= 9)) {
				data.Add ("hs-tags", new string[]{"paid","tier1"});
			}
			
			if ((lifetimeIAP > 9) && (lifetimeIAP <= 19)) {
				data.Add ("hs-tags", new string[]{"paid","tier2"});
			}

			if (lifetimeIAP > 19) {
				data.Add ("hs-tags", new string[]{"paid","big-spender"});
			}
			
			Common.HS.Instance.ShowFAQs (data, null);
			break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.PROFILE_ACHIEVEMENTS;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.SETTINGS_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_NOTICES;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins (2);
			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.purchasingTokens (2);
			break;
		}
	}
	
	#endregion

	#region "instance methods"
	/// <summary>
	/// Registers this instance as comp. Unity runs Awake before Start, so Start methods of objects
	/// loaded with this one find comp already set.
	/// </summary>
	void Awake(){
		// Assign a static reference to this script so it can be accessed easily.
		m_component = this;
	}

	// Use this for initialization
	void Start (){
		// Clears the three challenge flags when the component starts, so the first challenge
		// begins from status 0.
		playingChallengeStatus = 0;
		buyingCoinsFromChallengeStartup = false;
		playVideoForChallenge = false;
	}
	
	// Update is called once per frame
	void Update (){

	}

	public void OpenURL(string url){
	}

	/// <summary>
	/// Starts a rewarded video for the reward screen. It clears the challenge video flag before
	/// requesting the ad, raises Main.rewardscreenrewardedad, runs press 0, and finally sets Grid's
	/// suppress flag for this time.
	/// </summary>
	private void WatchARewardScreenRewardedAd(){
		comp.playVideoForChallenge = false;
		VideoAdCascade.instance.ShowAVideoAd(true);
		Main.rewardscreenrewardedad = true;
		Popup.comp.processPopupButtonPress0();
		Grid.comp.suppressChartboostThisTime = true;
	}
	/// <summary>
	/// Returns true for every language except English.
	/// </summary>
	public bool AdjustForNonEnglishLanguage() {
		if (Example.GetLanguageEnum() == Example.lang.ENGLISH) {
			return false;
		}
		return true;
	}
	#endregion
}
