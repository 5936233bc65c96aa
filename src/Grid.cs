/*
 * Drives both screens of the mahjong game: the 25 x 16 map of puzzle icons and the 144-tile board.
 * One full-screen touch area handles every touch. On the board a touch highlights tiles, and
 * SeeIfAPairExists removes a free matching pair. On the map a tap selects a cell, zooms in and
 * opens the title box. viewMode moves toward viewModeAim through DealWithToggleViewMode, and
 * ScrollAroundGrid lays out or recolours the icons from mapzoomMode and the pan offsets.
 * SetPuzzleMode, MakeThePuzzle and ActuallySetPuzzleMode charge for a puzzle, build it and record
 * its status. SetMapMode returns to the map. Most shared state lives in FrontEnd.comp,
 * PlayerProgress and the other singletons reached through .comp.
 */
using System;
using System.IO;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

// this class controls the map of puzzles and the puzzle board within the WBMJ app.
// The map is a 25 x 16 grid of puzzle icons. Touching an icon on the map zooms the map in and opens a title box for that puzzle.
// Playing a puzzle shows the mahjong board, where pairs of free matching tiles are touched to remove them.

public class Grid : MonoBehaviour
{
	/// <summary>
	/// CreateGrid leaves it at 0. The puzzle-to-map branch of DealWithToggleViewMode sets it to 3,
	/// and each later call lowers it by one. When it reaches 0 the map and puzzle background
	/// containers are unhidden. SetMapMode sets it back to 0, which cancels a countdown still
	/// running.
	/// </summary>
	private int	NextFrameTurnOnMap;										// (0) counts down the frames before the map is shown

	/// <summary>
	/// Update adds deltaTime to it only while it is above zero. setPuzzleModeIconTextures puts it
	/// back to 0, and while it is 0 Update keeps the puzzle title label parked at y 800.
	/// </summary>
	public float				puzzlecompletecontrol;					// (0) this is used to calculate the short delay after the puzzle is complete before next puzzle menu pops up
	public int					revealprogressspritestatus;				// (0) this is used to count the frames of the reveal animation for the map screen. It's one variable as only one icon can be animated at a time.
	/// <summary>
	/// ScrollAroundGrid passes this to SetMapModeIconTextureForReveal on each map call. The reveal
	/// sets it back to -1 once its last frame has been drawn.
	/// </summary>
	public int					lastpuzzlesolved;						// (0) this is used to tell which P icon is being animated by the reveal on the map screen. It is -1 when no reveal is taking place.
	public bool					suppressChartboostThisTime;				// (0) ...
	private bool				donesolvedflag;							// (0)

	public int					puzzledoing;							// (0) this is the puzzle number that is actually being solved on the puzzle screen. Can sometimes be different from what the map thinks.
	/// <summary>
	/// -1 means no tile. When both slots are filled, tile1highlighted always holds the older of the
	/// two selections.
	/// </summary>
	public int					tile1highlighted;						// (0) if a tile is light blue coloured on the puzzle screen because of the user touching it, this is the index into FrontEnd.comp.mahjongtiles[] of that tile
	public int					tile2highlighted;						// (0) if a 2nd tile is light blue coloured on the puzzle screen because of the user touching it, this is the index into FrontEnd.comp.mahjongtiles[] of that tile

	public NuiContainer 		gridContainer;							// (0) everything in the MJ grid goes in here

	public Vector2				currenttouchpos;						// (0)
	public float				firsttouchtime;							// (0) Time.time recorded when user begins a touch on the MJ GRID
	public float				firstrelasetime;						// (0)

	public NuiContainer			navButtonsContainer;					// contains the arrow navigation buttons for the map
	public NuiTouchArea 		gridtouch;								// used for detecting touches on only the MJ grid

	public bool					solvedsequencestarted;					// (0)

	public NuiButton 			logo;									// WBMJ logo that sits on the map
	public NuiButton			logoFacebook;							// Facebook logo at the bottom of the map
	public NuiText				like;									// Text that goes over the like Facebook button
	public NuiText				fbplus;									// the "+5" that goes in the like Facebook button
	public NuiButton			logoTwitter;							// Twitter logo at the bottom of the map
	public NuiText 				follow;									// Text that goes over the follow Twitter button
	public NuiText				twplus;									// the "+5" that goes in the follow Twitter button
	public NuiButton 			googleSignIn;							// Google Game Services ('sign in to Google' button)
	public NuiButton 			googleAchievements;						// Google Game Services ('view achievements' button)

	public NuiText				likethistrythese;
	public NuiPicture			likethisbackground;
	public NuiButton			PromoWBWS;								// buttons for the other games in the games series, these sit on top of the map before you click it.
																		//
	public NuiButton			PromoWBCW;								// (turn off and on by moving them off screen and then back on screen)
	public NuiButton			PromoWBSD;
																		// ORIGINAL GAMES
	public NuiButton			PromoWBJS;								// Jigsaw
	public NuiButton			PromoWBPC;								// Picture Cross

	public NuiButton			PromoOCCW;								// One Clue Crossword
	public NuiButton			PromoWBST;								// Solitiare
		
	public NuiPicture			tilefanfare;							// the picture that spins in the puzzle screen buttons or when you complete a puzzle quickly

	public NuiPicture			specialbackgroundChallenge;				// fanfare used for giving out special puzzles

	public NuiMultiPicture[]	background;								// background 3 x 3 grid of pictures that appear from behind the map

	public NuiPicture			HudBar;				  					// the main container for nearly every button on the map screen

	public NuiButton			shufflebutton;							// shuffle button 	on the HudBar
	public NuiButton			undobutton;								// undo button  	on the HudBar
	public NuiButton			progressbutton; 						// left button in the group of 4, this opens the profile menu	on the HudBar
	public NuiPicture			challengegamesplayed;					// number of challenge puzzles left on the group of 4	on the HudBar
	public NuiText				challengenumgamesNum;					// the number of challenge puzzles text that goes on the "challengegamesplayed" button
	public NuiText				challengenumgamesText;					// "challenges left" text that goes on the "challengegamesplayed" button
	public NuiButton			Tokensbutton;							// the button that opens the token purchase popup	on the HudBar
	public NuiButton			Coinsbutton;							// the button that opens the coin  purchase popup	on the HudBar
	public NuiPicture			Coinsplussign;							// the little "+" next to the coins										on the HudBar
	public NuiPicture			Tokensplussign;							// the little "+" next to the tokens									on the HudBar

	/// <summary>
	/// Stored as a float but always cast to int before use. A puzzle number is built as gridY * 25
	/// + gridX.
	/// </summary>
	public float				gridX;									// column of the map that is currently active, 0 thru 24
	public float				gridY;									// row of the map that is currently active, 0 thru 15

	public bool					currentlytouching;						// true if the user is currently touching the map screen, false if the user has released their finger

	public float				oldviewMode;							// (0) the value viewMode had before it last changed
	public float				viewMode;								// this is a 0 or 1 register as to whether the puzzle screen is showing (0) or the map screen is showing (1). Changes in between 0 and 1 while the screens are changing
	public float				viewModeAim;							// this is the aim destination of the above variable.
																		//
	public bool					viewModeChangedFlag;					// (0) If true the view mode just finished changing this frame
	private float				modeWhenBegun;							// (0) the viewmode that was taken at the point when the user initially touched the puzzle screen

	private bool				lastviewmodenotone;						// (0)
	public float				mapzoomMode;							// (0) zooms in only the map icons
	public float				mapzoomModeAim;							// (0) the aim state of the above variable
	/// <summary>
	/// The countdown runs only while the title box is hidden. When it reaches zero in
	/// DealWithToggleViewMode, mapzoomModeAim returns to 0 and the map zooms out.
	/// </summary>
	public float				mapzoomModeTimer;						// (0) maximum time that the above variable can be left at "mapzoomModeAim" before it's returned
	/// <summary>
	/// The pan offset actually drawn. DealWithToggleViewMode moves it toward mapzoomModeXoffsetAim
	/// at a capped speed.
	/// </summary>
	public float				mapzoomModeXoffset;						// (0)
	public float				mapzoomModeYoffset;						// (0)
	/// <summary>
	/// The pan target. calcidealmapzoomModeXandYoffset sets it while the zoom level is changing,
	/// and a drag in onTouchMoved sets it while fully zoomed.
	/// </summary>
	public float				mapzoomModeXoffsetAim;					// (0)
	public float				mapzoomModeYoffsetAim;					// (0)

	public static bool 			flashVC;								// used by the "flash coins" popup
	public static bool 			flashProgress;							// used by the "flash timer" popup
	public static bool 			flashTokens;							// used by the "flash tokens" popup

	public static Vector2 		touchpos;								// (0) the latest touch position in game space
	public static Vector2 		initialtouchpos;						// (0) the touch position in game space when the touch began
	public static int			initialbestx;							// (0)
	public static int			initialbesty;							// (0)
	public static int			initialpixelonoff;						// (0)
	public static int			lasttouchedx;
	public static int			lasttouchedy;

	/// <summary>
	/// Set once in CreateGrid from the camera scale factor or the aspect ratios.
	/// </summary>
	public float 				HUDBoxOffset;
	/// <summary>
	/// ScrollAroundGrid sets it to 174, or to 192 when orthosizescalefactor is at most about 1.
	/// Every touch handler adds half of it to the touch y.
	/// </summary>
	public float				GridBoxOffset;

	/// <summary>
	/// The y at which gridtouch is created (104). ScrollAroundGrid places gridtouch at this value
	/// minus GridBoxOffset.
	/// </summary>
	public float				GridTouchBaseY;

	public float 				TimeDoingNothing;						// (0) keeps track of how much time you have done nothing, in seconds

	public static bool			rateThisAppFlag;						// (0) set when rate this app is shown

	/// <summary>
	/// One element: the selected puzzle as row * 25 + column, so column 3 on row 2 gives 53. Code
	/// here checks it against -1 before indexing the icon array.
	/// </summary>
	public int[] 				validGrids = new int[1] { 0 };

	public static Color 		hudboxcolup;
	public static Color 		hudboxcoldown;
	public static Color 		hudtextcol;

	public static Color 		cluetextcol;
	
	public static Color 		popupbuttoncolup;
	public static Color 		popupbuttoncoldown;
	public static Color 		popuptextcol;
	public static Color 		popuptextcol2;
	
	public static Color 		questpopupcol;							// popup that says puzzle complete bg colour

	/// <summary>
	/// Assigned in Awake, so comp returns the Grid that ran Awake most recently, and null before
	/// any has run.
	/// </summary>
	static Grid m_component = null;
	
	public static Grid comp
	{
		get { return m_component; }
	}

	void Awake()
	{
		m_component = this;
	}
	
	void Start()
	{
		SetupColourSwatches();
	}

	/// <summary>
	/// Static, so it can run before a Grid instance exists. CreateGrid and Start both call it.
	/// </summary>
	public static void SetupColourSwatches()
	{
		int vstyle = PlayerProgress.Getvisualstyle();
		// The stored style is replaced with 0, so the colours below are the ones set whatever
		// style PlayerProgress holds.
		vstyle = 0;

		if (vstyle == 0)
		{
			hudboxcolup = Color.black;
			hudboxcoldown = Color.black;
			// Pressed HUD boxes share the black of the up state but at 40% opacity.
			hudboxcoldown.a = 0.4f;

			hudtextcol = Color.white;

			cluetextcol = Color.black;

			popupbuttoncolup = Color.white;
			popupbuttoncolup.a = 0.3f;

			popupbuttoncoldown = Color.grey;
			popupbuttoncoldown.a = 0.5f;

			popuptextcol = Color.white;
			popuptextcol2 = Color.black;

			questpopupcol = Color.grey;
			// 1.0 - 0.05 gives a grey that is 95% opaque.
			questpopupcol.a = 1.0f - 0.05f;
		}
	}

	/// <summary>
	/// Setting viewModeChangedFlag makes the next ScrollAroundGrid call run its icon colour pass
	/// rather than its layout pass, so map icon colours are repainted too.
	/// </summary>
	public void AdjustVisualStyle()
	{
		viewModeChangedFlag = true;
		
		Popup.comp.questprogressbackground.colour = questpopupcol;

		{
			// change the social button text colours ...

			Color c = Color.white;

			twplus.colour	   = c;
			follow.colour	   = c;
			fbplus.colour	   = c;
			like.colour		   = c;
		}

		Info.comp.progressText.colour = hudtextcol;
		Titles.comp.puzzleTitle.label.colour = cluetextcol;
	}

	/// <summary>
	/// Runs each frame. It wobbles the shuffle and undo buttons, locks or unlocks them, makes the
	/// HUD buttons pulse when a flash flag is set, and advances the puzzle-complete timer.
	/// </summary>
	private void Update()
	{
		float shakecontrol = 0.0f;

		if (FrontEnd.comp.shakeshuffleandundo)
		{
			FrontEnd.comp.shakeshuffleandundotimer += Time.deltaTime;
			float shaket = FrontEnd.comp.shakeshuffleandundotimer;

			// The rotation is sin(t * 20) * 20, a swing of ±20 degrees that repeats about every
			// 0.31 seconds. The timer lives on FrontEnd so it survives between frames.
			shakecontrol = Mathf.Sin(shaket * 20.0f);

			shakecontrol *= 20.0f;

		    shufflebutton.localRotation = (shakecontrol);
		    undobutton.localRotation = (shakecontrol);
		}

		// With no game running, or with the map as the target view, both buttons stay locked and
		// banner ads are turned off.
		if (Example.newGameStatus == (int)Example.newgamestatus.OFF || viewModeAim == 1.0f)
		{
			FrontEnd.comp.BanneradsPossible = false;
		    undobutton.lockedRecursive = true;
		    shufflebutton.lockedRecursive = true;
		}
		else
		{
			// MakeThePuzzle fills every UndoQueue slot with -1, so -1 in slot 0 means no move has
			// been recorded yet.
			if (FrontEnd.comp.UndoQueue[0] == -1) undobutton.lockedRecursive = true;	else undobutton.lockedRecursive = false;

		    shufflebutton.lockedRecursive = false;

			// The selected puzzle is compared with the first puzzle's index. While that puzzle's
			// tutorial is before stage 11, both buttons stay locked.
			if ((validGrids[0] == PlayerProgress.firstpuzzleY * 25 + PlayerProgress.firstpuzzleX) && Tutorials.comp.puzzleonetutorialstage < 11)
			{
			    undobutton.lockedRecursive = true;										// the first puzzle keeps shuffle and undo locked during its tutorial
			    shufflebutton.lockedRecursive = true;
			}
		}

		Color flashcol = Color.white;

		// Time.time * 32, masked to 0..31 and folded above 15, forms a 0..15..0 triangle wave with
		// a one-second period. For example, Time.time 10.5 gives 336 & 31 = 16, which folds to 15,
		// so brightness = 15/24 + 0.33 ≈ 0.955. Brightness ranges from 0.33 to about 0.955.
		int flashstep = (int)(Time.time * 32.0f);

		flashstep &= 31;
		if (flashstep > 15)
		{
			flashstep = 31 - flashstep;
		}

		float brightness = (float)flashstep / 24.0f;
		brightness += 0.33f;

		flashcol.r = brightness;
        flashcol.g = brightness;
        flashcol.b = brightness;

        Color normalcol = Color.white;

		if (flashVC)
		{
	        Coinsbutton.upColour = flashcol;
	        Tokensbutton.upColour = flashcol;
		}
		else
		{
			Coinsbutton.upColour = normalcol;
			Tokensbutton.upColour = normalcol;
		}

		if (flashProgress)
		{
			progressbutton.upColour = flashcol;
		}
		else
		{
			progressbutton.upColour = normalcol;
		}

		// This check runs after flashVC, so it alone decides the tokens button colour. flashVC
		// ends up changing only the coins button.
		if (flashTokens)
		{
			Tokensbutton.upColour = flashcol;
		}
		else
		{
			Tokensbutton.upColour = normalcol;
		}

		// Once something sets this above zero, it keeps counting up in seconds as a delay timer.
		if (puzzlecompletecontrol > 0)
		{
			puzzlecompletecontrol += Time.deltaTime;
		}		
		else
		{
			Titles.comp.puzzleTitle.label.localPositionY = 800.0f;
		}
	}

	/// <summary>
	/// Builds the spin fanfare and a 3 x 3 block of 512-unit background tiles around the origin,
	/// then resets FrontEnd's background offset and scale and applies them.
	/// </summary>
	public void Createbackground(NuiRoot root)
	{
		tilefanfare = NuiPicture.Create("tilefanfare", Example.comp.mainBlendRenderer, new Vector2(0, 210), "Fanfare_Bn.png", 14);
		tilefanfare.scale = new Vector2(4, 4);
		tilefanfare.parent = root;
		tilefanfare.hiddenRecursive = true;
		
		// write background (3 x 3 bg) last so it will go under everything else
		
		background = new NuiMultiPicture[9];
		// Depth 15 for every background tile. The earlier comment notes they are created last so
		// they sit under everything else.
		float zz = 15.0f;

		// Each of the nine tiles gets the same ten image names, and NuiMultiPicture picks among
		// them.
		string[] names = new string[] { "Background_Bn.png", "Background_En.png",  "Background_Cn.png", "Background_Dn.png", "Background_An.png",
										"Background_Bnb.png", "Background_Enb.png",  "Background_Cnb.png", "Background_Dnb.png", "Background_Anb.png"};

		// Tile k sits at x = (k % 3 - 1) * 512 and y = (k / 3 - 1) * 512, so index 4 is the centre
		// tile.
		background[0] = NuiMultiPicture.Create("background0", Example.comp.backgroundSolidRenderer, new Vector2(-512, -512), names, zz);
		background[0].parent = root;
		background[1] = NuiMultiPicture.Create("background1", Example.comp.backgroundSolidRenderer, new Vector2(0, -512), names, zz);
		background[1].parent = root;
		background[2] = NuiMultiPicture.Create("background2", Example.comp.backgroundSolidRenderer, new Vector2(512, -512), names, zz);
		background[2].parent = root;

		background[3] = NuiMultiPicture.Create("background3", Example.comp.backgroundSolidRenderer, new Vector2(-512, 0), names, zz);
		background[3].parent = root;
		background[4] = NuiMultiPicture.Create("background4", Example.comp.backgroundSolidRenderer, new Vector2(0, 0), names, zz);
		background[4].parent = root;
		background[5] = NuiMultiPicture.Create("background5", Example.comp.backgroundSolidRenderer, new Vector2(512, 0), names, zz);
		background[5].parent = root;

		background[6] = NuiMultiPicture.Create("background6", Example.comp.backgroundSolidRenderer, new Vector2(-512, 512), names, zz);
		background[6].parent = root;
		background[7] = NuiMultiPicture.Create("background7", Example.comp.backgroundSolidRenderer, new Vector2(0, 512), names, zz);
		background[7].parent = root;
		background[8] = NuiMultiPicture.Create("background8", Example.comp.backgroundSolidRenderer, new Vector2(512, 512), names, zz);
		background[8].parent = root;

		// Starts the background with no offset at 0.75 scale, then pushes that state to the
		// background through TranslateandScaleBackground.
		FrontEnd.comp.actualxadd = 0.0f;
		FrontEnd.comp.actualyadd = 0.0f;
		FrontEnd.comp.actualscale = 0.75f;

		FrontEnd.comp.TranslateandScaleBackground();
	}
	
	/// <summary>
	/// Sets up the colour swatches and puts the view in puzzle mode with no zoom, selecting the
	/// first puzzle. It then creates the full-screen touch area with its three handlers, the social
	/// and promo buttons, and the HUD bar with its children. It reads Example.comp, FrontEnd.comp,
	/// Titles.comp and Touch_gestures.comp, so those must exist first.
	/// </summary>
	public void CreateGrid(Camera referenceCamera, NuiRoot root, NuiControlRenderer fontRenderer)
	{
		SetupColourSwatches();

		Example.comp.updateTimeFlag = true;

		// validGrids is set to 0 here, but updateValidGrids later rebuilds it from gridX and
		// gridY.
		validGrids[0] = 0;

		oldviewMode = 0.0f;
		viewMode = 0.0f;
		viewModeAim = 0.0f;

		mapzoomMode  = 0.0f;
		mapzoomModeAim  = 0.0f;
		mapzoomModeTimer  = 0.0f;

		gridX = PlayerProgress.firstpuzzleX;
		gridY = PlayerProgress.firstpuzzleY;

		// Create the grid

		float kk = 10;

		// Map icon spacing in game units. The same 41.34 is used in ScrollAroundGrid and in the
		// pan limits in onTouchMoved.
		float xmini = 41.34f;
		float ymini = 41.34f;

		gridContainer = NuiContainer.Create("gridContainer", new Vector2(0.0f, 0.0f));
		gridContainer.parent = root;

		float gridtouchx = 0;
		float gridtouchy = 400.0f;

		kk = 10;

		// WHOLE GRID TOUCH DETECTION
		
		float gridcamsize	= referenceCamera.orthographicSize;
		float gridcamxsize	= gridcamsize * referenceCamera.aspect;

		gridtouchy = 104;

		// The touch area spans the camera's full width (twice the half-width) and 768 + 25.728
		// units of height.
		float bgscaleframesizeX = gridcamxsize * 2.0f;
		float bgscaleframesizeY = (768.0f + 25.728f);

		gridtouch = NuiTouchArea.Create("gridtouch", Example.comp.mainBlendRenderer, new Vector2(gridtouchx, gridtouchy), new Vector2(bgscaleframesizeX, bgscaleframesizeY));
		gridtouch.parent = root;
		gridtouch.hiddenRecursive = true;

		GridTouchBaseY = gridtouchy;
		
		// A touch press. On the board it picks and highlights tiles. On the map it only tints the
		// title box buttons, and onTouchEnded acts on the release.
		gridtouch.onTouchBegan += (area, touch) =>
		{
			float bglocalcamysize = referenceCamera.orthographicSize;
			float bglocalcamxsize = bglocalcamysize * referenceCamera.aspect;
			
			Vector2 localcamsize = new Vector2(bglocalcamxsize, bglocalcamysize);
			// touch.position is scaled by the camera's half-width and half-height into game units.
			// Half of GridBoxOffset is then added to y to undo the shift ScrollAroundGrid gives
			// the touch area.
			Vector2 gametouchpos = Vector2.Scale( touch.position, localcamsize );
			gametouchpos.y += GridBoxOffset * 0.5f;

			TimeDoingNothing = 0.0f;

			Vector2 realtouchpos = gametouchpos;

			initialtouchpos = realtouchpos;
			touchpos = realtouchpos;
			// Move and release handlers act on the map only when this is 1. A touch that began
			// during a transition or on the board is ignored there.
			modeWhenBegun = viewMode;
			
			firsttouchtime = Time.time;
			
			if (viewMode == 0.0f)
			{
				// The board is hit-tested 96 units (half of 192) below the raw game position.
				touchpos.y -= 0.5f * 192.0f;
				float boardtouchx = touchpos.x;
				float boardtouchy = touchpos.y;

				int   closest = -1;
				// Of all switched-on tiles whose box contains the point, the one with the smallest
				// localPosition.z wins. Only tiles with z below 200 can be chosen.
				float nearestdepth = 200.0f;

				// 144 board tiles. Tiles with onoroff other than 1 are already removed and cannot
				// be picked.
				for (int i = 0; i < 144; i++)
				{
					if (FrontEnd.comp.tilelayoutinfo[i].onoroff == 1 )
					{
						float cx = boardtouchx - FrontEnd.comp.mahjongtiles[i].gameObject.transform.localPosition.x;
						float cy = boardtouchy - FrontEnd.comp.mahjongtiles[i].gameObject.transform.localPosition.y;

						float boxxsize = FrontEnd.comp.mahjongtiles[i].size.x * 0.5f;
						float boxysize = FrontEnd.comp.mahjongtiles[i].size.y * 0.5f;

						// Hit boxes are strict: a touch exactly on a tile edge misses it.
						bool xok = cx > -boxxsize && cx < boxxsize;
						bool yok = cy > -boxysize && cy < boxysize;

						if (xok && yok)
						{
							float depth = FrontEnd.comp.mahjongtiles[i].gameObject.transform.localPosition.z;

							if (depth < nearestdepth)
							{
								closest = i;
								nearestdepth = depth;
							}
						}
					}
				}
        
				if (closest != -1)
				{
					// During the tutorial, tiles the tutorial does not allow are treated as not
					// hit.
					if (Tutorials.comp.seeifallowedtohighlightduringtutorial(closest) == false)
       					closest = -1;
				}
		
				if (closest != -1)
				{
					Sfx.instance.Play("selectletter");

					// Touching a highlighted tile clears it, and if it was the first slot the
					// second moves up. Otherwise the tile fills the first empty slot. With both
					// slots full, the older highlight is dropped.
					if (closest == tile1highlighted)
					{
						FrontEnd.comp.SetMahjongTileColour(closest, Color.white);

						tile1highlighted = tile2highlighted;
						tile2highlighted = -1;
					}
					else if (closest == tile2highlighted)
					{
						FrontEnd.comp.SetMahjongTileColour(closest, Color.white);

						tile2highlighted = -1;
					}
					else if (tile1highlighted == -1)
					{
						tile1highlighted = closest;
						FrontEnd.comp.SetMahjongTileColour(tile1highlighted, Color.cyan);
					}
					else if (tile2highlighted == -1)
					{
						tile2highlighted = closest;
						FrontEnd.comp.SetMahjongTileColour(tile2highlighted, Color.cyan);
					}
					else
					{
						// Example: with 5 and 9 highlighted, touching 20 whitens 5 and leaves
						// tile1 = 9 and tile2 = 20.
						FrontEnd.comp.SetMahjongTileColour(tile1highlighted, Color.white);

						tile1highlighted = tile2highlighted;
						tile2highlighted = closest;
						FrontEnd.comp.SetMahjongTileColour(tile2highlighted, Color.cyan);
					}
					
				// SeeIfAPairExists runs first on every accepted touch. When it removes a pair both
				// slots become -1, so this block is skipped. When it does not, two highlights
				// remain, and the older one is dropped so that only the newest stays highlighted.
				if (!SeeIfAPairExists() && tile1highlighted != -1 && tile2highlighted != -1)
				{
					FrontEnd.comp.SetMahjongTileColour(tile1highlighted, Color.white);
					tile1highlighted = tile2highlighted;
					tile2highlighted = -1;
				}
				
					// Refreshes the free-tile display after every change of selection or removal.
					FrontEnd.comp.ShowFreeTiles();
				}
			}

			// Pressing only tints the button under the finger. The action fires in onTouchEnded.
			if (viewMode == 1.0f)
			{
				if (Titles.comp.titleboxContainer.hidden == false)
				{
					if (SeeIfTitleBoxPlayPressed(touchpos.x, touchpos.y))
					{
						Titles.comp.titleboxtickButton.upColour = Color.green;
					}

					if (SeeIfTitleBoxXPressed(touchpos.x, touchpos.y))
					{
						Titles.comp.titleboxxButton.upColour = Color.grey;
					}
				}
			}
		};

		// Drag handler. It resets button tints when the finger slides off them and pans the zoomed
		// map.
		gridtouch.onTouchMoved += (area, touch) =>
		{
			float bglocalcamysize	= referenceCamera.orthographicSize;
			float bglocalcamxsize	= bglocalcamysize * referenceCamera.aspect;
			Vector2 localcamsize	= new Vector2(bglocalcamxsize, bglocalcamysize);
			Vector2 gametouchpos	= Vector2.Scale( touch.position, localcamsize );
			gametouchpos.y += GridBoxOffset * 0.5f;

			Vector2 realtouchpos = gametouchpos;
			
			if (viewMode == 0.0f)
			{
			}

			if (viewMode == 1.0f && modeWhenBegun == 1.0f)
			{
				bool TitleBoxOK = true;

				if (Titles.comp.titleboxContainer.hidden == false)
				{
					// Below y 268, touches on the same side as the title box count as over the
					// box. They do not pan the map.
					if (touchpos.y < 268.0f)
					{
						if (Titles.comp.titleboxContainer.localPositionX < 0)
						{
							if (touchpos.x < 0) TitleBoxOK = false;
						}
						else
						if (touchpos.x > 0) TitleBoxOK = false;
					}

					// Once the finger leaves the play or close area, that button goes back to
					// white.
					if (SeeIfTitleBoxPlayPressed(touchpos.x, touchpos.y) == false)
					{
						Titles.comp.titleboxtickButton.upColour = Color.white;
					}

					if (SeeIfTitleBoxXPressed(touchpos.x, touchpos.y) == false)
					{
						Titles.comp.titleboxxButton.upColour = Color.white;
					}
				}

				if (TitleBoxOK == true)
				{
					if (Tutorials.comp.doingTutorial == false)
				{
						
					// Panning works only when fully zoomed. The delta is taken from touchpos,
					// which moves only here, so each step applies just the movement since the last
					// applied step.
					if (mapzoomMode == 1.0f)
					{
						float xmove = realtouchpos.x - touchpos.x;
						float ymove = realtouchpos.y - touchpos.y;

						mapzoomModeXoffsetAim += xmove;
						mapzoomModeYoffsetAim += ymove;

						// Pan limits: X at most 40 and at least -41.34 * 25 * 1.5 = -1550.25. Y at
						// least -20 and at most 41.34 * 16 * 1.5 = 992.16.
						if (mapzoomModeXoffsetAim > 40.0f)
						{
							mapzoomModeXoffsetAim = 40.0f;
						}

						if (mapzoomModeYoffsetAim < -20.0f)
						{
							mapzoomModeYoffsetAim = -20.0f;
						}

						if (mapzoomModeXoffsetAim < -xmini * 25.0f * 1.5f)
						{
							mapzoomModeXoffsetAim = -xmini * 25.0f * 1.5f;
						}

						if (mapzoomModeYoffsetAim > ymini * 16.0f * 1.5f)
						{
							mapzoomModeYoffsetAim = ymini * 16.0f * 1.5f;
						}

						touchpos = realtouchpos;
						// Each drag step gives 5 seconds of zoom before the countdown in
						// DealWithToggleViewMode zooms out.
						mapzoomModeTimer = 5.0f;
					}
				}
			}
			}
		};

		// Release handler. It fires the title box buttons and, for a short tap on the map, selects
		// the tapped cell and opens its title box.
		gridtouch.onTouchEnded += (area, touch) =>
		{
			float bglocalcamysize	= referenceCamera.orthographicSize;
			float bglocalcamxsize	= bglocalcamysize * referenceCamera.aspect;
			Vector2 localcamsize	= new Vector2(bglocalcamxsize, bglocalcamysize);

			Vector2 gametouchpos	= Vector2.Scale( touch.position, localcamsize );
			gametouchpos.y += GridBoxOffset * 0.5f;


			touchpos = gametouchpos;

			// Releases on the board do nothing here. Tile picking happens on press.
			if (viewMode == 0.0f)
			{
				return;
			}

			bool TitleBoxOK = true;

			// A release within 0.25 s of the title box being dismissed cannot select a cell. This
			// stops the dismissing touch from also reopening one. A negative elapsed time is
			// ignored.
			float timesincedismissed = Time.time - Titles.comp.titleboxdismissedtime;

			if (timesincedismissed >= 0.0f)
			{
				if (timesincedismissed < 0.25f)
				{
					TitleBoxOK = false;
				}
			}

			if (Titles.comp.titleboxContainer.hidden == false)
			{
				if (touchpos.y < 268.0f)
				{
					if (Titles.comp.titleboxContainer.localPositionX < 0)
					{
						if (touchpos.x < 0) TitleBoxOK = false;
					}
					else
					if (touchpos.x > 0) TitleBoxOK = false;
				}
				
				// The play and close buttons fire on release whatever TitleBoxOK says, and either
				// one may fire on the same release.
				if (SeeIfTitleBoxPlayPressed(touchpos.x, touchpos.y))
				{
					Titles.comp.TitleBoxPlayButtonPressed();
					Titles.comp.titleboxtickButton.upColour = Color.white;
				}

				if (SeeIfTitleBoxXPressed(touchpos.x, touchpos.y))
				{
					Titles.comp.TitleBoxXButtonPressed();
					Titles.comp.titleboxxButton.upColour = Color.white;
				}
			}

			if (TitleBoxOK == true)
			{
				if (Tutorials.comp.doingTutorial == false)
			{
			if (viewMode == 1.0f && modeWhenBegun == 1.0f)
			{
				float xdist = touchpos.x - initialtouchpos.x;
				float ydist = touchpos.y - initialtouchpos.y;

				// It counts as a tap only if the finger moved less than 20 units on both axes from
				// where it began.
				if (xdist < 20.0f && xdist > -20.0f && ydist < 20.0f && ydist > -20.0f)
				{
					Sfx.instance.Play("selectletter");

					bglocalcamysize	= referenceCamera.orthographicSize;
					bglocalcamxsize	= bglocalcamysize * referenceCamera.aspect;

					// On screens narrower than 2:3, the y scale is multiplied by aspect /
					// realAspectRatio so touch y lines up with the icon layout.
					if (Example.comp.realAspectRatio < 0.6666f)
					{
						float extraforwider = referenceCamera.aspect / Example.comp.realAspectRatio;

						bglocalcamysize *= extraforwider;
					}

					localcamsize	= new Vector2(bglocalcamxsize, bglocalcamysize);


					int xfound = -1;
					int yfound = -1;

					gametouchpos	= Vector2.Scale( touch.position, localcamsize );
					gametouchpos.y += GridBoxOffset * 0.5f;

					float realx, realy;

					realx = gametouchpos.x;
					realy = gametouchpos.y;

					// Dividing by 1.2 brings the touch into the coordinate space of the icon
					// transforms.
					realx /= 1.2f;
					realy /= 1.2f;

					// Finds the column by testing x against the icons of row 0, each covering its
					// half-width times its scale. If ranges overlap, the last matching column
					// wins.
					for (int x = 0; x < 25; x++)
					{
						float striptoleranceX = FrontEnd.comp.puzzleMapIconSprites[x].size.x * 0.5f * FrontEnd.comp.puzzleMapIconSprites[x].transform.localScale.x;

						if (realx > FrontEnd.comp.puzzleMapIconSprites[x].transform.localPosition.x - striptoleranceX)
						{
							if (realx <= FrontEnd.comp.puzzleMapIconSprites[x].transform.localPosition.x + striptoleranceX)
							{
								xfound = x;
							}
						}
					}

					// Finds the row from the first icon of each row (index y * 25). As with
					// columns, the last match wins.
					for (int y = 0; y < 16; y++)
					{
						float striptoleranceY = FrontEnd.comp.puzzleMapIconSprites[y * 25].size.y * 0.5f * FrontEnd.comp.puzzleMapIconSprites[y * 25].transform.localScale.y;

						if (realy < FrontEnd.comp.puzzleMapIconSprites[y * 25].transform.localPosition.y + striptoleranceY)
						{
							if (realy >= FrontEnd.comp.puzzleMapIconSprites[y * 25].transform.localPosition.y - striptoleranceY)
							{
								yfound = y;
							}
						}
					}
					
					if (xfound != -1 && yfound != -1)
					{
						// True when the tapped cell differs from the current one. Tapping the
						// already selected cell reopens the title box only when the map is not
						// fully zoomed.
						bool actuallyusefulsquare = false;

						if (xfound != gridX)
						{
							actuallyusefulsquare = true;
						}

						if (yfound != gridY)
						{
							actuallyusefulsquare = true;
						}
							
						// Until the first puzzle is beaten, any tap selects the first puzzle and
						// marks the map as zoomed, so the first puzzle's box opens only through
						// the zoom check below.
						if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
						{
							xfound = PlayerProgress.firstpuzzleX;
							yfound = PlayerProgress.firstpuzzleY;
							actuallyusefulsquare = false;
							mapzoomMode = 1.0f;
						}

						gridX = xfound;
						gridY = yfound;

						// Zooms in for 2 seconds, moves the selection and icons, then opens the
						// title box on the side opposite the tap.
						if (actuallyusefulsquare || mapzoomMode != 1.0f)
						{
							mapzoomModeAim = 1.0f;
							mapzoomModeTimer = 2.0f;

							updateValidGrids();
							SetMapModeIconTextures();
							
							Titles.comp.updateGridTitles();

							int thepuzzlenumtotoggle = comp.validGrids[0];
							int touchcost = TextDataCreator.comp.getTokenCost(thepuzzlenumtotoggle);

							// Pushes the map navigation lesson timer back to -30.
							Tutorials.lessonTimer[(int)Tutorials.tutorialid.MAP_VIEW_NAVIGATION] = -30.0f;

							// The title box goes 260 units right of centre, or left when the tap
							// was on the right half, with a fixed -60 vertical offset.
							float movex = 260;
							float movey = -60;

							if (touchpos.x > 0.0f)
							{
								movex = -260;
							}

							bool adjustdown = false;
							int headingtype = 0;			// 0 locked, 1 not played, 2 played and beaten, 3 otherwise

							bool LOCKEDORNOT = PlayerProgress.IsThisPuzzleLocked(comp.validGrids[0]);

							if (LOCKEDORNOT == true)
							{
							}
							else
							{
								// Status 2 replaces the token cost with the timed challenge cost,
								// and a cost above 50 sets adjustdown. Statuses 0 and others are
								// free (heading 1 and 3). A locked puzzle keeps heading 0 and its
								// token cost.
								if (PlayerProgress.GetStatusOfThisPuzzle(comp.validGrids[0]) == 2)
								{
								headingtype = 2;
									touchcost = PlayerProgress.getcostpertimedchallenge();

									if (touchcost > 50)
									{
										adjustdown = true;
									}
								}
								else
								if (PlayerProgress.GetStatusOfThisPuzzle(comp.validGrids[0]) == 0)
								{
								headingtype = 1;
									touchcost = 0;
								}
								else
								{
								headingtype = 3;
									touchcost = 0;
								}
							}

							Titles.comp.SwitchOnTitleBox(headingtype, touchcost, adjustdown, movex, movey);
						}
					}
				}
			}
			}
			}
		};
		
		// The puzzle background starts hidden. DealWithToggleViewMode unhides it when the view
		// changes.
		FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;
		
		navButtonsContainer = NuiContainer.Create("navButtonsContainer", new Vector2(0.0f, 0.0f));
		navButtonsContainer.parent = root;
		
		// A pinch on the map while zoomed zooms straight back out. It is ignored when the target
		// view is the board.
		Touch_gestures.comp.Pinched += (  object sender ) =>
		{
			if (viewModeAim== 0) return;
			if (mapzoomMode == 1.0f)
			{
				mapzoomModeTimer = 0.0f;
				mapzoomModeAim= 0.0f;
			}
		};
		
		navButtonsContainer.hiddenRecursive = true;

		kk = 11.0f;

		// The logo's release handler is empty, so touching it does nothing.
		logo = NuiButton.Create("wbjslogo", Example.comp.mainBlendRenderer, new Vector2(0.0f, 750.0f), "Logo_An.png", "Logo_An.png", "Logo_An.png", kk);
		logo.scale = new Vector2(1.25f, 1.25f);
		logo.parent = root;
		logo.onTouchEnded += (area, touch) =>
		{
		};

		// These buttons call the Google Play Games plugin directly, writing a debug log line
		// before and after each call.
		googleSignIn = NuiButton.Create("googlesignin", Example.comp.mainBlendRenderer, new Vector2(260.0f, 350.0f), "Icon_Android_A.png", "Icon_Android_A.png", "Icon_Android_A.png", kk);
		googleSignIn.parent = root;
		googleSignIn.onTouchEnded += (area, touch) =>
		{
			Debug.Log ("SIGN autenticate 1");
			Prime31.PlayGameServices.authenticate();
			Debug.Log ("SIGN autenticate 2");
		};

		googleAchievements = NuiButton.Create("googleachievements", Example.comp.mainBlendRenderer, new Vector2(220.0f, 370.0f), "Icon_AndroidController_An.png", "Icon_AndroidController_An.png", "Icon_AndroidController_An.png", kk);
		googleAchievements.parent = root;
		googleAchievements.onTouchEnded += (area, touch) =>
		{
			Debug.Log ("SIGN showAchievements 1");
			Prime31.PlayGameServices.showAchievements();
			Debug.Log ("SIGN showAchievements 2");
		};

		likethistrythese = NuiText.Create("likethistrythese", Example.comp.popupFontRenderer, new Vector2(-410.0f,   0.0f), Dravevia.TextHandler.GetString ("likethistrytheseMess"), 0.415f, Color.white, 0.0f);
		likethistrythese.parent = root;

		likethisbackground = NuiPicture.Create("likethisbackground", Example.comp.mainBlendRenderer, new Vector2(0.0f, -26.0f), "Label_MoreGames_An.png", kk);
		likethisbackground.parent = likethistrythese;

		// Every promo button is created at y -1920. They are shown by moving them back on screen,
		// as the field comment says. Several pairs share an x position.
		PromoWBWS = NuiButton.Create("PromoWBWS", Example.comp.mainBlendRenderer, new Vector2(-540.0f, -1920.0f), "Button_PlayWordSearch_An.png", "Button_PlayWordSearch_Ap.png", kk);
		PromoWBWS.parent = root;
		PromoWBWS.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_WORDSEARCH_CLICKED);

			// The store link form depends on the build flag. Each press also logs an analytics
			// event.
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.wbws_amazon"); 
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.wbws");
			}
		};
		
		PromoWBCW = NuiButton.Create("PromoWBCW", Example.comp.mainBlendRenderer, new Vector2(-410.0f, -1920.0f), "Button_PlayCrossword_An.png", "Button_PlayCrossword_Ap.png", kk);
		PromoWBCW.parent = root;
		PromoWBCW.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_CROSSWORD_CLICKED);
			
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.wbcw_amazon");
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.wbcw");
			}
		};
		
		PromoWBSD = NuiButton.Create("PromoWBSD", Example.comp.mainBlendRenderer, new Vector2(-280.0f, -1920.0f), "Button_PlaySudoku_An.png", "Button_PlaySudoku_Ap.png", kk);
		PromoWBSD.parent = root;
		PromoWBSD.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SUDOKU_CLICKED);
			
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.wbsd_amazon");
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.wbsd");
			}
		};
		
		PromoWBJS = NuiButton.Create("PromoWBJS", Example.comp.mainBlendRenderer, new Vector2(-540.0f, -1920.0f), "Button_PlayJigsaw_An.png", "Button_PlayJigsaw_Ap.png", kk);
		PromoWBJS.parent = root;
		PromoWBJS.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_JIGSAW_CLICKED);
			
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.wbjs_amazon");
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.wbjs");
			}
		};
		
		PromoWBPC = NuiButton.Create("PromoWBPC", Example.comp.mainBlendRenderer, new Vector2(-410.0f, -1920.0f), "Button_PlayPictureCross_An.png", "Button_PlayPictureCross_Ap.png", kk);
		PromoWBPC.parent = root;
		PromoWBPC.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PICTURECROSS_CLICKED);
			
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.wbpc_amazon");
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.wbpc");
			}
		};
		
		PromoOCCW = NuiButton.Create("PromoOCCW", Example.comp.mainBlendRenderer, new Vector2(-280.0f, -1920.0f), "Button_PlayOneClueCrossword_An.png", "Button_PlayOneClueCrossword_Ap.png", kk);
		PromoOCCW.downColour = Color.grey;
		PromoOCCW.parent = root;
		PromoOCCW.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_ONECLUE_CLICKED);
			
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.occw_amazon");
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.occw");
			}
		};
		
		PromoWBST = NuiButton.Create("PromoWBST", Example.comp.mainBlendRenderer, new Vector2(-410.0f, -1920.0f), "Button_PlaySolitaire_An.png", "Button_PlaySolitaire_Ap.png", kk);
		PromoWBST.downColour = Color.grey;
		PromoWBST.parent = root;
		PromoWBST.onTouchEnded += (area, touch) =>
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SOLITAIRE_CLICKED);
			
			if(AndroidUtils.isAmazonBuild)
			{
				Application.OpenURL("amzn://apps/android?p=com.valterix.wbst_amazon");
			}
			else
			{
				Application.OpenURL("market://details?id=com.valterix.wbst");
			}
		};

		// Grey with blue raised to 1, used as the pressed colour of the two social buttons.
		Color sillycol = Color.grey;
		sillycol.b = 1.0f;


		like	   = NuiText.Create("likeus", Example.comp.popupFontRenderer, new Vector2( 60.0f, 44.0f),   Dravevia.TextHandler.GetString("likeusMess"), 0.4f, Color.white, 0f);
		
		NuiPicture tokenbut = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer, new Vector2( 80.0f, -12.0f), "Hud_Tokens_An.png", kk);
		tokenbut.scale = new Vector2(0.75f, 0.75f);
		
		fbplus     = NuiText.Create("fbplus", Example.comp.popupFontRenderer, new Vector2( 35.0f, 8.0f),   "+5", 0.4f, Color.white, 0f);
		
		logoFacebook = NuiButton.Create("fblogo", Example.comp.mainBlendRenderer, new Vector2(240.0f, -1920.0f), "Button_Facebook_An.png", "Button_Facebook_An.png", kk);
		logoFacebook.downColour = sillycol;
		logoFacebook.parent = root;
		// Opens the page from the text table, records the like so it persists, hides the button,
		// adds 5 tokens (matching the "+5" label) and logs the event.
		logoFacebook.onTouchEnded += (area, touch) =>
		{
			string str = Dravevia.TextHandler.GetString ("facebookfollowURLMess");

			Application.OpenURL(str);
			
			PlayerProgress.Setlikedonfacebook(1);

			logoFacebook.hiddenRecursive = true;

			PlayerProgress.SetTokens(PlayerProgress.GetTokens() + 5);

			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FACEBOOK_LIKE);
		};

		// The text, token icon and "+5" are parented to the button, so hiding or moving the button
		// carries them too.
		like.parent = logoFacebook;
		tokenbut.parent = logoFacebook;
		fbplus.parent = logoFacebook;
		
		follow	   = NuiText.Create("followus", Example.comp.popupFontRenderer, new Vector2( 60.0f, 44.0f),  Dravevia.TextHandler.GetString("followusMess"), 0.35f, Color.white, 0f);
		
		NuiPicture tokenbut2 = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer, new Vector2( 80.0f, -12.0f), "Hud_Tokens_An.png", kk);
		tokenbut2.scale = new Vector2(0.75f, 0.75f);
		
		twplus     = NuiText.Create("fbplus", Example.comp.popupFontRenderer, new Vector2( 35.0f, 8.0f),   "+5", 0.4f, Color.white, 0f);
		
		logoTwitter = NuiButton.Create("twitterlogo", Example.comp.mainBlendRenderer, new Vector2(240.0f, -1920.0f), "Button_Twitter_An.png", "Button_Twitter_An.png", kk);
		logoTwitter.downColour = sillycol;
		logoTwitter.parent = root;
		// Same flow as the Facebook button: open the page from the text table, record the follow,
		// hide the button, add 5 tokens and log.
		logoTwitter.onTouchEnded += (area, touch) =>
		{
			string str = Dravevia.TextHandler.GetString ("followtwitterMess");

			Application.OpenURL(str);
			
			PlayerProgress.Setfollowedontwitter(1);
			
			logoTwitter.hiddenRecursive = true;

			PlayerProgress.SetTokens(PlayerProgress.GetTokens() + 5);

			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWITTER_FOLLOW);
		};

		follow.parent = logoTwitter;
		tokenbut2.parent = logoTwitter;
		twplus.parent = logoTwitter;

		// A large fanfare picture (scale 10, rotated 45 degrees) that starts hidden, one depth
		// step above the other controls.
		specialbackgroundChallenge = NuiPicture.Create("specialbackgroundChallenge", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Fanfare_An.png", kk + 1);
		specialbackgroundChallenge.scale = new Vector2(10f, 10f);
		specialbackgroundChallenge.parent = root;
		specialbackgroundChallenge.localRotation = 45.0f;
		specialbackgroundChallenge.hidden = true;

		// With a scale factor above about 1 the offset grows with it: 1.2 gives -180 * -0.2 = 36,
		// plus 20 = 56. Otherwise it comes from the aspect ratios: equal ratios give 0 - 18 + 20 =
		// 2.
		if (Example.comp.orthosizescalefactor > 1.00001f)
		{
			HUDBoxOffset = -180.0f * (1.0f - Example.comp.orthosizescalefactor);
		}
		else
		{
			HUDBoxOffset = -100.0f * (1.0f - Example.comp.realAspectRatio / Example.comp.referenceCamera.aspect);
			HUDBoxOffset -= 18.0f;
		}
		
		HUDBoxOffset += 20.0f;
		// The HUD bar sits at y 420 at 1.5 scale. The children below use positions local to it.
		HudBar = NuiPicture.Create("HudBar", Example.comp.mainBlendRenderer, new Vector2(0.0f,  420), "Hud_Bar_An.png", kk);
		HudBar.parent = root;
		
		HudBar.scale = new Vector2(1.5f, 1.5f);

		// Depth 0 for the bar's children.
		kk = 0.0f;

		shufflebutton = NuiButton.Create("shufflebutton", Example.comp.mainBlendRenderer, new Vector2(108.0f, 21.0f), "Hud_Shuffle_An.png", "Hud_Shuffle_Ap.png", "Hud_Shuffle_Al.png", kk);
		shufflebutton.parent = HudBar;
		shufflebutton.scale = new Vector2(1.5f, 1.5f);		
		shufflebutton.onTouchEnded += (area, touch) =>
		{
			Sfx.instance.Play("select");
			// A stored value of 0 queues the shuffle popup. Otherwise the shuffle starts right
			// away if the coins cover the shuffle cost, and the not-enough-coins popup is queued
			// if they do not.
			if (PlayerProgress.getShowShufflePopup() == 0)
			{
				Popup.comp.QueueAPopup(Popup.popupid.SHUFFLE);
			}
			else
			{
				if (PlayerProgress.GetCoins() >= PlayerProgress.getcostpershuffle())
				{
					// A small positive value is written to hintState just before the shuffle
					// starts.
					Info.hintState = 0.001f;
					FrontEnd.comp.StartShuffle();
				}
				else
				{
					Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS);
				}
			}
		};
		
		undobutton = NuiButton.Create("undobutton", Example.comp.mainBlendRenderer, new Vector2(324.0f, 21.0f), "Hud_Undo_An.png", "Hud_Undo_Ap.png", "Hud_Undo_Al.png", kk);
		undobutton.parent = HudBar;
		undobutton.scale = new Vector2(1.5f, 1.5f);
		undobutton.onTouchEnded += (area, touch) =>
		{
			// Same flow as shuffle: the popup while the stored value is 0, then a coin check
			// before UndoLastMove.
			if (PlayerProgress.getShowUndoPopup() == 0)
			{
				Popup.comp.QueueAPopup(Popup.popupid.UNDO);
			}
			else
			{
				if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperundo())
				{
					FrontEnd.comp.UndoLastMove();
				}
				else
				{
					Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS);
				}
			}
		};

		// The progress button and the challenge games counter share the position (-108, 21) on the
		// bar.
		progressbutton = NuiButton.Create("progressbutton", Example.comp.mainBlendRenderer, new Vector2(-108.0f, 21.0f), "Hud_Progress_An.png", "Hud_Progress_Ap.png", "Hud_Progress_An.png", kk);
		progressbutton.parent = HudBar;
		progressbutton.scale = new Vector2(1.5f, 1.5f);
		progressbutton.onTouchEnded += (area, touch) =>
		{
			PlayerProgress.Settouchedprogressbutton();
			Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PROGRESS_BUTTON, -120f);
			Popup.comp.QueueAPopup(Popup.popupid.PROFILE_MENU);
			Titles.comp.dismissPuzzleSelectBox();
			Sfx.instance.Play("select");
		};
		
		challengegamesplayed = NuiPicture.Create("challengegamesplayed", Example.comp.mainBlendRenderer, new Vector2(-108.0f, 21.0f), "Hud_GamesLeft_An.png", kk);
		challengegamesplayed.scale =  new Vector2(1.5f, 1.5f);
		challengegamesplayed.parent = HudBar;
		
		// Both labels are created empty and parented to the counter picture.
		challengenumgamesNum =	NuiText.Create("challengenumgamesNum",	fontRenderer,	new Vector2(   0,    35), string.Empty, 0.75f, Color.white, 0f);		
		challengenumgamesText = NuiText.Create("challengenumgamesText", fontRenderer,	new Vector2(   0,   -50), string.Empty, 0.425f, Color.white, 0f);
		
		challengenumgamesNum.parent = challengegamesplayed;
		challengenumgamesText.parent = challengegamesplayed;

		// The tokens and coins buttons each queue their store popup, close the puzzle select box
		// and log an analytics event. Each has a "+" picture beside it.
		Tokensbutton = NuiButton.Create("Tokensbutton", Example.comp.mainBlendRenderer, new Vector2(-324.0f, 21.0f), "Hud_Tokens_An.png", "Hud_Tokens_Ap.png", "Hud_Tokens_Al.png", kk);
		Tokensbutton.scale = new Vector2(1.5f, 1.5f);
		Tokensbutton.parent = HudBar;
		Tokensbutton.onTouchEnded += (area, touch) =>
		{
			Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS);
			Titles.comp.dismissPuzzleSelectBox();
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKEN_HUD_ICON_CLICKED);
		};
		
		Tokensplussign = NuiPicture.Create("Tokensplussign", Example.comp.mainBlendRenderer, new Vector2(-360.0f, 56.0f), "Icon_Plus_An.png", kk);
		Tokensplussign.scale = new Vector2(1.5f, 1.5f);
		Tokensplussign.parent = HudBar;
		
		Coinsbutton = NuiButton.Create("Coinsbutton", Example.comp.mainBlendRenderer, new Vector2(-540.0f, 21.0f), "Hud_Coins_An.png", "Hud_Coins_Ap.png", "Hud_Coins_Al.png", kk);
		Coinsbutton.scale = new Vector2(1.5f, 1.5f);
		Coinsbutton.parent = HudBar;
		Coinsbutton.onTouchEnded += (area, touch) =>
		{
			Popup.comp.QueueAPopup(Popup.popupid.STORE_COINS);
			Titles.comp.dismissPuzzleSelectBox();
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COIN_HUD_ICON_CLICKED);
		};
		
		Coinsplussign = NuiPicture.Create("Coinsplussign", Example.comp.mainBlendRenderer, new Vector2(-576.0f, 56.0f), "Icon_Plus_An.png", kk);
		Coinsplussign.scale = new Vector2(1.5f, 1.5f);
		Coinsplussign.parent = HudBar;
	}

	/// <summary>
	/// The play area is a fixed rectangle from y -332 to -242. Its x range depends on the title box
	/// side: -472 to -152 when the box is left of centre, 146 to 466 otherwise. Edges are
	/// exclusive.
	/// </summary>
	bool SeeIfTitleBoxPlayPressed(float touchposx, float touchposy)
	{
		if (touchposy > -332 && touchposy < -242)
		{
			if (Titles.comp.titleboxContainer.localPositionX < 0)
			{
				if (touchposx > -472 && touchposx < -152)
				{
					return true;
				}
			}
			else
			{
				if (touchposx > 146 && touchposx < 466)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// The close area spans y 192 to 260, with x from -90 to -16 when the box is on the left and
	/// 534 to 608 when it is on the right.
	/// </summary>
	bool SeeIfTitleBoxXPressed(float touchposx, float touchposy)
	{
		if (touchposy > 192 && touchposy < 260)
		{
			if (Titles.comp.titleboxContainer.localPositionX < 0)
			{
				if (touchposx > -90 && touchposx < -16)
				{
					return true;
				}
			}
			else
			{
				if (touchposx > 534 && touchposx < 608)
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Removes the two highlighted tiles if they match and both are free, and returns true only in
	/// that case. Removal whooshes, pays 2 coins, animates the pair away, clears the highlights,
	/// re-lays the board, saves, and starts the solve sequence when no tile is left.
	/// </summary>
	public bool SeeIfAPairExists()
	{
		if(tile1highlighted != -1 && tile2highlighted != -1)
		{
			// Matching is by index: tiles 4n to 4n+3 form one set, so 8 and 11 (both group 2)
			// match, while 7 and 8 do not.
			int group1 = tile1highlighted / 4;
			int group2 = tile2highlighted / 4;
			if(group1 == group2 && FrontEnd.comp.IsThisTileFree(tile1highlighted) && FrontEnd.comp.IsThisTileFree(tile2highlighted))
			{
				Sfx.instance.Play("whoosh");

				// onoroff is cleared before FreeATileFromTheBoard for each tile. The rest of the
				// board treats 0 as removed.
				FrontEnd.comp.tilelayoutinfo[tile1highlighted].onoroff = 0;
				FrontEnd.comp.FreeATileFromTheBoard(tile1highlighted);

				FrontEnd.comp.tilelayoutinfo[tile2highlighted].onoroff = 0;
				FrontEnd.comp.FreeATileFromTheBoard(tile2highlighted);

				Tutorials.comp.advancepuzzleonetutorial();

				FrontEnd.comp.FindLowestTileCoord();

				FrontEnd.comp.countdowntoflashlastpair = 8.0f;
				// Two coins are credited and two coin animations spawned, at the fixed point (0,
				// 220).
				PlayerProgress.SetCoins(PlayerProgress.GetCoins() + 2);
				for(int i = 0; i < 2; i++)
				{
					Tutorials.comp.GenerateACoin(0.0f, 220.0f, 0);
				}

				// The puzzle is solved when no tile still has onoroff 1.
				bool PuzzleSolved = true;
				for (int i = 0; i < 144; i++)
				{
					if (FrontEnd.comp.tilelayoutinfo[i].onoroff == 1) PuzzleSolved = false;
				}
 
				// The take-off animation is started while the two indices are still held, and the
				// highlights are cleared after it.
				FrontEnd.comp.SetUpAnimatedTakeOff(tile1highlighted, tile2highlighted, PuzzleSolved);

				tile1highlighted = -1;
				tile2highlighted = -1;

				FrontEnd.comp.CalculateIdealTileCoordstoScreenSpace(false);
				FrontEnd.comp.ShowFreeTiles();
				// Progress is saved under validGrids[0], the map selection.
				PlayerProgress.UpDateSaveForThisPuzzle(validGrids[0]);

				if (PuzzleSolved) Titles.comp.SolvePuzzle();
				
				FrontEnd.comp.CalculateOnFloorShadows();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Starts the switch back to the map. It hides the board tiles and map icons, stops the button
	/// wobble and timer, resets FrontEnd's zoom and offset, locks the top buttons except pause, and
	/// shows the sale label when any sale or special offer is on. DealWithToggleViewMode carries
	/// out the transition.
	/// </summary>
	public void SetMapMode()
	{
		AndroidQuit.mapMode = true;
		
		FrontEnd.comp.BanneradsPossible = false;
		FrontEnd.comp.shakeshuffleandundo = false;
		NextFrameTurnOnMap = 0;

		comp.SwitchOffMapSprites();

		FrontEnd.comp.SwitchAllMahjongTilesOnOff(false);
		
		Sfx.instance.Play("zoom");
		solvedsequencestarted = false;

		Info.comp.bottomhudonoffaim = 0.0f;

		Example.comp.TTStatus = 0;

		Info.comp.UpDateProgressText();

		viewModeAim = 1.0f;

		FrontEnd.comp.idealscale = FrontEnd.comp.actualscale = 1.0f;
		FrontEnd.comp.idealxadd = FrontEnd.comp.actualxadd = 0.0f;
		FrontEnd.comp.idealyadd = FrontEnd.comp.actualyadd = 0.0f;

		// Writes the stored visual style straight back to PlayerProgress.
		PlayerProgress.Setvisualstyle(PlayerProgress.Getvisualstyle());

		Info.comp.tophudonoffaim = 1.0f;
		
		Example.comp.updateTimeFlag = false;

		Info.comp.topTouchButtonsContainer.lockedRecursive = true;
		Info.comp.pauseButton.lockedRecursive = false;

		bool wehavetokensonsale = false;

		if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
		{
			wehavetokensonsale = true;
		}

		if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
		{
			wehavetokensonsale = true;
		}

		if (wehavetokensonsale)
		{
			Info.comp.salepauseButtonText.hiddenRecursive = false;
		}
		else
		{
			Info.comp.salepauseButtonText.hiddenRecursive = true;
		}

		Titles.comp.updateGridTitles();
	}

	public void SetGridFullView()
	{
		Titles.comp.SwitchOffAnswerTiles();
	}
	
	/// <summary>
	/// Starts a challenge on the selected puzzle with no cost or lock check.
	/// </summary>
	public void SetPuzzleModeChallenge()
	{
		solvedsequencestarted = false;
		
		Titles.comp.SetupTitleOfPuzzle();

		viewModeAim = 0.0f;
		
		MakeThePuzzle(validGrids[0]);
		ActuallySetPuzzleMode();
	}
	
	/// <summary>
	/// Opens the selected puzzle, charging for it first when it is locked or has status 2. Without
	/// enough currency, it shows a popup instead and stays on the map.
	/// </summary>
	public void SetPuzzleMode()
	{
		AndroidQuit.mapMode = false;

		// The notification request is made at most once, after the first puzzle is beaten.
		if((PlayerProgress.GetAskedAboutNotifications() == 0) && (PlayerProgress.HasPlayerBeatenFirstPuzzle()))
		{
			LocalNotifications.instance.RegisterForNotifications();
			PlayerProgress.SetAskedAboutNotifications();
		}


		solvedsequencestarted = false;
		
		Titles.comp.SetupTitleOfPuzzle();

		bool becomingplayable = false;

		// A selection of -1 skips the checks and opens with no charge.
		if (comp.validGrids[0] > -1)
		{
			becomingplayable = PlayerProgress.IsThisPuzzleLocked(comp.validGrids[0]);
		
			if (PlayerProgress.GetStatusOfThisPuzzle(comp.validGrids[0]) == 2)
			{
				becomingplayable = true;
			}
		}

		if (becomingplayable == true)
		{
			Example.comp.updateTimeFlag = false;
			
			int thepuzzlenumtotoggle = comp.validGrids[0];
	
			PlayerProgress.ClearPauseLockedFlags(thepuzzlenumtotoggle);
	
			int touchcost = TextDataCreator.comp.getTokenCost(thepuzzlenumtotoggle);
			
			// While coinsneeded stays true the cost is taken from tokens. Only a status 2 puzzle
			// costing more than 50 switches payment to coins.
			bool coinsneeded = true;

			if (PlayerProgress.GetStatusOfThisPuzzle(thepuzzlenumtotoggle) == 2)
			{
				if (touchcost > 50)
				{
					coinsneeded = false;
				}
			}
			
			if (coinsneeded)
			{
				if (touchcost <= PlayerProgress.GetTokens())
				{
					PlayerProgress.SetTokens(PlayerProgress.GetTokens() - touchcost);

					PlayerProgress.OpenMiniPuzzle(thepuzzlenumtotoggle);

					Tutorials.lessonStatus[(int)Tutorials.tutorialid.ONLY_LOCKED_SECTIONS1] = 1;

					Titles.comp.updateGridTitles();

					Example.comp.updateTimeFlag = true;

					viewModeAim = 0.0f;
					MakeThePuzzle(validGrids[0]);
					ActuallySetPuzzleMode();
				}
				else
				{
					Titles.comp.dismissPuzzleSelectBox();
					
					// The not-enough popup is started by setting Popup's state directly rather
					// than through its queue.
					Popup.comp.doingPopup = true;
					Popup.comp.popupStatus = Popup.popupstatus.START;					
					Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS;
			
					comp.SetMapModeIconTextures();
			
					// The selected icon is forced visible, since the map blink may have left it
					// hidden.
					FrontEnd.comp.puzzleMapIconSprites[comp.validGrids[0]].gameObject.SetActive(true);
				}
			}
			else
			{
				if (touchcost <= PlayerProgress.GetCoins())
				{
					PlayerProgress.SetCoins(PlayerProgress.GetCoins() - touchcost);
					
					PlayerProgress.OpenMiniPuzzle(thepuzzlenumtotoggle);

					Tutorials.lessonStatus[(int)Tutorials.tutorialid.ONLY_LOCKED_SECTIONS1] = 1;

					Titles.comp.updateGridTitles();

					Example.comp.updateTimeFlag = true;

					viewModeAim = 0.0f;

					MakeThePuzzle(validGrids[0]);
					ActuallySetPuzzleMode();
				}
				else
				{
					Popup.comp.doingPopup = true;					
					Popup.comp.popupStatus = Popup.popupstatus.START;					

					Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_COINS;
			
					comp.SetMapModeIconTextures();
			
					FrontEnd.comp.puzzleMapIconSprites[comp.validGrids[0]].gameObject.SetActive(true);
				}
			}	
		}
		else
		{
			viewModeAim = 0.0f;
			MakeThePuzzle(validGrids[0]);
			ActuallySetPuzzleMode();
		}
	}
	
	/// <summary>
	/// Resets highlights, undo queue, tile colours and take-off state, then builds the board for
	/// the puzzle at gridX and gridY, or a challenge board.
	/// </summary>
	public void MakeThePuzzle(int puzzlenum)
	{
		puzzledoing = puzzlenum;

		FrontEnd.comp.shufflecounter = 0;
		FrontEnd.comp.setoffNoMoreMovespopop = 0.0f;
		
		FrontEnd.comp.shakeshuffleandundo = false;
		
		tile1highlighted = -1;
		tile2highlighted = -1;
		
		// Every undo slot starts at -1, which Update reads as nothing to undo.
		for (int i = 0; i < 144; i++)
		{
			FrontEnd.comp.UndoQueue[i] = -1;

			FrontEnd.comp.tilelayoutinfo[i].colorprogramactive = true;

			FrontEnd.comp.tilelayoutinfo[i].idealcol = Color.white;
			FrontEnd.comp.tilelayoutinfo[i].colorprogram = FrontEnd.colprog.SNAPTOIDEAL;
		}
		
		FrontEnd.comp.idealscale = 0.5f;
		
		FrontEnd.comp.tile1totakeoff = -1;
		FrontEnd.comp.tile2totakeoff = -1;
		FrontEnd.comp.takeofftimer = 0.0f;

		// The number built from gridX and gridY replaces the argument. Column 3 on row 2 gives 53,
		// and anything above 399 is clamped to 399, the last of 400 cells.
		puzzledoing = (int)gridX + ((int)gridY * 25);

		if (puzzledoing > 399) puzzledoing = 399;

		// A playingChallengeStatus above 1 builds the challenge layout instead of the numbered
		// puzzle.
		if (Popup2.comp.playingChallengeStatus > 1)
		{
			FrontEnd.comp.InitialSetupOfTilesChallenge();
		}
		else
		{
			FrontEnd.comp.InitialSetupOfTiles(puzzledoing);
		}
	}
	
	/// <summary>
	/// Finishes entering the board: sets the game to playing, unlocks the top buttons, shows the
	/// sale label when needed, and moves the puzzle's status on.
	/// </summary>
	private void ActuallySetPuzzleMode()
	{
		Sfx.instance.Play("zoom");
		viewModeAim = 0.0f;
		
		PlayerProgress.Setvisualstyle(PlayerProgress.Getvisualstyle());
								
		Example.gameStatus = (int)Example.gamestatus.PLAYING;
		
		Info.comp.topTouchButtonsContainer.lockedRecursive = false;

		Info.comp.pauseButton.lockedRecursive = false;
		Info.comp.pauseButton.hiddenRecursive = false;

		bool wehavetokensonsale = false;

		if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
		{
			wehavetokensonsale = true;
		}

		if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
		{
			wehavetokensonsale = true;
		}

		if (wehavetokensonsale)
		{
			Info.comp.salepauseButtonText.hiddenRecursive = false;
		}
		else
		{
			Info.comp.salepauseButtonText.hiddenRecursive = true;
		}

		Example.comp.updateTimeFlag = true;

			// The puzzle number is rebuilt from gridX and gridY and stored as the save target.
			PlayerProgress.whichgridtosave = (int)gridY * 25 + (int)gridX;
			
			int currentstatus = PlayerProgress.GetStatusOfThisPuzzle(PlayerProgress.whichgridtosave);
			int newstatus = currentstatus;
			
			// Status 2 becomes 3 and status 0 becomes 1. Any other status is written back
			// unchanged.
			if (currentstatus == 2)
			{
				newstatus = 3;
			}
					
			if (currentstatus == 0)
			{
				newstatus = 1;
			}
			
			PlayerProgress.UpdateStatusOfThisPuzzle((int)comp.gridX, (int)comp.gridY, newstatus);
	}
	
	/// <summary>
	/// Positions the grid camera and touch area, then, unless the board is the target view,
	/// recolours or lays out the 400 map icons and blinks the selected one.
	/// </summary>
	public void ScrollAroundGrid(NuiControlRenderer fontRenderer)
	{
		// 66 + 108 = 174, plus 18 when the scale factor is at most about 1.
		GridBoxOffset = 66.0f;
		GridBoxOffset += 108.0f;

		if (Example.comp.orthosizescalefactor <= 1.00001f)
		{
			GridBoxOffset += 18.0f;			
		}

		Rect r = Example.comp.BaseGridRect;

		// The camera viewport is lowered by the offset over 1024, so 174 moves it by about 0.17 of
		// the screen.
		r.y = r.y - GridBoxOffset / 1024.0f;

		Example.comp.gridFontRenderer.renderingCamera.GetComponent<Camera>().rect = r;

		gridtouch.localPositionY = GridTouchBaseY - GridBoxOffset;

		if (viewModeAim != 0.0f)
		{
			// The sprite parent is reset to unit scale at the origin so icon transforms are in map
			// units.
			Transform t = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
			t.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			t.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			// Icon opacity follows viewMode, so icons fade in and out with the transition.
			Color col = Color.white;
			col.a = viewMode;

			Color col2 = Color.white;
			col2.r = 0.75f;
			col2.g = 0.75f;
			col2.b = 0.75f;
			col2.a = 0.65f * viewMode;

			// Locked icons are dimmed to 75% grey at 65% opacity only while just the initial
			// puzzles are open. Otherwise they look like the rest.
			if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen() == false)
			{
				col2 = col;
			}

			{
				// Zoom 0 gives spacing 41.34 and icon scale 0.3. Zoom 1 gives spacing 103.35 and
				// scale 0.75. The top-left icon starts at (-496.08, 310.05) plus the pan offsets.
				float totalzoom = mapzoomMode * 1.5f + 1.0f;

				float mapwindowsize = 41.34f * totalzoom;

				float lx = -41.34f * 12.0f;
				lx += mapzoomModeXoffset;
				float ly = 41.34f * 7.5f;
				ly += mapzoomModeYoffset;

				SetMapModeIconTextureForReveal(lastpuzzlesolved);

				Vector3 iconscale = new Vector3(totalzoom * 0.3f, totalzoom * 0.3f, totalzoom * 0.3f);

				Vector3 iconpos = new Vector3(lx, ly, 100.0f);

				// During a transition, or on the frame it ends, only colours are updated. Once
				// fully on the map, positions and scales are set each call.
				if (viewMode != 1.0f || viewModeChangedFlag == true)
				{
					for (int i = 0; i < 400; i++)
		            {
						SuSprite ss = FrontEnd.comp.puzzleMapIconSprites[i];

						if(PlayerProgress.IsThisPuzzleLocked(i))
		                {                        
		                   ss.color = col2;
		                }
		                else
		                {
		                   ss.color = col;
		                }                      
		                   
		                ss.UpdateMeshColors();    

					}
				}
				else
				{
						// Rows of 25 step down by the spacing, and icons step right by the same
						// amount.
						for (int j = 0; j < 400; j += 25)
						{
							iconpos.x = lx;

							for (int i = 0; i < 25; i++)
							{
								SuSprite ss = FrontEnd.comp.puzzleMapIconSprites[i + j];

								ss.transform.localPosition = iconpos;
								ss.transform.localScale = iconscale;
								iconpos.x += mapwindowsize;
							}

							iconpos.y -= mapwindowsize;
						}
				}
			}
						
			// Flips every 0.25 s so the selected icon blinks, but stays on whenever the title box
			// is hidden.
			int blinkon = (int)(Time.time * 4.0f);
			blinkon &= 1;
			
			int numbertoon = validGrids[0];
			
			if (Titles.comp.titleboxContainer.hidden)
			{
				blinkon = 1;
			}
			
			if (validGrids[0] != -1)
			{
				FrontEnd.comp.puzzleMapIconSprites[numbertoon].gameObject.SetActive((blinkon == 1));
			}
		}		
	}
	
	/// <summary>
	/// Computes the pan target that keeps the selected cell in view as mapzoomMode changes. The
	/// starting term p1 is subtracted back out, so X aim = -41.34 * column * 1.5 * zoom + 4 * zoom.
	/// For column 10 at zoom 1 that is -616.1. Y aim = 41.34 * row * 1.5 * zoom - 8 * zoom, so row
	/// 4 gives 240.04.
	/// </summary>
	private void calcidealmapzoomModeXandYoffset()
	{
		float mapwindowsize = 41.34f;
		float totalzoom = mapzoomMode * 1.5f;
		
		// x velocity
		// further right means further left
		float lx = -mapwindowsize * 12.0f + mapwindowsize * 0.5f * totalzoom;
		float p1x = lx;
		int isolated_x = validGrids[0] % 25;
		lx -= mapwindowsize * isolated_x * totalzoom;
		lx -= p1x;
		
		lx += mapzoomMode * 4.0f;
		
		mapzoomModeXoffsetAim = lx;
		
		// y velocity
		// further up means further down
		float ly = mapwindowsize * (15.0f / 2.0f) - mapwindowsize * 0.5f * totalzoom;
		float p1y = ly;
		int isolated_y = validGrids[0] / 25;
		ly += mapwindowsize * isolated_y * totalzoom;
		ly -= p1y;
		
		ly -= mapzoomMode * 8.0f;
		
		mapzoomModeYoffsetAim = ly;
	}

	/// <summary>
	/// On the map, the old selection's icon is made visible before moving, since the blink may have
	/// hidden it. The selection is then rebuilt from gridX and gridY.
	/// </summary>
	public void updateValidGrids()
	{
	if (viewMode == 1.0f)
	{
		if (validGrids[0] != -1)
		{
			int numbertoon = validGrids[0];
			FrontEnd.comp.puzzleMapIconSprites[numbertoon].gameObject.SetActive(true);
		}
	}
		
		int xx = (int)gridX;
		int yy = (int)gridY;

		validGrids[0] = yy * 25 + xx;
	}
	
	/// <summary>
	/// Advances the view and zoom animations. It clears viewModeChangedFlag and sets it only on the
	/// call where a transition ends.
	/// </summary>
	public void DealWithToggleViewMode()
	{
		viewModeChangedFlag = false;

		if (NextFrameTurnOnMap > 0)
		{
			NextFrameTurnOnMap--;

			if (NextFrameTurnOnMap == 0)
			{
				FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
				FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = false;
			}
		}
		
		// Catches a view change made without an animation, such as through setViewMode, and flags
		// it once.
		if (viewMode == viewModeAim)
		{
			if (oldviewMode != viewMode)
			{
				oldviewMode = viewMode;
				viewModeChangedFlag = true;
			}
		}
		// Going to the board: on the first step from 1 the board containers are unhidden. When it
		// ends, the map icons are switched off, the HUD is shown and nav buttons may appear.
		if (viewMode > viewModeAim)
		{			// map -> puzzle
			if (viewMode == 1.0f)
			{
				SetgridContainerHiddenRecursive(false);
				FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = false;
			}
			oldviewMode = viewMode;
			// viewMode is set to the target before stepping, so with any positive deltaTime the
			// step overshoots and the transition ends on the same call.
			viewMode = viewModeAim;
			viewMode -= Time.deltaTime * 3.0f;
			if (viewMode < viewModeAim)
			{
				viewMode = viewModeAim;
				viewModeChangedFlag = true;

				setPuzzleModeIconTextures();
				
				startNavButtons(false);
			}
		}
		else if (viewMode < viewModeAim)
		{			// puzzle -> map
			// First step away from the board: the map textures are set, zoom and pan are reset,
			// the board background is hidden, and the map appears after the 3-call countdown.
			if (viewMode == 0.0f)
			{
				NextFrameTurnOnMap = 3;

				SetMapModeIconTextures();
				
				mapzoomMode = mapzoomModeAim= 0.0f;
				mapzoomModeTimer = 0.0f;
				mapzoomModeXoffset = mapzoomModeYoffset = mapzoomModeXoffsetAim = mapzoomModeYoffsetAim = 0.0f;
				FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;
				updateValidGrids();
			}

			oldviewMode = viewMode;
			viewMode = viewModeAim;
			viewMode += Time.deltaTime * 3.0f;
			
			if (viewMode > viewModeAim)
			{
				oldviewMode = viewMode;
				viewMode = viewModeAim;
				viewModeChangedFlag = true;

				// Arriving on the map hides the board container, reports to the game service, may
				// ask for a rating, and then decides on an interstitial.
				SetgridContainerHiddenRecursive(true);
				
				comp.navButtonsContainer.hiddenRecursive = true;

				Example.comp.GameCenterReportManager();
				
				DealWithRateThisApp();
				
				// An interstitial needs adverts on, no rating prompt this time, more than one
				// section started and no suppression. With none cached, a fetch is started
				// instead.
				if (PlayerProgress.GetNoAdverts() == 0)
				{
					if (rateThisAppFlag == false)											// no interstitial just after asking to rate the app
					{
						if (PlayerProgress.GetNumberOfSectionsStarted() > 1)				// no interstitial until at least 2 sections started
						{
							if (suppressChartboostThisTime == false)
							{
								if (InterstitialCascade.instance.IsAnInterstitialAdAvailable())
								{
									Popup.comp.QueueAPopup(Popup.popupid.SHOWING_CHARTBOOST);
								}
								else
								{
									Example.comp.startCBMainInterstitialCache();
								}
							}
							else
							{
								// A suppression skips only one arrival and is then cleared.
								suppressChartboostThisTime = false;
							}
						}
					}
				}
			}
		}
		
		// The zoom countdown is paused while the title box is open.
		if (mapzoomModeTimer > 0.0f)
		{
		if (Titles.comp.titleboxContainer.hidden == true)
		{
			mapzoomModeTimer -= Time.deltaTime;
			if (mapzoomModeTimer <= 0.0f)
			{
				mapzoomModeTimer = 0.0f;
					mapzoomModeAim = 0.0f;
							}
			}
		}
		
		// The zoom level moves 3 units per second toward its target, about a third of a second for
		// a full zoom, and the pan target is recomputed on each step.
		if (mapzoomMode > mapzoomModeAim)
		{
			mapzoomMode -= Time.deltaTime * 3.0f;
			if (mapzoomMode < mapzoomModeAim)
			{
				mapzoomMode = mapzoomModeAim;
			}
			calcidealmapzoomModeXandYoffset();
		}
		if (mapzoomMode < mapzoomModeAim)
		{
			mapzoomMode += Time.deltaTime * 3.0f;
			if (mapzoomMode > mapzoomModeAim)
			{
				mapzoomMode = mapzoomModeAim;
			}
			calcidealmapzoomModeXandYoffset();
		}
		
		// Pan offsets chase their targets at 1000 units per second, or 50000 while the zoom level
		// is still changing so the map follows the zoom closely.
		float mult = 1000.0f;
		
		if (mapzoomMode != mapzoomModeAim)
		{
			mult = 50000.0f;
		}
		
		if (mapzoomModeXoffset < mapzoomModeXoffsetAim)
		{
			mapzoomModeXoffset += Time.deltaTime * mult;
			if (mapzoomModeXoffset > mapzoomModeXoffsetAim)
			{
				mapzoomModeXoffset = mapzoomModeXoffsetAim;
			}
		}
		if (mapzoomModeXoffset > mapzoomModeXoffsetAim)
		{
			mapzoomModeXoffset -= Time.deltaTime * mult;
			if (mapzoomModeXoffset < mapzoomModeXoffsetAim)
			{
				mapzoomModeXoffset = mapzoomModeXoffsetAim;
			}
		}
		if (mapzoomModeYoffset < mapzoomModeYoffsetAim)
		{
			mapzoomModeYoffset += Time.deltaTime * mult;
			if (mapzoomModeYoffset > mapzoomModeYoffsetAim)
			{
				mapzoomModeYoffset = mapzoomModeYoffsetAim;
			}
		}
		if (mapzoomModeYoffset > mapzoomModeYoffsetAim)
		{
			mapzoomModeYoffset -= Time.deltaTime * mult;
			if (mapzoomModeYoffset < mapzoomModeYoffsetAim)
			{
				mapzoomModeYoffset = mapzoomModeYoffsetAim;
			}
		}
	}

	/// <summary>
	/// Sets the view without animation. The next DealWithToggleViewMode call sees viewMode equal to
	/// oldviewMode and raises no change flag.
	/// </summary>
	public void setViewMode(float mode, float modeaim)
	{
		oldviewMode = mode;
		viewMode = mode;
		viewModeAim = modeaim;
	}

	/// <summary>
	/// The nav buttons are shown only once the first new puzzles are open.
	/// </summary>
	public void startNavButtons(bool forceit)
	{
		if (PlayerProgress.AreFirstNewPuzzlesOpen())
		{
				comp.navButtonsContainer.hiddenRecursive = false;
		}
	}
	
	public void SetgridContainerHiddenRecursive(bool flag)
	{
		gridContainer.hiddenRecursive = flag;
	}
	
	/// <summary>
	/// Hides all 400 map icons, row by row.
	/// </summary>
	public void SwitchOffMapSprites()
	{
		SuSprite dt = FrontEnd.comp.puzzleMapIconSprites[0];
		for (int j = 0; j < 16; j++)
		{
			for (int i = 0; i < 25; i++)
			{
				int numbertophase = i + j * 25;
				dt = FrontEnd.comp.puzzleMapIconSprites[numbertophase];

				dt.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Called when the board view is reached: it shows both HUD bars, hides all map icons, resets
	/// the completion timer and starts fetching the puzzle's share picture.
	/// </summary>
	public void setPuzzleModeIconTextures()
	{
		Info.comp.bottomhudonoffaim = 1;
		Info.comp.tophudonoffaim = 1;
		
		SuSprite dt = FrontEnd.comp.puzzleMapIconSprites[0];
		for (int j = 0; j < 16; j++)
		{
			for (int i = 0; i < 25; i++)
			{
				int numbertophase = i + j * 25;
				dt = FrontEnd.comp.puzzleMapIconSprites[numbertophase];

				dt.gameObject.SetActive(false);
			}
		}
		
	puzzlecompletecontrol = 0;

		getPuzzleSocialImage();
	}

	/// <summary>
	/// The picture name is a folder "v" plus a whole number cut from a random float between 2 and
	/// 8, then the selected puzzle number. The name is stored on FacebookWBCW.comp, and a coroutine
	/// on Twitter.comp fetches the bytes from remote storage.
	/// </summary>
	public void getPuzzleSocialImage()
	{
		int realpuzzledoing = comp.validGrids[0];
		string versionString = "v" + (int)UnityEngine.Random.Range(2f, 8f);
		FacebookWBCW.comp.solvedPuzzlePictureName = versionString+"/"+realpuzzledoing+".png";
		StartCoroutine(Twitter.comp.getPuzzleImageBytes("https://s3-eu-west-1.amazonaws.com/wbmj/images/"+FacebookWBCW.comp.solvedPuzzlePictureName));
	}
	
	/// <summary>
	/// Picks each icon's atlas cell from its lock state, status and difficulty.
	/// </summary>
	public void SetMapModeIconTextures()
	{
		for (int j = 0; j < 16; j++)
		{
			for (int i = 0; i < 25; i++)
			{
				int numbertophase = i + j * 25;

				SuSprite dt = FrontEnd.comp.puzzleMapIconSprites[numbertophase];

				int whichicon = 0;

				if (PlayerProgress.IsThisPuzzleLocked(numbertophase) == false)
				{
					// check and set whether completed or played before
					whichicon = PlayerProgress.GetStatusOfThisPuzzle(numbertophase) + 1;

					// After status + 1, the two checks run in order. Status 0 gives 1, statuses 1
					// and 3 both give 2, and status 2 gives 4. A locked icon stays 0.
					if (whichicon == 4) whichicon = 2;
					if (whichicon == 3) whichicon = 4;
				}
				
				// Difficulty 1 moves to the next block of 7 cells and difficulty 2 to the block
				// after. A status 2 puzzle of difficulty 1 uses cell 11.
				int difficulty = TextDataCreator.comp.getDifficulty(numbertophase);
				
				if (difficulty == 1)
				{
					whichicon += 7;
				}
				
				if (difficulty == 2)
				{
					whichicon += 14;
				}

				dt.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[whichicon];
			dt.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[whichicon];
				dt.UpdateMeshUVs();
			}
		}
	}
	
	/// <summary>
	/// Draws one frame of the reveal on the icon given, moving revealprogressspritestatus on by one
	/// each call. After frame 127 it shows cell 4 and sets lastpuzzlesolved to -1. The counter is
	/// left at 127, so a new reveal needs it set before it starts.
	/// </summary>
	public void SetMapModeIconTextureForReveal(int reveal)
	{
		if (reveal == -1)
		{
			return;
		}

		int numbertophase = reveal;
		
		SuSprite dt = FrontEnd.comp.puzzleMapIconSprites[numbertophase];
		
		int whichicon = 0;

		whichicon = revealprogressspritestatus;
		whichicon ++;

		// Frame 128 finishes the reveal. Cell 4 matches the status 2 icon of difficulty 0 from
		// SetMapModeIconTextures.
		if (whichicon > 127)
		{
			whichicon = 4;

			dt.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[whichicon];
			dt.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[whichicon];
			dt.UpdateMeshUVs();
			dt.color = Color.white;		
			dt.UpdateMeshColors();
			dt.gameObject.SetActive(true);

			lastpuzzlesolved = -1;
			return;
		}
		
		if (whichicon < 0)
		{
			whichicon = 0;
		}

		revealprogressspritestatus = whichicon;
		
		// Frames 0-31 step up through cells 53 to 60, frames 32-63 step back down, and frames
		// 64-127 step up again at half speed. Frame 40 gives (63 - 40) / 4 + 53 = 58.
		if (whichicon < 32)
		{
			whichicon = whichicon / 4 + 53;
		}
		else
		if (whichicon < 64)
		{
			whichicon = (63 - whichicon) / 4 + 53;
		}
		else
		{
			whichicon = (whichicon - 64) / 8 + 53;
		}

		dt.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[whichicon];
		dt.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[whichicon];
		dt.UpdateMeshUVs();
		dt.color = Color.white;		
		dt.UpdateMeshColors();
		dt.gameObject.SetActive(true);
	}

	/// <summary>
	/// Asks for a rating once enough sections are complete and the timer has passed. The next ask
	/// is held back by the configured value, added directly to Time.time, which counts seconds.
	/// rateThisAppFlag tells the caller a prompt was just shown.
	/// </summary>
	private void DealWithRateThisApp()
	{
		rateThisAppFlag = false;
		
		if (PlayerProgress.GetNoMoreRateThisApp() == false)
		{
			if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.howmanysectionsbeforeratethisapp)
			{
				if (Time.time > PlayerProgress.ratethisapptimer)
				{
				
					RateThisApp.instance.RateNow();
					
					rateThisAppFlag = true;						
					
					int mins = Dravevia.ConfigHandler.GetInt ("timeBetweenRateThisAppPopUps");						
					
					PlayerProgress.ratethisapptimer = (int)(Time.time + mins);
				}
			}
		}
		
	}

}
