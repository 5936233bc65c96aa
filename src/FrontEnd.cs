/*
 * Runs the mahjong board and the start menu as one Unity component that other code reaches through
 * the static comp. tilelayoutinfo holds each tile's grid cell and colour animation. boardspacefree
 * marks the filled half-cells of a 40 by 20 by 5 grid, so freeness tests only need to read
 * neighbouring cells. Setup and shuffle deal tiles onto cells, prove the layout can be cleared by
 * removing free pairs from the same group of four, and then turn cells into screen positions. Each
 * frame, Update eases the pan and zoom and runs the colour programs and the take-off and shuffle
 * timers. ShowFreeTiles refreshes freeness, highlights and the match count after each board
 * change, and processFade switches screens once a fade completes.
 */
using System;
using UnityEngine;
using System.Text;
using Dravevia;
using Prime31;


/// <summary>
/// One instance is used. Awake stores it in m_component, and the rest of the program, including
/// this class's own methods, reaches it through comp.
/// </summary>
public class FrontEnd : MonoBehaviour
{

    /// <summary>
    /// These are the colour animations a tile can run. Each frame, UpdateTileColors advances
    /// colorprogramcontrol and clears colorprogramactive when the program ends. The control rises
    /// by colorprogramspeed per second, except in TAKEOFF, which uses a fixed 1. Starting a program
    /// therefore means setting the program, its control, its speed and the active flag together.
    /// </summary>
    public enum colprog
    {
        /// <summary>
        /// Applies idealcol in a single frame, then stops.
        /// </summary>
        SNAPTOIDEAL,
        /// <summary>
        /// Blends from col2 to idealcol as the control rises from 0 to 1. At speed 2 this takes
        /// half a second.
        /// </summary>
        FADE2TOIDEAL,
        /// <summary>
        /// Runs the control from 0 to 2. The colour moves from idealcol to col2 at 1 and back to
        /// idealcol at 2, which gives one flash.
        /// </summary>
        FADEUPDOWN2TOIDEAL,
        /// <summary>
        /// A one-second fade used during flight that ignores colorprogramspeed. It blends col2 to
        /// idealcol over the first quarter, holds, then drops alpha to 0 over the last quarter. It
        /// writes the sprite colour directly, so no corner shading is applied.
        /// </summary>
        TAKEOFF,
        /// <summary>
        /// Leaves the tile unchanged until the control reaches 6, then fades its alpha to 0 while
        /// the control goes from 6 to 8.
        /// </summary>
        SHUFFLEAWAY,
        /// <summary>
        /// Mirror of SHUFFLEAWAY: alpha stays at 0 until the control reaches 6, then rises to full
        /// between 6 and 8.
        /// </summary>
        SHUFFLEBACK
    }

    /// <summary>
    /// Per-tile state. Entry n belongs to sprite mahjongtiles[n], and tiles with the same n / 4
    /// form a matching group of four. The group is the only matching rule that FindAFreePair,
    /// EngineerAFreePair and CalculateNumberOfPossibleMatches use.
    /// </summary>
    public struct TileInfo
    {
        /// <summary>
        /// 1 while the tile is on the board; 0 after removal, and for every index at or past the
        /// puzzle's tile count.
        /// </summary>
        public int onoroff;
        /// <summary>
        /// Cached result of the last ShowFreeTiles pass (1 free, 0 blocked). CalcVertColors and
        /// CalculateNumberOfPossibleMatches read this value instead of testing freeness again.
        /// </summary>
        public int isfree;
        /// <summary>
        /// Grid cell of the tile's top-left corner. The tile covers columns xco and xco + 1 and
        /// rows yco and yco + 1 on layer zco, which runs from 0 to 4. Because a tile is two cells
        /// wide, IsThisTileFree treats column 38 as the right edge.
        /// </summary>
        public int xco;
        public int yco;
        public int zco;
        /// <summary>
        /// The colour a program settles on. ShowFreeTiles sets white for free tiles and 0.95 grey
        /// for blocked ones.
        /// </summary>
        public Color idealcol;
        /// <summary>
        /// The colour a program starts from or flashes towards.
        /// </summary>
        public Color col2;
        public Color col3;
        public bool colorprogramactive;
        public colprog colorprogram;
        /// <summary>
        /// Progress counter of the running program. It ends at 1 for the fades and the take-off, at
        /// 2 for the flash and at 8 for the two shuffle programs.
        /// </summary>
        public float colorprogramcontrol;
        /// <summary>
        /// Control units gained per second. SNAPTOIDEAL and TAKEOFF ignore it.
        /// </summary>
        public float colorprogramspeed;
    };

    /// <summary>
    /// Set in Awake and read through comp.
    /// </summary>
    private static FrontEnd m_component = null;

    // for tiles in the top right map corner screen
    public NuiContainer puzzleBackgroundContainer;

    /// <summary>
    /// 400 map icons in a 25 by 16 grid, indexed column + row * 25.
    /// </summary>
    public SuSprite[] puzzleMapIconSprites;
    /// <summary>
    /// Atlas UV corners and pixel sizes for the 61 map icon images that CreatePuzzleMap loads, in
    /// the order of its name list.
    /// </summary>
    public Vector2[] puzzleMapIconSpritesminUV;
    public Vector2[] puzzleMapIconSpritesmaxUV;
    public Vector2[] puzzleMapIconSpritesSize;

    //for tiles on grid
    public SuSprite[] mahjongtiles;
    /// <summary>
    /// A second set of 144 tile sprites, built alongside mahjongtiles with the same faces.
    /// ChangeMahjongTileStylePanel restyles them separately.
    /// </summary>
    public SuSprite[] mahjongtilespanel;
    /// <summary>
    /// Five prize sprites whose faces GetTileTexture selects.
    /// </summary>
    public SuSprite[] mahjongprizetiles;
    /// <summary>
    /// UVs and sizes for 210 faces: five styles of 42 faces each. A face of style s sits at s * 42
    /// plus its place within the style.
    /// </summary>
    public Vector2[] mahjongtilesSpritesminUV;
    public Vector2[] mahjongtilesSpritesmaxUV;
    public Vector2[] mahjongtilesSpritesSize;

    // shadows
    public SuSprite[] shadows;

    // highlights
    public SuSprite[] highlights;
    /// <summary>
    /// Atlas size of the highlight image. ShowFreeTiles scales it by the current zoom.
    /// </summary>
    public Vector2 highlightssize;

    /// <summary>
    /// Sine phase of the highlight pulse, advanced in PulseFreeTiles.
    /// </summary>
    public float pulsecount = 0f;
    public float pulsespeed = 0;
    /// <summary>
    /// One entry per possible tile. In most loops only the first getNumTilesInPuzzle entries take
    /// part.
    /// </summary>
    public TileInfo[] tilelayoutinfo = new TileInfo[144];

    /// <summary>
    /// Occupancy of the board grid, where true means empty, at index x + y * 40 + z * 800. A tile
    /// at (3, 2, 1) fills indices 883, 884, 923 and 924. Every place that adds or removes a tile
    /// must set all four.
    /// </summary>
    public bool[] boardspacefree = new bool[40 * 20 * 5];

    /// <summary>
    /// Tile pairs in the order the setup solver removed them, two slots per pair.
    /// RemoveNextPairOnTheList walks this list as a hint sequence.
    /// </summary>
    public int[] OrderToRemove = new int[144];
    /// <summary>
    /// Next slot in OrderToRemove, advanced by 2 for each hint.
    /// </summary>
    public int PairNumToRemove = 0;
    /// <summary>
    /// Match count from the last ShowFreeTiles. DealWithFlashLastPair flashes only when it is
    /// exactly 1.
    /// </summary>
    public int numpairsavailable = 0;
    /// <summary>
    /// Seconds until the lone remaining pair flashes: 5 after ShowFreeTiles finds a single match,
    /// then 8 between repeats.
    /// </summary>
    public float countdowntoflashlastpair = 0f;
    /// <summary>
    /// The last pair counted by CalculateNumberOfPossibleMatches, which is the only pair when the
    /// count is 1.
    /// </summary>
    public int pairtile1, pairtile2;

    /// <summary>
    /// FindLowestTileCoord keeps BanneradsPossible true while every tile sits above y -270. The
    /// timer gets 2 seconds each time the flag turns from false to true.
    /// </summary>
    public float bannerpossibletimer = 0f;
    public bool BanneradsPossible = false;

    /// <summary>
    /// The tile flying to the left target during take-off. t1xadd and t1yadd hold target minus
    /// start, so position = target - offset * progress.
    /// </summary>
    public int tile1totakeoff;
    float t1xadd = 0f;
    float t1yadd = 0f;
    float t1scaleadd = 0f;
    /// <summary>
    /// The tile flying to the right target, with its own offsets in t2xadd and t2yadd.
    /// </summary>
    public int tile2totakeoff;
    float t2xadd = 0f;
    float t2yadd = 0f;

    /// <summary>
    /// Removed pairs, newest in slots 0 and 1. A -1 in slot 0 means there is nothing to undo. The
    /// queue holds 72 pairs, and pushing onto a full queue drops the oldest.
    /// </summary>
    public int[] UndoQueue = new int[144];

    /// <summary>
    /// Flight countdown from 1 to 0. While it is above 0, UpdateTileColors keeps running the two
    /// flying tiles even though they are already off the board.
    /// </summary>
    public float takeofftimer = 0f;
    /// <summary>
    /// A second countdown from 1 that only starts falling once the flight is over. It drives the
    /// fanfare's fade, growth and spin after the board is solved.
    /// </summary>
    public float takeofftimer2 = 0f;

    /// <summary>
    /// Delay in seconds before the no-moves popup; 0 means none is pending. ShowFreeTiles sets it
    /// to 1 each time it finds no matches with tiles left.
    /// </summary>
    public float setoffNoMoreMovespopop = 0f;
    /// <summary>
    /// Raised when the no-moves popup fires. Cleared when ShowFreeTiles finds a match again.
    /// </summary>
    public float shakeshuffleandundotimer = 0f;
    public bool shakeshuffleandundo = false;

    /// <summary>
    /// Pan and zoom of the previous easing step. Tile placement and shadows read these values, so
    /// tiles are drawn one step behind actual*.
    /// </summary>
    public float lastactualxadd = 0f;
    public float lastactualyadd = 0f;
    public float lastactualscale;

    /// <summary>
    /// Current pan and zoom, eased towards ideal* in Update.
    /// </summary>
    public float actualxadd = 0f;
    public float actualyadd = 0f;
    public float actualscale;

    /// <summary>
    /// Target pan and zoom, computed from the bounding box of the tiles on the board.
    /// </summary>
    public float idealxadd = 0f;
    public float idealyadd = 0f;
    public float idealscale;

    /// <summary>
    /// 0 when idle. StartShuffle sets 0.001 so ControlShuffle starts counting, and while it is
    /// non-zero ShowFreeTiles and CalculateOnFloorShadows do nothing.
    /// </summary>
    public float shufflecounter = 0f;
    /// <summary>
    /// Holds at 0.6 during a shuffle, then counts down and restores shadows and highlights when it
    /// reaches 0.
    /// </summary>
    public float shadowsbackcounter = 0f;

    NuiPicture mainmenubackground;
    public NuiButton mainMenuButton;
    public NuiText mainMenuLabel;
    NuiContainer mainmenuContainer;

    public NuiButton challengeMenuButton;
    public NuiText challengeLabel;
    public NuiText challengeTimeLabel;

    public NuiPicture fadebackground;
    /// <summary>
    /// processFade runs a screen switch while fadeVal is below the target fadeDir. It treats a
    /// target of 2 separately: the pause popup is restored when menuFromPopup is set.
    /// </summary>
    public float fadeDir = 0;
    public float fadeVal = 0;

    /// <summary>
    /// Singleton accessor; null until Awake has run.
    /// </summary>
    public static FrontEnd comp
    {
        get
        {
            return m_component;
        }
    }

    /// <summary>
    /// Slots in highlights, not tile numbers, that hold the two selected tiles. ShowFreeTiles fills
    /// them, and PulseFreeTiles paints those slots plain blue instead of pulsing them.
    /// </summary>
    int highlightstile1highlighted = -1;
    int highlightstile2highlighted = -1;

    /// <summary>
    /// Brightness of the board background, rising from 0 to 1 over one second.
    /// </summary>
    float backcolour;
    /// <summary>
    /// Whether the bootup interstitial popup has been queued. It is reset only in Start, so the
    /// popup is queued at most once per run of the component.
    /// </summary>
    bool shownbootupCB = false;

    /// <summary>
    /// Difficulty for each challenge slot, replaced in Start and indexed by
    /// getNextChallengeBoardDifficulty.
    /// </summary>
    public int[] challengeDifficultyList = new int[4 * 7];
    /// <summary>
    /// Five x,y pairs that place the prize tiles.
    /// </summary>
    public float[] prizeTilesStartCoords = new float[2 * 5];

    void Awake()
    {
        // Set here so that other components can use comp from their own Start.
        m_component = this;
    }

    // Use this for initialization
    void Start()
    {
        // Resetting the brightness makes the board background fade in from black over the first
        // second.
        backcolour = 0f;
        shownbootupCB = false;

        // creates list that will determine the order in which challenge boards will draw from
        challengeDifficultyList = new int[] { 0,    0,     1,    0,    1,     1, 
           0,     1,     1,     2,     1,     1,
           1,     2,     2,     2,     2,     1,
           2,     2,     2,     2,     2,     2};

        // x,y pairs for the five prize tiles. CreateMahjongTiles reads pair i from indices i * 2
        // and i * 2 + 1.
        prizeTilesStartCoords = new float[] { -450, 270, -560, 140, -530, -30, -380, -30, -340, 140 };
    }

    // Update is called once per frame
    void Update()
    {
        // All nine background pieces take the same grey, so they brighten together from black to
        // white.
        backcolour += Time.deltaTime * 1f;
        if (backcolour > 1f) backcolour = 1f;
        Color col = Color.white;
        col.r = col.g = col.b = backcolour;
        col.a = 1f;
        for (int i = 0; i < 9; ++i)
            Grid.comp.background[i].colour = col;

        // The start-screen layout is recomputed every frame while no game is running, so changes
        // in progress or sign-in state show without reopening the menu.
        if (Example.newGameStatus == (int)Example.newgamestatus.OFF)
        {
            // nui start menu
            Info.comp.topTouchButtonsContainer.lockedRecursive = true;
            Grid.comp.SetgridContainerHiddenRecursive(true);

            // Base vertical offset for the start-screen widgets.
            float shiftup = 100f;

            Grid.comp.logo.localPositionY = shiftup;

            // The challenge button is laid out only when enough sections are complete and
            // NumExtraTileSets is not 2. setStartMenuItemsHidden uses the same test to show it.
            if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.GetChallengeThreshold() && PlayerProgress.NumExtraTileSets != 2)
            {

                // Logo at 160, play button at -240, challenge button at -400.
                Grid.comp.logo.localPositionY = shiftup + 60f;

                mainMenuButton.localPositionY = shiftup - 340f;
                challengeMenuButton.localPositionY = shiftup - 500f;

                // work out the next time from midnight
                DateTime tim = System.DateTime.Now;
                // Seconds until local midnight: the seconds elapsed today subtracted from 86400.
                // At 22:30:15 that is 86400 - 81015 = 5385.
                int timeleft = (((tim.TimeOfDay.Hours) * 60) * 60) + ((tim.TimeOfDay.Minutes) * 60) + tim.TimeOfDay.Seconds;
                timeleft = (60 * 60 * 24) - timeleft;

                // determine if it is possible to play a challenge game
                Vector2 scale = new Vector2(0.85f, 0.85f);
                // The stored day is compared with today's. A new day resets the count of
                // games to 1, the count of wins to 0, and unlocks the button.
                if (PlayerProgress.Today() != PlayerProgress.GetChallengeTimeStamp())
                {
                    PlayerProgress.SetChallengeTimeStamp();
                    PlayerProgress.SetChallengeNumGames(1);
                    PlayerProgress.SetChallengeNumGamesBeaten(0);
                    challengeMenuButton.lockedRecursive = false;
                    Color ctimecol = challengeLabel.colour;
                    ctimecol.a = 1f;
                    challengeLabel.colour = ctimecol;
                    challengeTimeLabel.colour = ctimecol;
                    challengeLabel.text = TextHandler.GetString("challengeMess");
                    // Index 0 makes the countdown end with the remaining word.
                    challengeTimeLabel.text = makeatimestring(timeleft, 0);
                    if (Example.GetLanguageEnum() == Example.lang.GERMAN)
                    {
                        // German shrinks the challenge label to 0.75.
                        scale.x = scale.y = 0.75f;
                    }
                }
                else if (PlayerProgress.GetChallengeNumGames() <= PlayerProgress.NumMaxChallenges)
                {
                    // has not played or started a game today, so can control
                    challengeTimeLabel.text = makeatimestring(timeleft, 0);
                    // Same day with games left. The button keeps its state and only the countdown
                    // text is refreshed.
                    if (Example.GetLanguageEnum() == Example.lang.GERMAN)
                    {
                        scale.x = scale.y = 0.75f;
                    }
                }
                else
                {
                    // Daily games used up. The button is locked and both labels are dimmed to half
                    // alpha, and the countdown to the next day is shown without the remaining
                    // word.
                    challengeMenuButton.lockedRecursive = true;
                    Color col2 = challengeLabel.colour;
                    col2.a = 0.5f;
                    challengeLabel.colour = col2;
                    challengeTimeLabel.colour = col2;
                    challengeLabel.text = TextHandler.GetString("nextchallengeMess");
                    challengeTimeLabel.text = makeatimestring(timeleft, 1);
                    // Label scale here: 0.75 for French, Spanish and Portuguese, 0.6 for German,
                    // 0.465 for Russian, and 0.85 otherwise.
                    if (Example.GetLanguageEnum() == Example.lang.FRENCH)
                    {
                        scale.x = scale.y = 0.75f;
                    }
                    if (Example.GetLanguageEnum() == Example.lang.GERMAN)
                    {
                        scale.x = scale.y = 0.6f;
                    }
                    if (Example.GetLanguageEnum() == Example.lang.SPANISH)
                    {
                        scale.x = scale.y = 0.75f;
                    }
                    if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
                    {
                        scale.x = scale.y = 0.75f;
                    }
                    if (Example.GetLanguageEnum() == Example.lang.RUSSIAN)
                    {
                        scale.x = scale.y = 0.465f;
                    }
                }
                // The scale goes on the challenge label only; the time label keeps its own.
                challengeLabel.scale = scale;
            }
            else
            {
				Grid.comp.logo.localPositionY = shiftup;
                // Without the challenge button, the play button sits lower, at -330.
                mainMenuButton.localPositionY = shiftup - 430f;
            }
            float shiftover = 410f;
            Grid.comp.logoFacebook.localPositionX = shiftover;
            Grid.comp.logoTwitter.localPositionX = shiftover;

            // Both buttons are hidden first. They stay hidden on builds where isAmazonBuild is
            // true.
            Grid.comp.googleSignIn.hidden = true;
            Grid.comp.googleAchievements.hidden = true;
            if (!AndroidUtils.isAmazonBuild)
            {
                // When signed in, the achievements button shows; otherwise the sign-in button
                // shows.
                if (PlayGameServices.isSignedIn())
                {
                    Grid.comp.googleAchievements.hidden = false;
                    Grid.comp.googleSignIn.hidden = true;
                }
                else
                {
                    Grid.comp.googleAchievements.hidden = true;
                    Grid.comp.googleSignIn.hidden = false;
                }
            }

            // A promoOrSocial of 1 moves the social logos off screen to y -1900 and brings the
            // promos on at 220. Before the first completed section it is forced to 0, and with
            // fewer than 9 sections the promos stay off screen either way.
            int promoOrSocial = PlayerProgress.GetPromoOrSocial();
            if (PlayerProgress.GetNumberOfSectionsCompleted() < 1)
                promoOrSocial = 0;
            float socialpos = 150f;
            float promo1pos = -1900f;
            if (promoOrSocial == 1)
            {
                socialpos = -1900f;

                promo1pos = 100f;

                promo1pos = 220f;

            }
            if (PlayerProgress.GetNumberOfSectionsCompleted() < 9)
                promo1pos = -1900f;
            // The two social logos stack 160 apart.
            Grid.comp.logoFacebook.localPositionY = socialpos;
            Grid.comp.logoTwitter.localPositionY = socialpos - 160f;


           
            // The promo heading sits 120 above the first row. The promo rows are at promo1pos, 130
            // below it and 260 below it.
            Grid.comp.likethistrythese.localPositionY = promo1pos + 120;
            Grid.comp.PromoWBWS.localPositionY = promo1pos;
            Grid.comp.PromoWBCW.localPositionY = promo1pos;
            Grid.comp.PromoWBSD.localPositionY = promo1pos;

            Grid.comp.PromoWBJS.localPositionY = promo1pos - 130f;
            Grid.comp.PromoWBPC.localPositionY = promo1pos - 130f;
            Grid.comp.PromoOCCW.localPositionY = promo1pos - 130f;

            Grid.comp.PromoWBST.localPositionY = promo1pos - 260f;

            // set some things for within gameplay
            Info.comp.bottomhudonoffaim = 0f;

            // A logo already used is hidden again every frame.
            if (PlayerProgress.Getlikedonfacebook())
            {
                Grid.comp.logoFacebook.hiddenRecursive = true;
            }
            if (PlayerProgress.Getfollowedontwitter())
            {
                Grid.comp.logoTwitter.hiddenRecursive = true;
            }

            // cannot have promos if not finished the first one
            if (!PlayerProgress.HasPlayerBeatenFirstPuzzle())
            {
                Grid.comp.logoFacebook.hiddenRecursive = true;
                Grid.comp.logoTwitter.hiddenRecursive = true;

                Grid.comp.likethistrythese.hiddenRecursive = true;
                Grid.comp.PromoWBWS.hiddenRecursive = true;
                Grid.comp.PromoWBCW.hiddenRecursive = true;
                Grid.comp.PromoWBSD.hiddenRecursive = true;
                Grid.comp.PromoWBJS.hiddenRecursive = true;
                Grid.comp.PromoWBPC.hiddenRecursive = true;
                Grid.comp.PromoOCCW.hiddenRecursive = true;
                Grid.comp.PromoWBST.hiddenRecursive = true;
            }
        }

        // Gameplay branch. The colour step runs last, so colour programs started by the steps
        // before it show in the same frame.
        if (Example.newGameStatus != (int)Example.newgamestatus.OFF)
        {
            // is there no more moves popup
            if (setoffNoMoreMovespopop != 0f)
            {
                // Counts down. When it passes zero, the popup is queued once, the delay returns to
                // 0 and shakeshuffleandundo is raised.
                setoffNoMoreMovespopop -= Time.deltaTime;
                if (setoffNoMoreMovespopop < 0f)
                {
                    Popup.comp.QueueAPopup(Popup.popupid.NO_MORE_MOVES);
                    setoffNoMoreMovespopop = 0f;
                    shakeshuffleandundo = true;
                }
            }

            // The flash, pulse, flight and shuffle each run on their own timers.
            DealWithFlashLastPair();

            PulseFreeTiles();

            DealWithAnimatedTakeOff();

            ControlShuffle();

            // Absolute gaps between the current and target pan and zoom.
            float xdif = actualxadd - idealxadd;
            if (xdif < 0)
                xdif = -xdif;
            float ydif = actualyadd - idealyadd;
            if (ydif < 0)
                ydif = -ydif;
            float scaledif = actualscale - idealscale;
            if (scaledif < 0)
                scaledif = -scaledif;

            // A step runs only when the pan differs. A change in zoom alone is not stepped until
            // the pan also differs.
            if (xdif != 0 || ydif != 0)
            {
                // pertime is the fraction of the remaining gap to close this frame. When x has the
                // largest gap, the move is 200 units a second along x; when y does, 400 a second;
                // otherwise pertime stays 1 and everything snaps. Example: an xdif of 100 with a
                // 0.02 s frame gives spd 4 and pertime 0.04. x moves exactly 4 units, and y and
                // scale close the same 4 percent, so all three arrive together.
                float pertime = 1.0f;
                if (xdif > ydif && xdif > scaledif)
                {
                    float spd = Time.deltaTime * (200f);
                    pertime = spd / xdif;
                }
                else if (ydif > xdif && ydif > scaledif)
                {
                    float spd = Time.deltaTime * (400f);
                    pertime = spd / ydif;
                }

                if (pertime > 1f)
                    pertime = 1f;

                // The previous values are saved before the step. Tile placement reads them, so
                // tiles are drawn with the pan one step behind actual*.
                lastactualxadd = actualxadd;
                lastactualyadd = actualyadd;
                lastactualscale = actualscale;
                actualxadd += (idealxadd - actualxadd) * pertime;
                actualyadd += (idealyadd - actualyadd) * pertime;
                actualscale += (idealscale - actualscale) * pertime;

                // Moves every tile, and also refreshes shadows, highlights and the background.
                TranslateTileCoordstoScreenSpace();
            }

            // Runs every frame, whether or not a pan step happened.
            UpdateTileColors();
        }
    }

    /// <summary>
    /// Flashes the last available pair as a hint. It runs only while exactly one match exists and
    /// the countdown is above 0. Each time the countdown expires, both tiles run FADEUPDOWN2TOIDEAL
    /// towards (0.5, 1, 1) at speed 2, a one-second flash, and the countdown restarts at 8.
    /// </summary>
    void DealWithFlashLastPair()
    {
        if (numpairsavailable == 1 && countdowntoflashlastpair > 0f)
        {
            countdowntoflashlastpair -= Time.deltaTime;
            if (countdowntoflashlastpair <= 0f)
            {
                countdowntoflashlastpair = 8f;

                // Color.cyan is (0, 1, 1). Raising red to 0.5 gives a paler cyan.
                Color flash1 = Color.cyan;
                flash1.r = 0.5f;

                tilelayoutinfo[pairtile1].col2 = flash1;
                tilelayoutinfo[pairtile1].colorprogram = colprog.FADEUPDOWN2TOIDEAL;
                tilelayoutinfo[pairtile1].colorprogramcontrol = 0f;
                tilelayoutinfo[pairtile1].colorprogramspeed = 2.0f;
                tilelayoutinfo[pairtile1].colorprogramactive = true;

                tilelayoutinfo[pairtile2].col2 = flash1;
                tilelayoutinfo[pairtile2].colorprogram = colprog.FADEUPDOWN2TOIDEAL;
                tilelayoutinfo[pairtile2].colorprogramcontrol = 0f;
                tilelayoutinfo[pairtile2].colorprogramspeed = 2.0f;
                tilelayoutinfo[pairtile2].colorprogramactive = true;
            }
        }
    }
    /// <summary>
    /// Pulses the free-tile highlights. The value |sin(pulsecount)| + 0.75, capped at 1, sets red,
    /// green and alpha on a blue base. The highlight therefore swings between light blue at 0.75
    /// and white at 1.
    /// </summary>
    void PulseFreeTiles()
    {
        pulsespeed -= Time.deltaTime;
        pulsespeed = 0f;
        if (pulsespeed < 0f || pulsespeed > 5f)
        {
            pulsespeed = 0f;
        }
        // The phase advances by 0.75 plus pulsespeed radians per second.
        pulsecount += Time.deltaTime * (0.75f + pulsespeed);
        Color col = Color.blue;
        // Example: a pulsecount of 3.0 gives sin 0.14 and colf 0.89; a pulsecount of 1.2 gives
        // 0.93 + 0.75, capped to 1.
        float colf = Mathf.Sin(pulsecount);
        if (colf < 0f)
            colf = -colf;
        colf += 0.75f;
        if (colf > 1f)
            colf = 1f;
        col.r = colf;
        col.g = colf;
        col.a = colf;
        // All 50 slots are painted, including inactive ones. The two slots holding the selected
        // tiles get plain blue.
        for (int i = 0; i < 50; ++i)
        {
            highlights[i].color = col;
            if (i == highlightstile1highlighted)
                highlights[i].color = Color.blue;
            if (i == highlightstile2highlighted)
                highlights[i].color = Color.blue;

            highlights[i].UpdateMeshColors();
        }
    }

    /// <summary>
    /// Colours one tile, shaded by the layer above. The plain colour goes into color. The four
    /// vertex colours get the same colour, first darkened by 10 percent for a blocked tile. A
    /// corner then drops to 80 percent when a nearby cell on the layer above is filled. Corners 0
    /// and 3 look at column xco - 1 and corners 1 and 2 at column xco. Corners 0 and 1 check row
    /// yco, then row yco - 1; corners 3 and 2 check row yco + 1.
    /// </summary>
    void CalcVertColors(int tilenum, Color col)
    {
        mahjongtiles[tilenum].color = col;

        // The 10 percent darkening applies only before the solved sequence, while viewModeAim is
        // 0, and when the cached isfree is 0.
        if (!Grid.comp.solvedsequencestarted && Grid.comp.viewModeAim == 0f && tilelayoutinfo[tilenum].isfree == 0)
        {
            col.r *= 0.9f;
            col.g *= 0.9f;
            col.b *= 0.9f;
        }
        // Colour for a shaded corner: 80 percent of the possibly darkened colour, so a blocked and
        // shaded corner ends at 72 percent.
        Color mulcol = col;
        mulcol.r *= 0.8f;
        mulcol.g *= 0.8f;
        mulcol.b *= 0.8f;

        int xco = tilelayoutinfo[tilenum].xco;
        int yco = tilelayoutinfo[tilenum].yco;
        int zco = tilelayoutinfo[tilenum].zco;

        // the top layer has nothing above it to shade it
        if (zco != 4)
        {
            // Lookups use the layer above, and correctzco is that layer's offset. A tile on layer
            // 1 checks layer 2, at offset 1600.
            ++zco;
            int correctzco = zco * (40 * 20);
            int tempxco = xco;
            int tempyco;

            // Column 0 has no cells to its left, so corners 0 and 3 stay unshaded.
            if (tempxco == 0)
            {
                mahjongtiles[tilenum].vertcolors[0] = col;
                mahjongtiles[tilenum].vertcolors[3] = col;
            }
            else
            {
                tempxco -= 1;
                // Corner 0 is shaded when the cell to the left on the tile's row is filled above.
                // Otherwise it looks one row up, unless the tile is on row 0.
                if (boardspacefree[tempxco + (yco * 40) + correctzco] == false)
                {
                    mahjongtiles[tilenum].vertcolors[0] = mulcol;
                }
                else
                {
                    tempyco = yco;
                    if (tempyco == 0)
                    {
                        mahjongtiles[tilenum].vertcolors[0] = col;
                    }
                    else
                    {
                        tempyco -= 1;
                        if (boardspacefree[tempxco + (tempyco * 40) + correctzco] == false)
                        {
                            mahjongtiles[tilenum].vertcolors[0] = mulcol;
                        }
                        else
                        {
                            mahjongtiles[tilenum].vertcolors[0] = col;
                        }
                    }
                }

                tempyco = yco;
                // Row 19 is the last row, so corner 3 has nothing further down to check.
                if (tempyco == 20 - 1)
                {
                    mahjongtiles[tilenum].vertcolors[3] = col;
                }
                else
                {
                    tempyco += 1;
                    if (boardspacefree[tempxco + (tempyco * 40) + correctzco] == false)
                    {
                        mahjongtiles[tilenum].vertcolors[3] = mulcol;
                    }
                    else
                    {
                        mahjongtiles[tilenum].vertcolors[3] = col;
                    }
                }
            }

            tempxco = xco;			// if checking the left, remember x might be 0
            // Corner 1 uses the same rule as corner 0, but on the tile's own column.
            if (boardspacefree[tempxco + (yco * 40) + correctzco] == false)
            {
                mahjongtiles[tilenum].vertcolors[1] = mulcol;
            }
            else
            {
                tempyco = yco;
                if (tempyco == 0)
                {
                    mahjongtiles[tilenum].vertcolors[1] = col;
                }
                else
                {
                    tempyco -= 1;
                    if (boardspacefree[tempxco + (tempyco * 40) + correctzco] == false)
                    {
                        mahjongtiles[tilenum].vertcolors[1] = mulcol;
                    }
                    else
                    {
                        mahjongtiles[tilenum].vertcolors[1] = col;
                    }
                }
            }

            tempyco = yco;
            // Corner 2 checks row yco + 1 on the tile's own column and stays unshaded on row 19.
            if (tempyco == 20 - 1)
            {
                mahjongtiles[tilenum].vertcolors[2] = col;
            }
            else
            {
                tempyco += 1;
                if (boardspacefree[tempxco + (tempyco * 40) + correctzco] == false)
                {
                    mahjongtiles[tilenum].vertcolors[2] = mulcol;
                }
                else
                {
                    mahjongtiles[tilenum].vertcolors[2] = col;
                }
            }
        }
        else
        {
            // Top layer: nothing can sit above it, so all four corners take the plain colour.
            mahjongtiles[tilenum].vertcolors[0] = col;
            mahjongtiles[tilenum].vertcolors[1] = col;
            mahjongtiles[tilenum].vertcolors[2] = col;
            mahjongtiles[tilenum].vertcolors[3] = col;
        }
        mahjongtiles[tilenum].UpdateMeshFourColors();
    }

    /// <summary>
    /// Steps every running colour program once per frame. Tiles off the board are skipped, except
    /// the two in flight while takeofftimer is above 0, so their TAKEOFF fade can finish after they
    /// have left the board.
    /// </summary>
    public void UpdateTileColors()
    {
        for (int i = 0; i < 144; ++i)
        {
            bool doit = tilelayoutinfo[i].onoroff == 1;
            if (doit == false)
            {
                if (takeofftimer > 0f)
                {
                    if (i == tile1totakeoff || i == tile2totakeoff)
                        doit = true;
                }
            }
            if (doit == false)
                continue;
            // A finished program clears its own active flag, so the tile is untouched until a new
            // program starts.
            if (tilelayoutinfo[i].colorprogramactive == false)
                continue;

            switch (tilelayoutinfo[i].colorprogram)
            {
                case colprog.SNAPTOIDEAL:
                    {
                        // Completes in one frame.
                        CalcVertColors(i, tilelayoutinfo[i].idealcol);
                        tilelayoutinfo[i].colorprogramactive = false;
                    }
                    break;
                case colprog.FADE2TOIDEAL:
                    {
                        // The colour uses the control value from before this frame's increase, so
                        // the first frame shows col2 exactly. Example at speed 2 with 0.125 s
                        // frames: the weights are 0, 0.25, 0.5 and then 1 on the frame where the
                        // control reaches 1.
                        float per = tilelayoutinfo[i].colorprogramcontrol;
                        tilelayoutinfo[i].colorprogramcontrol += Time.deltaTime * tilelayoutinfo[i].colorprogramspeed;
                        if (tilelayoutinfo[i].colorprogramcontrol >= 1f)
                        {
                            per = 1f;
                            tilelayoutinfo[i].colorprogramactive = false;
                        }
                        float per2 = 1f - per;
                        Color col = tilelayoutinfo[i].col2;
                        Color w = tilelayoutinfo[i].idealcol;
                        col.r = col.r * per2 + w.r * per;
                        col.g = col.g * per2 + w.g * per;
                        col.b = col.b * per2 + w.b * per;
                        col.a = col.a * per2 + w.a * per;

                        CalcVertColors(i, col);
                    }
                    break;
                case colprog.FADEUPDOWN2TOIDEAL:
                    {
                        // The control is handled as in FADE2TOIDEAL, but up to 2. Beyond 1 the
                        // weight is mirrored, so a control of 1.5 gives per 0.5 and a half-way
                        // colour on the way back.
                        float per = tilelayoutinfo[i].colorprogramcontrol;
                        tilelayoutinfo[i].colorprogramcontrol += Time.deltaTime * tilelayoutinfo[i].colorprogramspeed;
                        if (tilelayoutinfo[i].colorprogramcontrol >= 2f)
                        {
                            per = 2f;
                            tilelayoutinfo[i].colorprogramactive = false;
                        }
                        float per2;
                        if (per < 1f)
                        {
                            per2 = 1f - per;
                        }
                        else
                        {
                            per = 2f - per;
                            per2 = 1f - per;
                        }
                        Color col = tilelayoutinfo[i].col2;
                        Color w = tilelayoutinfo[i].idealcol;
                        // Here per is the share of col2, the reverse of the weights in
                        // FADE2TOIDEAL.
                        col.r = col.r * per + w.r * per2;
                        col.g = col.g * per + w.g * per2;
                        col.b = col.b * per + w.b * per2;
                        col.a = col.a * per + w.a * per2;

                        CalcVertColors(i, col);
                    }
                    break;
                case colprog.TAKEOFF:
                    {
                        // The control rises 1 per second whatever the speed, matching the
                        // one-second takeofftimer.
                        float per = tilelayoutinfo[i].colorprogramcontrol;
                        tilelayoutinfo[i].colorprogramcontrol += Time.deltaTime * 1f;
                        // First quarter: multiplying by 4 maps 0 to 0.25 onto 0 to 1 for the blend
                        // from col2 to idealcol.
                        if (per < 0.25f)
                        {
                            per *= 4f;
                            float per2 = 1f - per;
                            Color col = tilelayoutinfo[i].col2;
                            Color w = tilelayoutinfo[i].idealcol;
                            col.r = col.r * per2 + w.r * per;
                            col.g = col.g * per2 + w.g * per;
                            col.b = col.b * per2 + w.b * per;
                            col.a = col.a * per2 + w.a * per;

                            mahjongtiles[i].color = col;
                            mahjongtiles[i].UpdateMeshColors();
                        }
                        else if (per > 0.75f)
                        {
                            // Last quarter: the alpha of idealcol is scaled down. A control of
                            // 0.875 gives (0.125 * 4) = 0.5, so alpha halves. Between 0.25 and
                            // 0.75 nothing is written and the colour holds.
                            per -= 0.75f;
                            per *= 4f;
                            float per2 = 1f - per;
                            Color col = tilelayoutinfo[i].idealcol;
                            col.a = col.a * per2;

                            mahjongtiles[i].color = col;
                            mahjongtiles[i].UpdateMeshColors();
                        }
                        if (tilelayoutinfo[i].colorprogramcontrol >= 1f)
                        {
                            per = 1f;
                            tilelayoutinfo[i].colorprogramactive = false;
                        }
                    }
                    break;
                case colprog.SHUFFLEAWAY:
                    {
                        // The control starts at a random 0 to 5 and rises 12 a second, so the fade
                        // starts after up to half a second and lasts 2/12 of a second. Even a
                        // start of 0 reaches 8 at 0.67 s, before ControlShuffle moves the tiles at
                        // 0.75 s.
                        float per = tilelayoutinfo[i].colorprogramcontrol;
                        tilelayoutinfo[i].colorprogramcontrol += Time.deltaTime * tilelayoutinfo[i].colorprogramspeed;
                        if (tilelayoutinfo[i].colorprogramcontrol < 6f)
                        {
                            per = 0f;
                        }
                        else if (tilelayoutinfo[i].colorprogramcontrol < 8)
                        {
                            per -= 6f;
                            per /= 2f;
                        }
                        else
                        {
                            per = 1f;
                            tilelayoutinfo[i].colorprogramactive = false;
                        }
                        float per2 = 1f - per;
                        Color col = tilelayoutinfo[i].idealcol;
                        col.a = col.a * per2;

                        CalcVertColors(i, col);
                    }
                    break;
                case colprog.SHUFFLEBACK:
                    {
                        // Same timing as SHUFFLEAWAY, with alpha rising instead. It starts once
                        // ControlShuffle has placed the tiles on their new cells.
                        float per = tilelayoutinfo[i].colorprogramcontrol;
                        tilelayoutinfo[i].colorprogramcontrol += Time.deltaTime * tilelayoutinfo[i].colorprogramspeed;
                        if (tilelayoutinfo[i].colorprogramcontrol < 6f)
                        {
                            per = 0f;
                        }
                        else if (tilelayoutinfo[i].colorprogramcontrol < 8)
                        {
                            per -= 6f;
                            per /= 2f;
                        }
                        else
                        {
                            per = 1f;
                            tilelayoutinfo[i].colorprogramactive = false;
                        }
                        Color col = tilelayoutinfo[i].idealcol;
                        col.a = col.a * per;

                        CalcVertColors(i, col);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Drives the shuffle in two phases. While shufflecounter runs up from 0.001,
    /// shadowsbackcounter is held at 0.6. At 0.75 seconds the tiles get new cells and start fading
    /// back in. The 0.6-second counter then runs down and recomputes shadows and free tiles.
    /// </summary>
    public void ControlShuffle()
    {
        // ShowFreeTiles and CalculateOnFloorShadows return early while shufflecounter is non-zero.
        // This delayed call is what brings highlights and shadows back after a shuffle.
        if (shadowsbackcounter > 0f)
        {
            shadowsbackcounter -= Time.deltaTime;
            if (shadowsbackcounter <= 0f)
            {
                shadowsbackcounter = 0f;
                CalculateOnFloorShadows();
                ShowFreeTiles();
            }
        }

        if (shufflecounter == 0f)
            return;

        shadowsbackcounter = 0.6f;
        shufflecounter += Time.deltaTime;
        // Reached about 0.75 s after StartShuffle, by which point every SHUFFLEAWAY fade has
        // ended.
        if (shufflecounter >= 0.75f)
        {
            ComputeShufflePositions(Grid.comp.puzzledoing);

            // A -1 in slot 0 makes UndoLastMove return at once, so pairs taken off before the
            // shuffle cannot be put back into the new layout.
            UndoQueue[0] = -1;
            // Clears the selection, since the selected tiles have moved.
            Grid.comp.tile1highlighted = Grid.comp.tile2highlighted = -1;
            comp.ShowFreeTiles();

            for (int i = 0; i < 144; ++i)
            {
                if (tilelayoutinfo[i].onoroff == 1)
                { 
                    tilelayoutinfo[i].colorprogram = colprog.SHUFFLEBACK;
                    // A random start between 0 and about 5 on the same 0 to 8 scale as
                    // SHUFFLEAWAY, staggering the return by up to half a second.
                    float step = TextDataCreator.GetIntRandomRange(0, 5 * 100);
                    step /= 100;
                    tilelayoutinfo[i].colorprogramcontrol = step;
                    tilelayoutinfo[i].colorprogramspeed = 6 * 2;
                    tilelayoutinfo[i].colorprogramactive = true;
                }
            }

            // Back to idle. On the next frame the 0.6-second countdown begins.
            shufflecounter = 0f;
        }
    }

    public void StartShuffle()
    {
        // The coin cost and the quest event are charged at the start, before any tile moves.
        PlayerProgress.SpendCoins(PlayerProgress.getcostpershuffle());
        Quests.comp.EventHappened(Quests.questType.USEAHINT);

        // Any non-zero value starts ControlShuffle. This small value keeps almost all of the
        // 0.75-second wait.
        shufflecounter = 0.001f;
        // Highlights and shadows are hidden for the whole shuffle and come back through
        // shadowsbackcounter.
        for (int i = 0; i < 50; ++i)
        {
            highlights[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 80; ++i)
        {
            shadows[i].gameObject.SetActive(false);
        }
        // Each tile on the board starts SHUFFLEAWAY from its own random point.
        for (int i = 0; i < 144; ++i)
        {
            if (tilelayoutinfo[i].onoroff == 1)
            { 
                tilelayoutinfo[i].colorprogram = colprog.SHUFFLEAWAY;
                float step = TextDataCreator.GetIntRandomRange(0, 5 * 100);
                step /= 100;
                tilelayoutinfo[i].colorprogramcontrol = step;
                tilelayoutinfo[i].colorprogramspeed = 6 * 2;
                tilelayoutinfo[i].colorprogramactive = true;
            }
        }
    }

    /// <summary>
    /// Animates the end of a move. While the solved sequence runs, a fanfare sprite fades in, grows
    /// and spins. While takeofftimer is above 0, the two matched tiles fly from their board places
    /// to two targets and stay there. At the end of the flight they are hidden, unless the board is
    /// solved.
    /// </summary>
    void DealWithAnimatedTakeOff()
    {
        if (Grid.comp.solvedsequencestarted == true)
        {
            // The fanfare countdown only falls once the flight is over.
            if (takeofftimer == 0f)
            {
                if (takeofftimer2 > 0f)
                {
                    takeofftimer2 -= Time.deltaTime;
                    if (takeofftimer2 <= 0f)
                        takeofftimer2 = 0f;
                }
            }

            Grid.comp.tilefanfare.hiddenRecursive = false;
            // Spin rate is sin(t * 1.57) * 30 + 30: close to 60 a second while takeofftimer2 is 1,
            // easing to 30 at 0.
            float amount = Mathf.Sin(takeofftimer2 * 1.57f);
            amount = amount * 30 + 30;
            Grid.comp.tilefanfare.localRotation += Time.deltaTime * amount;

            Color col = Color.white;
            // Alpha is (1 - takeofftimer2) * 4, capped at 1, so it is full once the countdown has
            // fallen by 0.25. The size is 4 times the alpha, so the fanfare grows from 0 to 4 as
            // it appears.
            col.a = 1f - takeofftimer2;
            col.a *= 4f;
            if (col.a > 1f)
                col.a = 1f;
            Grid.comp.tilefanfare.colour = col;
            float fanfaresize = col.a * 4f;
            Grid.comp.tilefanfare.scale = new Vector2(fanfaresize, fanfaresize);
        }
        else
        {
            Grid.comp.tilefanfare.hiddenRecursive = true;
        }

        if (takeofftimer > 0f)
        {
            takeofftimer -= Time.deltaTime;

            // final is 1 at the start of the flight and reaches 0 when takeofftimer falls to 0.75.
            // After that it stays 0 and the tiles sit on their targets. Example: a takeofftimer of
            // 0.9 gives 3.6 - 3 = 0.6, so each tile is 60 percent of its offset back from the
            // target.
            float final = takeofftimer * 4;
            float per;
            if (final > 3)
            {
                final -= 3f;
                per = final;
            }
            else
            {
                per = final = 0f;
            }

            float scal = 1.50f;
            scal -= (t1scaleadd * (per));
            Vector2 corig = mahjongtilesSpritesSize[0];
            corig.x *= scal;
            corig.y *= scal;

            // The targets are x -60 and 60 at y 270. After a solve they are x -80 and 80 at y 210,
            // with the tile drawn at 1.25 times its base size.
            float yaim = 270f;
            float xoffset = 60f;
            float pasc = 1f;
            if (Grid.comp.solvedsequencestarted == true)
            {
                yaim = 50f + 160f;
                xoffset = 80f;
                pasc = 1.25f;
            }
            Vector3 orig = new Vector3(-xoffset, yaim, 50f);

            // The offsets are target minus start, so a final of 1 puts the tile at its board place
            // and a final of 0 puts it on the target.
            orig.x -= t1xadd * (final);
            orig.y -= t1yadd * (final);
            mahjongtiles[tile1totakeoff].transform.localPosition = orig;

            mahjongtiles[tile1totakeoff].size.x = pasc * mahjongtilesSpritesSize[0].x;
            mahjongtiles[tile1totakeoff].size.y = pasc * mahjongtilesSpritesSize[0].y;
            mahjongtiles[tile1totakeoff].UpdateMeshVertices();

            orig.x = xoffset;
            orig.y = yaim;
            orig.x -= t2xadd * (final);
            orig.y -= t2yadd * (final);
            mahjongtiles[tile2totakeoff].transform.localPosition = orig;

            mahjongtiles[tile2totakeoff].size.x = pasc * mahjongtilesSpritesSize[0].x;
            mahjongtiles[tile2totakeoff].size.y = pasc * mahjongtilesSpritesSize[0].y;
            mahjongtiles[tile2totakeoff].UpdateMeshVertices();


            // End of flight: both sprites are hidden unless the solved sequence has started, in
            // which case they stay shown for the fanfare.
            if (takeofftimer <= 0f)
            {
                takeofftimer = 0f;
                if (Grid.comp.solvedsequencestarted == false)
                {
                    comp.mahjongtiles[tile1totakeoff].gameObject.SetActive(false);
                    comp.mahjongtiles[tile2totakeoff].gameObject.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// Puts back the newest removed pair. Both tiles return to the board, refill their four cells,
    /// move to their screen place and fade from yellow over one second. The queue then shifts down
    /// one pair, the selection clears, and the coin cost is charged last.
    /// </summary>
    public void UndoLastMove()
    {
        //check the undo queue to see if there is anything to undo
        if (UndoQueue[0] == -1)
            return;

        // undo this move
        int tile1 = UndoQueue[0];
        // Slots 0 and 1 hold the newest pair; the -1 check above covers an empty queue.
        int tile2 = UndoQueue[1];

        tilelayoutinfo[tile1].onoroff = 1;
        mahjongtiles[tile1].gameObject.SetActive(true);
        tilelayoutinfo[tile1].col2 = Color.yellow;
        tilelayoutinfo[tile1].colorprogram = colprog.FADE2TOIDEAL;
        tilelayoutinfo[tile1].colorprogramcontrol = 0f;
        tilelayoutinfo[tile1].colorprogramspeed = 1.0f;
        tilelayoutinfo[tile1].colorprogramactive = true;
        // The cells are refilled before freeness is recomputed at the end. Tiles that the returned
        // pair covers or flanks therefore become blocked again.
        FillInFreeWhenATileIsReplaced(tile1);
        TranslateOneTileCoordstoScreenSpace(tile1);

        tilelayoutinfo[tile2].onoroff = 1;
        mahjongtiles[tile2].gameObject.SetActive(true);
        tilelayoutinfo[tile2].col2 = Color.yellow;
        tilelayoutinfo[tile2].colorprogram = colprog.FADE2TOIDEAL;
        tilelayoutinfo[tile2].colorprogramcontrol = 0f;
        tilelayoutinfo[tile2].colorprogramspeed = 1.0f;
        tilelayoutinfo[tile2].colorprogramactive = true;
        FillInFreeWhenATileIsReplaced(tile2);
        TranslateOneTileCoordstoScreenSpace(tile2);
        // The pair undone is the one the take-off may still be flying away; that flight ends here,
        // or it would move the pair off the board again and hide it.
        takeofftimer = 0f;


        // Plays the whoosh sound.
        Sfx.instance.Play("whoosh");

        // shift the rest of the undo queue down


        for (int i = 0; i < 144 - 2; i += 2)
        {
            // Each pair moves down one place and the last pair becomes -1. Example: [5, 9, 2, 7,
            // -1, ...] becomes [2, 7, -1, ...], so slot 0 holds -1 once the queue is empty.
            UndoQueue[i] = UndoQueue[i + 2];
            UndoQueue[i + 1] = UndoQueue[i + 2 + 1];
        }
        UndoQueue[144 - 2] = -1;
        UndoQueue[144 - 1] = -1;
        Grid.comp.tile1highlighted = Grid.comp.tile2highlighted = -1;

        // The target pan changes only if the bounding box calls for another zoom. Update then
        // eases towards it.
        comp.CalculateIdealTileCoordstoScreenSpace(false);
        comp.ShowFreeTiles();

        PlayerProgress.SpendCoins(PlayerProgress.getcostperundo());
    }

    /// <summary>
    /// Starts the flight of a matched pair and records the pair for undo. The pair is pushed onto
    /// UndoQueue, and any flight still running is cut short by hiding its tiles. The two tiles are
    /// then ordered by screen x, and their offsets from the targets are stored for
    /// DealWithAnimatedTakeOff.
    /// </summary>
    public void SetUpAnimatedTakeOff(int t1, int t2, bool solved)
    {
        // Shifts up from the end: slots 140-141 move to 142-143, and so on down to slots 0-1
        // moving to 2-3. The pair that was at 142-143 is lost, so the queue keeps the newest 72
        // pairs.
        for (int i = 144 - 2; i > 0; i -= 2)
        {
            UndoQueue[i] = UndoQueue[i - 2];
            UndoQueue[i + 1] = UndoQueue[i - 2 + 1];
        }
        UndoQueue[0] = t1;
        UndoQueue[1] = t2;

        // DealWithAnimatedTakeOff hides tile1totakeoff and tile2totakeoff only when a flight ends.
        // Once those fields point at the new pair, the previous pair's tiles would never be
        // hidden, so they are hidden here.
        if (takeofftimer > 0)
        {
            if (tile1totakeoff != -1)
            {
                comp.mahjongtiles[tile1totakeoff].gameObject.SetActive(false);
            }
            if (tile2totakeoff != -1)
            {
                comp.mahjongtiles[tile2totakeoff].gameObject.SetActive(false);
            }
        }

        // The tile further right goes into the first slot, which animates to the left target
        // (-60). The offsets below are taken from the tile in each slot.
        if (mahjongtiles[t1].transform.localPosition.x < mahjongtiles[t2].transform.localPosition.x)
        {	// they are sometimes out of order, so need to check that here
            tile1totakeoff = t2;
            tile2totakeoff = t1;
        }
        else
        {
            tile1totakeoff = t1;
            tile2totakeoff = t2;
        }

        // Vertical target: 270 for a normal move, 50 when the board is solved.
        float yaim = 270;
        if (solved == true)
        {
            yaim = 50;
        }
        // Example: a tile at (-200, 100) heading for (-60, 270) stores a t1xadd of 140 and a
        // t1yadd of 170.
        t1xadd = -60f - mahjongtiles[tile1totakeoff].transform.localPosition.x;
        t1yadd = yaim - mahjongtiles[tile1totakeoff].transform.localPosition.y;
        t1scaleadd = 1.50f - (mahjongtiles[t1].size.x / mahjongtilesSpritesSize[0].x);
        t2xadd = 60f - mahjongtiles[tile2totakeoff].transform.localPosition.x;
        t2yadd = yaim - mahjongtiles[tile2totakeoff].transform.localPosition.y;

        // Both timers start at one second.
        takeofftimer = 1f;
        takeofftimer2 = 1f;

        if (!solved)
        {
            // The current ideal colour becomes col2 and the ideal becomes white, so TAKEOFF
            // brightens the tile to white before fading it out. A solved board gets no colour
            // program here.
            tilelayoutinfo[t1].col2 = tilelayoutinfo[t1].idealcol;
            tilelayoutinfo[t1].idealcol = Color.white;
            tilelayoutinfo[t1].colorprogram = colprog.TAKEOFF;
            tilelayoutinfo[t1].colorprogramactive = true;
            tilelayoutinfo[t1].colorprogramcontrol = 0f;

            tilelayoutinfo[t2].col2 = tilelayoutinfo[t2].idealcol;
            tilelayoutinfo[t2].idealcol = Color.white;
            tilelayoutinfo[t2].colorprogram = colprog.TAKEOFF;
            tilelayoutinfo[t2].colorprogramactive = true;
            tilelayoutinfo[t2].colorprogramcontrol = 0f;
        }
    }

    // this is to display the visual map of screens or grids that is in the top right corner
    // screens 
    public void CreatePuzzleMap(NuiRoot root)
    {
        // Builds 400 map icon sprites and caches UVs for 61 icon images. Everything is hidden at
        // the end, and SetpuzzleMapContainerHiddenRecursive shows it later.
        comp.puzzleBackgroundContainer = NuiContainer.Create("puzzleBackgroundContainer", new Vector2(0f, 0f));
        comp.puzzleBackgroundContainer.parent = root;

        // 25 columns by 16 rows.
        puzzleMapIconSprites = new SuSprite[400];

        // 61 matches the length of the name list below. Some images appear in several slots.
        puzzleMapIconSpritesminUV = new Vector2[61];
        puzzleMapIconSpritesmaxUV = new Vector2[61];
        puzzleMapIconSpritesSize = new Vector2[61];

        string[] spritenames = new string[] {
            "MapEasy_Al.png",			// where the grids have 1,2,3 stars only you can play this many grids.
            "MapEasy_Ao.png",
            "MapEasy_Ap.png",
            "Icon_Map_Ac.png",			// the little grid. dark normal darkish light opened and can play, revealed. darkish,
            "Map_Acs.png",				// screen highlight and position
            "Icon_Map_Frame.png",		// another frame type
            "MapEasy_Ap.png",

            "MapNormal_Al.png",	        // where the grids have 1,2,3 stars only you can play this many grids.
            "MapNormal_Ao.png",
            "MapNormal_Ap.png",
            "Icon_Map_Ac.png",			// the little grid. dark normal darkish light opened and can play, revealed. darkish,
            "Map_Acs.png",					// screen highlight and position
            "Icon_Map_Frame.png",		// another frame type
            "MapNormal_Ap.png",

            "MapHard_Al.png",	        // where the grids have 1,2,3 stars only you can play this many grids.
            "MapHard_Ao.png",
            "MapHard_Ap.png",
            "Icon_Map_Ac.png",			// the little grid. dark normal darkish light opened and can play, revealed. darkish,
            "Map_Acs.png",					// screen highlight and position
            "Icon_Map_Frame.png",		// another frame type
            "MapHard_Ap.png",

            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",

            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",

            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",
            "Map_Acs.png",

            "Icon_Map_ClueBox.png",

            "Icon_Reveal0.png",
            "Icon_Reveal1.png",
            "Icon_Reveal2.png",
            "Icon_Reveal3.png",
            "Icon_Reveal4.png",
            "Icon_Reveal5.png",
            "Icon_Reveal6.png",
            "Icon_Reveal7.png"
        };

        // Clones are parented next to the template sprite, so they share its place in the
        // hierarchy.
        Transform mainatlasparent = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;

        TextureAtlas textureatlas = Example.comp.gridBlendRenderer.textureAtlas;

        Vector2 min = Vector2.zero;
        Vector2 max = Vector2.one;

        // Only UVs and pixel sizes are stored here; no sprite is tied to an entry yet.
        for (int i = 0; i < 61; ++i)
        {
            TextureAtlas.SubTexture nuisprite = textureatlas.GetSubTexture(spritenames[i]);
            min = nuisprite.uvMin;
            max = nuisprite.uvMax;
            Vector2 size = new Vector2(nuisprite.frame.width, nuisprite.frame.height);

            puzzleMapIconSpritesminUV[i] = min;
            puzzleMapIconSpritesmaxUV[i] = max;
            puzzleMapIconSpritesSize[i] = size;
        }


        Vector2 pos = new Vector2();
        pos.x = 0;
        pos.y = 0;
        // create puzzle sprites
        for (int j = 0; j < 16; ++j)
        {
            // Every icon starts at the origin with entry 0's size and UVs.
            for (int i = 0; i < 25; ++i)
            {
                // The name is "column,row".
                string thename = string.Format("{0},{1}", i, j);
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos.x, pos.y, 0);
                puzzlePicture.size = puzzleMapIconSpritesSize[0];
                puzzlePicture.minUV = puzzleMapIconSpritesminUV[0];
                puzzlePicture.maxUV = puzzleMapIconSpritesmaxUV[0];
                // Example: column 3, row 2 goes to index 53.
                puzzleMapIconSprites[i + (j * 25)] = puzzlePicture;
            }
        }
        // The icons and the background container both start hidden.
        SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;
    }

    /// <summary>
    /// Sets a colour to show on the next UpdateTileColors frame, replacing any program already
    /// running on the tile.
    /// </summary>
    public void SetMahjongTileColour(int tilenum, Color col)
    {
        tilelayoutinfo[tilenum].idealcol = col;
        tilelayoutinfo[tilenum].colorprogram = colprog.SNAPTOIDEAL;
        tilelayoutinfo[tilenum].colorprogramactive = true;
    }

    /// <summary>
    /// Lays out puzzle pnum and proves it can be cleared. The random generator is seeded from the
    /// grid position, and the layout's cells are dealt to tiles in random order. A solver then
    /// removes free pairs from the same group until all are gone, recording the order in
    /// OrderToRemove. Up to two deals are tried. Whatever layout the loop ends with is put back on
    /// the board and drawn.
    /// </summary>
    public void InitialSetupOfTiles(int pnum)
    {
        int remakeboards = 0;
        bool done = false;
        // Seeding with gridX + 1 and gridY + 1 gives each grid position the same deal every time.
        // The first puzzle is pinned to seed (1, 1).
        TextDataCreator.SetSeed((uint)(Grid.comp.gridX + 1), (uint)(Grid.comp.gridY + 1));
        if (Grid.comp.gridX == PlayerProgress.firstpuzzleX && Grid.comp.gridY == PlayerProgress.firstpuzzleY)
            TextDataCreator.SetSeed(1, 1);		// the first game needs to be the same every time
        // Tiles 0 to tilesdone - 1 take part; the rest are switched off below.
        int tilesdone = TextDataCreator.comp.getNumTilesInPuzzle(pnum);
        while (done == false && remakeboards < 2)
        {
            // The whole grid is cleared at the start of every attempt.
            for (int i = 0; i < 40 * 20 * 5; ++i)
            {
                boardspacefree[i] = true;
            }

            int[] tempxcoords = new int[144];
            int[] tempycoords = new int[144];
            int[] tempzcoords = new int[144];
            for (int i = 0; i < tilesdone; ++i)
            {
                tempxcoords[i] = TextDataCreator.comp.getTileXCoordfromPuzzle(i, pnum);
                tempycoords[i] = TextDataCreator.comp.getTileYCoordfromPuzzle(i, pnum);
                tempzcoords[i] = TextDataCreator.comp.getTileZCoordfromPuzzle(i, pnum);
            }

            // Each slot swaps with a random slot. Faces stay with tile numbers, so this changes
            // which face lands on which cell.
            for (int i = 0; i < tilesdone; ++i)
            {	// shuffle positions
                int n = i;
                int p = TextDataCreator.GetIntRandomRange(0, tilesdone - 1);
                int temp_x = tempxcoords[n];
                int temp_y = tempycoords[n];
                int temp_z = tempzcoords[n];
                tempxcoords[n] = tempxcoords[p];
                tempycoords[n] = tempycoords[p];
                tempzcoords[n] = tempzcoords[p];
                tempxcoords[p] = temp_x;
                tempycoords[p] = temp_y;
                tempzcoords[p] = temp_z;
            }

            int xc = 0;
            int yc = 0;
            int zc = 0;
            for (int tileNum = 0; tileNum < tilesdone; tileNum++)
            {
                xc = tempxcoords[tileNum];
                yc = tempycoords[tileNum];
                zc = tempzcoords[tileNum];

                tilelayoutinfo[tileNum].xco = xc;
                tilelayoutinfo[tileNum].yco = yc;
                tilelayoutinfo[tileNum].zco = zc;
                tilelayoutinfo[tileNum].onoroff = 1;
            }
            for (int tileNum = tilesdone; tileNum < tilelayoutinfo.Length; tileNum++)
            {
                tilelayoutinfo[tileNum].onoroff = 0;
            }

            // Each tile fills its four cells.
            for (int tileNum = 0; tileNum < tilesdone; tileNum++)
            {
                if (tilelayoutinfo[tileNum].onoroff == 1)
                {
                    xc = tilelayoutinfo[tileNum].xco;
                    yc = tilelayoutinfo[tileNum].yco;
                    zc = tilelayoutinfo[tileNum].zco;
                    boardspacefree[(xc) + (yc * 40) + (zc * 20 * 40)] = false;
                    boardspacefree[(xc + 1) + (yc * 40) + (zc * 20 * 40)] = false;
                    boardspacefree[(xc) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
                    boardspacefree[(xc + 1) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
                }
            }

            int pair2remove = 0;
            int tries = 0;
            // The inner loop removes free pairs one after another, and after each removal
            // EngineerAFreePair swaps two remaining tiles to open another pair. A swap only
            // exchanges tiles between filled cells, so the set of filled cells stays the same and
            // every earlier entry in OrderToRemove stays legal. When no pair is left, the outer
            // loop engineers once more and counts a try, giving up after 10.
            while (pair2remove < tilesdone / 2 && tries < 10)
            {
                int findpair = FindAFreePair();
                while (findpair != -1)
                {
                    // FindAFreePair packs the pair as partner + first * 256. For example, 1286
                    // decodes to tiles 5 and 6.
                    int tile1 = findpair / 256;
                    int tile2 = findpair - (tile1 * 256);
                    tilelayoutinfo[tile1].onoroff = 0;
                    // Sprites are hidden while solving; SwitchAllMahjongTilesOnOff shows them
                    // again at the end.
                    mahjongtiles[tile1].gameObject.SetActive(false);
                    FreeATileFromTheBoard(tile1);
                    tilelayoutinfo[tile2].onoroff = 0;
                    mahjongtiles[tile2].gameObject.SetActive(false);
                    FreeATileFromTheBoard(tile2);
                    OrderToRemove[pair2remove * 2] = tile1;
                    OrderToRemove[pair2remove * 2 + 1] = tile2;
                    ++pair2remove;
                    EngineerAFreePair();
                    findpair = FindAFreePair();
                }
                if (pair2remove != tilesdone / 2)
                {
                    EngineerAFreePair();
                    ++tries;
                }
            }
            if (pair2remove != tilesdone / 2)
            {
                // The deal failed, so another one is tried.
                ++remakeboards;
            }
            else
            {
                done = true;
            }
        }	//while done false

        // set the tiles to be invisible untill they are revealed
        PairNumToRemove = 0;
        // Every tile goes back on the board and refills its cells, leaving the full layout the
        // solver ended with.
        for (int tileNum = 0; tileNum < tilesdone; tileNum++)
        {
            tilelayoutinfo[tileNum].onoroff = 1;

            int xc = tilelayoutinfo[tileNum].xco;
            int yc = tilelayoutinfo[tileNum].yco;
            int zc = tilelayoutinfo[tileNum].zco;
            boardspacefree[(xc) + (yc * 40) + (zc * 20 * 40)] = false;
            boardspacefree[(xc + 1) + (yc * 40) + (zc * 20 * 40)] = false;
            boardspacefree[(xc) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
            boardspacefree[(xc + 1) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
        }

        // The pan and zoom snap to the new target, so a new board appears in place without easing.
        CalculateIdealTileCoordstoScreenSpace(false);
        lastactualxadd = actualxadd = idealxadd;
        lastactualyadd = actualyadd = idealyadd;
        lastactualscale = actualscale = idealscale;
        TranslateTileCoordstoScreenSpace();

        SwitchAllMahjongTilesOnOff(true);
        // Runs after the sprites are on, so the highlights and free colours match the new board.
        ShowFreeTiles();
    }

    /// <summary>
    /// Lays 144 tiles out in nine rows of 16 on layer 0, each tile on its own 2x2 block of the
    /// 40 x 20 grid.
    /// </summary>
    public void InitialSetupOfTilesChallenge()
    {
        // 144 tiles for all the challenge board
        int tilesdone = 144;

        // Tile n goes to column (n % 16) * 2 and row (n / 16 + 1) * 2, so tile 17 lands at (2, 4).
        // Rows run from 2 to 18 and columns from 0 to 30, all on layer 0, so no tile covers
        // another.
        int xc = 0;
        int yc = 0;
        for (int tileNum = 0; tileNum < tilesdone; tileNum++)
        {
            if ((tileNum % 16) == 0)
            {
                xc = 0;
                yc += 2;
            }

            tilelayoutinfo[tileNum].xco = xc;
            tilelayoutinfo[tileNum].yco = yc;
            tilelayoutinfo[tileNum].zco = 0;
            tilelayoutinfo[tileNum].onoroff = 1;
            xc += 2;
        }

        // Same four-cell marking and snapped pan as InitialSetupOfTiles, with no solver pass.
        for (int tileNum = 0; tileNum < tilesdone; tileNum++)
        {
            tilelayoutinfo[tileNum].onoroff = 1;
            int xcv = tilelayoutinfo[tileNum].xco;
            int ycv = tilelayoutinfo[tileNum].yco;
            int zcv = tilelayoutinfo[tileNum].zco;
            boardspacefree[(xcv) + (ycv * 40) + (zcv * 20 * 40)] = false;
            boardspacefree[(xcv + 1) + (ycv * 40) + (zcv * 20 * 40)] = false;
            boardspacefree[(xcv) + ((ycv + 1) * 40) + (zcv * 20 * 40)] = false;
            boardspacefree[(xcv + 1) + ((ycv + 1) * 40) + (zcv * 20 * 40)] = false;
        }

        CalculateIdealTileCoordstoScreenSpace(false);
        lastactualxadd = actualxadd = idealxadd;
        lastactualyadd = actualyadd = idealyadd;
        lastactualscale = actualscale = idealscale;
        TranslateTileCoordstoScreenSpace();

        SwitchAllMahjongTilesOnOff(true);
        ShowFreeTiles();
    }

    /// <summary>
    /// Re-deals the cells still in use among the tiles still on the board. Up to maxremakes deals
    /// are tried with the same solver as the first layout. On deal number maxremakes - 2, a free
    /// pair may be removed from the board for good, which makes the rest easier. If every deal
    /// fails, three engineered swaps are applied to the last deal.
    /// </summary>
    public void ComputeShufflePositions(int pnum)
    {
        int remakeboards = 0;
        bool done = false;
        int tilesoriginally = TextDataCreator.comp.getNumTilesInPuzzle(pnum);
        int tilesdone = 0;
        int[] tilepos = new int[144];
        // tilepos snapshots which tiles are on the board, because the solver switches tiles off
        // and each attempt must start from the same set.
        for (int tileNum = 0; tileNum < tilesoriginally; tileNum++)
        {
            tilepos[tileNum] = tilelayoutinfo[tileNum].onoroff;
            if (tilelayoutinfo[tileNum].onoroff == 1)
                ++tilesdone;
        }
        // Two remaining tiles are moved next to each other at (18, 10) and (20, 10) on layer 0, so
        // the shuffle below only swaps them.
        if (tilesdone == 2)
        {
            int oc = 0;
            for (int tileNum = 0; tileNum < tilesoriginally; tileNum++)
            {
                if (tilelayoutinfo[tileNum].onoroff == 1)
                {
                    if (oc == 0)
                    {
                        tilelayoutinfo[tileNum].xco = 18;
                        tilelayoutinfo[tileNum].yco = 10;
                        tilelayoutinfo[tileNum].zco = 0;
                        ++oc;
                    }
                    else
                    {
                        tilelayoutinfo[tileNum].xco = 20;
                        tilelayoutinfo[tileNum].yco = 10;
                        tilelayoutinfo[tileNum].zco = 0;
                    }
                }
            }
        }
        // Fewer tiles allow more attempts: 60 or more get 3, 30 to 59 get 5, 20 to 29 get 7, and
        // under 20 get 10.
        int maxremakes = 3;
        if (tilesdone < 60)
            maxremakes = 5;
        if (tilesdone < 30)
            maxremakes = 7;
        if (tilesdone < 20)
            maxremakes = 10;
        while (done == false && remakeboards < maxremakes)
        {
            for (int i = 0; i < 40 * 20 * 5; ++i)
            {
                boardspacefree[i] = true;
            }

            int[] tempxcoords = new int[144];
            int[] tempycoords = new int[144];
            int[] tempzcoords = new int[144];
            int cut = 0;
            // cut gathers the coordinates of the tiles on the board into the first tilesdone
            // slots.
            for (int tileNum = 0; tileNum < tilesoriginally; tileNum++)
            {
                tilelayoutinfo[tileNum].onoroff = tilepos[tileNum];
                if (tilelayoutinfo[tileNum].onoroff == 1)
                {
                    tempxcoords[cut] = tilelayoutinfo[tileNum].xco;
                    tempycoords[cut] = tilelayoutinfo[tileNum].yco;
                    tempzcoords[cut] = tilelayoutinfo[tileNum].zco;
                    ++cut;
                }
            }

            // Only the first tilesdone slots are shuffled, so the cells of removed tiles are never
            // dealt out.
            for (int i = 0; i < tilesdone; ++i)
            {	// shuffle positions
                int n = i;
                int p = TextDataCreator.GetIntRandomRange(0, tilesdone - 1);
                int temp_x = tempxcoords[n];
                int temp_y = tempycoords[n];
                int temp_z = tempzcoords[n];
                tempxcoords[n] = tempxcoords[p];
                tempycoords[n] = tempycoords[p];
                tempzcoords[n] = tempzcoords[p];
                tempxcoords[p] = temp_x;
                tempycoords[p] = temp_y;
                tempzcoords[p] = temp_z;
            }

            int xc = 0;
            int yc = 0;
            int zc = 0;
            int pt = 0;
            // Coordinates are dealt back in tile order. pt counts tiles on the board, so each
            // gathered cell is used exactly once.
            for (int tileNum = 0; tileNum < tilesoriginally; tileNum++)
            {
                if (tilelayoutinfo[tileNum].onoroff == 1)
                {
                    xc = tempxcoords[pt];
                    yc = tempycoords[pt];
                    zc = tempzcoords[pt];
                    tilelayoutinfo[tileNum].xco = xc;
                    tilelayoutinfo[tileNum].yco = yc;
                    tilelayoutinfo[tileNum].zco = zc;
                    ++pt;
                }
            }
            for (int tileNum = 0; tileNum < tilesoriginally; tileNum++)
            {
                if (tilelayoutinfo[tileNum].onoroff == 1)
                {
                    xc = tilelayoutinfo[tileNum].xco;
                    yc = tilelayoutinfo[tileNum].yco;
                    zc = tilelayoutinfo[tileNum].zco;
                    boardspacefree[(xc) + (yc * 40) + (zc * 20 * 40)] = false;
                    boardspacefree[(xc + 1) + (yc * 40) + (zc * 20 * 40)] = false;
                    boardspacefree[(xc) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
                    boardspacefree[(xc + 1) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
                }
            }

            // Same solver as InitialSetupOfTiles, except that a dead end only counts a try, with
            // no extra engineering. Sprites are left shown.
            int pair2remove = 0;
            int tries = 0;
            while (pair2remove < tilesdone / 2 && tries < 10)
            {
                int findpair = FindAFreePair();
                while (findpair != -1)
                {
                    int tile1 = findpair / 256;
                    int tile2 = findpair - (tile1 * 256);
                    tilelayoutinfo[tile1].onoroff = 0;
                    FreeATileFromTheBoard(tile1);
                    tilelayoutinfo[tile2].onoroff = 0;
                    FreeATileFromTheBoard(tile2);
                    OrderToRemove[pair2remove * 2] = tile1;
                    OrderToRemove[pair2remove * 2 + 1] = tile2;
                    ++pair2remove;
                    EngineerAFreePair();
                    findpair = FindAFreePair();
                }
                if (pair2remove != tilesdone / 2)
                {
                    ++tries;
                }
            }
            if (pair2remove != tilesdone / 2)
            {
                ++remakeboards;
                // Example with a maxremakes of 7: after the fifth failed deal, one free pair
                // leaves both the board and tilepos, so later deals use two fewer tiles.
                if (remakeboards == maxremakes - 2)
                {
                    EngineerAFreePair();

                    int findpair = FindAFreePair();
                    if (findpair != -1)
                    {
                        int tile1 = findpair / 256;
                        int tile2 = findpair - (tile1 * 256);
                        tilelayoutinfo[tile1].onoroff = 0;
                        tilepos[tile1] = 0;
                        FreeATileFromTheBoard(tile1);
                        mahjongtiles[tile1].gameObject.SetActive(false);
                        tilelayoutinfo[tile2].onoroff = 0;
                        tilepos[tile2] = 0;
                        FreeATileFromTheBoard(tile2);
                        mahjongtiles[tile2].gameObject.SetActive(false);
                        tilesdone -= 2;
                    }
                }
            }
            else
            {
                done = true;
            }
        }	//while done false

        // Every deal failed, so three engineered swaps are applied to the last one.
        if (remakeboards == maxremakes)
        {
            EngineerAFreePair();
            EngineerAFreePair();
            EngineerAFreePair();

        }


        // set the tiles to be invisible untill they are revealed
        PairNumToRemove = 0;
        // The solver left tiles switched off; tilepos turns them back on and their cells are
        // marked filled again.
        for (int tileNum = 0; tileNum < tilesoriginally; tileNum++)
        {
            tilelayoutinfo[tileNum].onoroff = tilepos[tileNum];
            if (tilelayoutinfo[tileNum].onoroff == 1)
            {
                int xc = tilelayoutinfo[tileNum].xco;
                int yc = tilelayoutinfo[tileNum].yco;
                int zc = tilelayoutinfo[tileNum].zco;
                boardspacefree[(xc) + (yc * 40) + (zc * 20 * 40)] = false;
                boardspacefree[(xc + 1) + (yc * 40) + (zc * 20 * 40)] = false;
                boardspacefree[(xc) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
                boardspacefree[(xc + 1) + ((yc + 1) * 40) + (zc * 20 * 40)] = false;
            }
        }

        // if tiles left is 2, fit in to (18,10) and (20,10)
        if (tilesdone == 2)
        {
            // forceit makes the target pan follow the new bounding box even when the zoom stays
            // the same.
            CalculateIdealTileCoordstoScreenSpace(true);
        }

        // Placement uses the previous step's pan and zoom.
        TranslateTileCoordstoScreenSpace();
    }

    /// <summary>
    /// Makes a new free pair by moving one tile. Starting at a random tile, it looks for a free
    /// tile i with a blocked partner on the board in its group of four. It then looks for a free
    /// tile tem outside that group and swaps the positions of the partner and tem. The filled cells
    /// do not change, so the partner becomes free in tem's old place while i stays free. It returns
    /// after the first swap and does nothing when no such tiles exist.
    /// </summary>
    public void EngineerAFreePair()
    {
        int numtilesinboard = TextDataCreator.comp.getNumTilesInPuzzle(Grid.comp.puzzledoing);

        int i = TextDataCreator.GetIntRandomRange(0, numtilesinboard - 1);
        for (int j = 0; j < numtilesinboard; ++j)
        {
            if (IsThisTileFree(i) == true)
            {
                // Group start: an i of 9 gives a k of 8, so k + l runs from 8 to 11.
                int k = i / 4;
                k *= 4;
                for (int l = 0; l < 4; ++l)
                {
                    if (k + l != i && tilelayoutinfo[k + l].onoroff == 1 && IsThisTileFree(k + l) == false)
                    {
                        int tem = TextDataCreator.GetIntRandomRange(0, numtilesinboard - 1);
                        for (int tryit = 0; tryit < numtilesinboard; ++tryit)
                        {
                            // Example: i is 9 and free, partner 10 is blocked, and tem 30 is free.
                            // Tile 10 takes 30's cell and isfree, so 9 and 10 become a free pair.
                            if (tem != i && tem / 4 != i / 4 && IsThisTileFree(tem) == true)
                            {
                                int xco = tilelayoutinfo[k + l].xco;
                                int yco = tilelayoutinfo[k + l].yco;
                                int zco = tilelayoutinfo[k + l].zco;
                                int isf = tilelayoutinfo[k + l].isfree;
                                tilelayoutinfo[k + l].xco = tilelayoutinfo[tem].xco;
                                tilelayoutinfo[k + l].yco = tilelayoutinfo[tem].yco;
                                tilelayoutinfo[k + l].zco = tilelayoutinfo[tem].zco;
                                tilelayoutinfo[k + l].isfree = tilelayoutinfo[tem].isfree;
                                tilelayoutinfo[tem].xco = xco;
                                tilelayoutinfo[tem].yco = yco;
                                tilelayoutinfo[tem].zco = zco;
                                tilelayoutinfo[tem].isfree = isf;
                                return;
                            }
                            // Wraps around at the puzzle's tile count.
                            ++tem;
                            if (tem >= numtilesinboard)
                                tem = 0;
                        }
                    }
                }
            }

            ++i;
            if (i >= numtilesinboard)
                i = 0;
        }
    }

    /// <summary>
    /// Scans from a random tile, wrapping around, and returns the first free pair found, encoded as
    /// partner + first * 256, or -1 when none exists. Both tiles must be free and in the same group
    /// of four. The encoding works because tile numbers stay below 144.
    /// </summary>
    public int FindAFreePair()
    {
        int numtilesinboard = TextDataCreator.comp.getNumTilesInPuzzle(Grid.comp.puzzledoing);
        int i = TextDataCreator.GetIntRandomRange(0, numtilesinboard - 1);
        for (int j = 0; j < numtilesinboard; ++j)
        {
            if (IsThisTileFree(i) == true)
            {
                // Start of i's group of four.
                int k = i / 4;
                k *= 4;
                for (int l = 0; l < 4; ++l)
                {
                    if (k + l != i && IsThisTileFree(k + l) == true)
                    {
                        // Example: an i of 5 with partner 6 returns 6 + 1280 = 1286.
                        return (k + l + (i * 256));
                    }
                }
            }

            ++i;
            if (i >= numtilesinboard)
                i = 0;
        }
        return -1;
    }

    public void RemoveNextPairOnTheList()
    {
        // Hint step: selects the next pair in OrderToRemove, paints it cyan and moves the cursor
        // on two slots.
        int numtoremove = PairNumToRemove;
        int tile1 = OrderToRemove[numtoremove];
        int tile2 = OrderToRemove[numtoremove + 1];
        Grid.comp.tile1highlighted = tile1;
        Grid.comp.tile2highlighted = tile2;
        comp.SetMahjongTileColour(tile1, Color.cyan);
        comp.SetMahjongTileColour(tile2, Color.cyan);
        PairNumToRemove += 2;
    }

    public void ShowFreeTiles()
    {
        // Does nothing during a shuffle; ControlShuffle calls it again once the shuffle is over.
        if (shufflecounter != 0f)
            return;

        // in 3d mode can switch this on, but not in aim
        if (Grid.comp.viewModeAim == 1f)
        {
            // With viewModeAim at 1, all highlights are hidden and tile colours are left as they
            // are.
            for (int j = 0; j < 50; ++j)
            {
                highlights[j].gameObject.SetActive(false);
            }
            return;
        }

        // Once past the shuffle and aim-mode checks, recomputes freeness for every tile in the
        // puzzle. Free tiles get a highlight slot (at most 50), fade to white and get isfree 1;
        // blocked tiles snap to light grey with isfree 0. The match count then drives either the
        // last-pair flash or, at zero with tiles left, the red board and the no-moves popup.
        pulsespeed = 2f;

        int numfreetiles = 0;
        int numtilesinboard = TextDataCreator.comp.getNumTilesInPuzzle(Grid.comp.puzzledoing);
        Color freetilecol = Color.white;
        Color disabledcol = Color.gray;
        disabledcol.r = 0.95f;
        disabledcol.g = 0.95f;
        disabledcol.b = 0.95f;

        // Reset so that a selected tile which is no longer free is not drawn blue.
        highlightstile1highlighted = -1;
        highlightstile2highlighted = -1;

        for (int i = 0; i < numtilesinboard; ++i)
        {
            if (IsThisTileFree(i) == true)
            {
                // Records the highlight slot rather than the tile number, because PulseFreeTiles
                // loops over slots.
                if (i == Grid.comp.tile1highlighted)
                    highlightstile1highlighted = numfreetiles;
                if (i == Grid.comp.tile2highlighted)
                    highlightstile2highlighted = numfreetiles;

                if (numfreetiles < 50)
                {
                    // The highlight is scaled to 97.5 percent of the zoom and placed 8 right and 9
                    // up of the tile, scaled by the zoom, with a depth one less than the tile's.
                    Vector2 size = highlightssize;
                    size.x *= actualscale * 0.975f;
                    size.y *= actualscale * 0.975f;
                    highlights[numfreetiles].size = size;
                    Vector3 want = mahjongtiles[i].transform.localPosition;
                    want.x += 8f * actualscale;
                    want.y += 9f * actualscale;
                    want.z -= 1f;
                    highlights[numfreetiles].gameObject.transform.localPosition = want;
                    highlights[numfreetiles].UpdateMesh();
                    highlights[numfreetiles].gameObject.SetActive(true);
                    ++numfreetiles;
                }
                // A running program keeps going, but now ends on white. Otherwise a half-second
                // fade starts from the current ideal colour.
                if (tilelayoutinfo[i].colorprogramactive == true)
                {
                    tilelayoutinfo[i].idealcol = freetilecol;
                }
                else
                {
                    tilelayoutinfo[i].col2 = tilelayoutinfo[i].idealcol;
                    tilelayoutinfo[i].idealcol = freetilecol;
                    tilelayoutinfo[i].colorprogram = colprog.FADE2TOIDEAL;
                    tilelayoutinfo[i].colorprogramcontrol = 0f;
                    tilelayoutinfo[i].colorprogramspeed = 2.0f;
                    tilelayoutinfo[i].colorprogramactive = true;
                }

                tilelayoutinfo[i].isfree = 1;
            }
            else
            {
                // Tiles in TAKEOFF are skipped so their flight fade is not cut off. Tiles off the
                // board are never free, so they also land in this branch.
                bool doit = true;
                if (tilelayoutinfo[i].colorprogramactive == true)
                {
                    if (tilelayoutinfo[i].colorprogram == colprog.TAKEOFF)
                        doit = false;
                }
                if (doit == true)
                {
                    tilelayoutinfo[i].idealcol = disabledcol;
                    tilelayoutinfo[i].colorprogram = colprog.SNAPTOIDEAL;
                    tilelayoutinfo[i].colorprogramactive = true;

                    tilelayoutinfo[i].isfree = 0;
                }
            }
        }

        // Reads the isfree values just written, so it must follow the loop.
        int possiblematches = CalculateNumberOfPossibleMatches();
        numpairsavailable = possiblematches;
        if (possiblematches == 1)
        {
            // The first flash comes after 5 seconds.
            countdowntoflashlastpair = 5f;
        }

        if (possiblematches == 0)
        {
            int numremaining = 0;
            for (int i = 0; i < 144; ++i)
            {
                if (tilelayoutinfo[i].onoroff == 1)
                    ++numremaining;
            }
            if (numremaining != 0)
            {
                // The sound plays only when no popup is pending. Each recompute while stuck resets
                // the delay to 1 second, so the popup fires one second after the last recompute.
                if (setoffNoMoreMovespopop == 0f)
                {
                    Sfx.instance.Play("InCorrect1");
                }
                PaintBoardRed();
                setoffNoMoreMovespopop = 1.0f;
            }
        }
        else
        {
            // A match exists again, so the flag is cleared.
            shakeshuffleandundo = false;
        }

        // Hides the highlight slots not used this pass.
        for (int j = numfreetiles; j < 50; ++j)
        {
            highlights[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts every pair of tiles that are on the board, marked free and in the same group of four,
    /// counting each pair once. A group with three free tiles gives 3. The last pair found stays in
    /// pairtile1 and pairtile2, and it is the only pair when the result is 1.
    /// </summary>
    public int CalculateNumberOfPossibleMatches()
    {
        int nummatches = 0;
        int numtilesinboard = TextDataCreator.comp.getNumTilesInPuzzle(Grid.comp.puzzledoing);
        for (int i = 0; i < numtilesinboard - 1; ++i)
        {
            if (tilelayoutinfo[i].onoroff == 1 && tilelayoutinfo[i].isfree == 1)
            {
                // Distance to the start of the next group. An i of 5 gives (1 + 1) * 4 - 5 = 3, so
                // a j of 1 or 2 tests tiles 6 and 7.
                int offset = (i / 4);
                offset = ((offset + 1) * 4) - i;
                for (int j = 1; j < offset; ++j)
                {
                    if (tilelayoutinfo[i + j].onoroff == 1 && tilelayoutinfo[i + j].isfree == 1)
                    {
                        pairtile1 = i;
                        pairtile2 = i + j;
                        ++nummatches;
                    }
                }
            }
        }
        return nummatches;
    }

    /// <summary>
    /// Snaps every tile on the board to (1, 0.5, 0.5), replacing any running program.
    /// </summary>
    public void PaintBoardRed()
    {
        Color col = Color.white;
        col.g = 0.5f;
        col.b = 0.5f;

        for (int i = 0; i < 144; ++i)
        {
            if (tilelayoutinfo[i].onoroff == 1)
            {
                tilelayoutinfo[i].idealcol = col;
                tilelayoutinfo[i].colorprogram = colprog.SNAPTOIDEAL;
                tilelayoutinfo[i].colorprogramactive = true;
            }
        }
    }

    /// <summary>
    /// Marks the tile's four cells empty; setting onoroff is left to the caller.
    /// </summary>
    public void FreeATileFromTheBoard(int i)
    {
        int startxco, startyco, startzco;
        startxco = tilelayoutinfo[i].xco;
        startyco = tilelayoutinfo[i].yco;
        startzco = tilelayoutinfo[i].zco;
        boardspacefree[startxco + (startyco * 40) + (startzco * 20 * 40)] = true;
        boardspacefree[startxco + 1 + (startyco * 40) + (startzco * 20 * 40)] = true;
        boardspacefree[startxco + ((startyco + 1) * 40) + (startzco * 20 * 40)] = true;
        boardspacefree[startxco + 1 + ((startyco + 1) * 40) + (startzco * 20 * 40)] = true;
    }

    /// <summary>
    /// Marks the four cells filled, the reverse of FreeATileFromTheBoard.
    /// </summary>
    public void FillInFreeWhenATileIsReplaced(int i)
    {
        int startxco, startyco, startzco;
        startxco = tilelayoutinfo[i].xco;
        startyco = tilelayoutinfo[i].yco;
        startzco = tilelayoutinfo[i].zco;
        boardspacefree[startxco + (startyco * 40) + (startzco * 20 * 40)] = false;
        boardspacefree[startxco + 1 + (startyco * 40) + (startzco * 20 * 40)] = false;
        boardspacefree[startxco + ((startyco + 1) * 40) + (startzco * 20 * 40)] = false;
        boardspacefree[startxco + 1 + ((startyco + 1) * 40) + (startzco * 20 * 40)] = false;
    }

    /// <summary>
    /// A tile is free when it is on the board, nothing fills any of its four cells on the layer
    /// above, and one side is open. A side is open at column 0 or 38, or when both cells next to
    /// the tile on that side are empty: at xco - 1 on the left, at xco + 2 on the right. Example
    /// tile (5, 3, 0): the cells above are 925, 926, 965 and 966, the left cells 124 and 164, and
    /// the right cells 127 and 167.
    /// </summary>
    public bool IsThisTileFree(int i)
    {
        if (tilelayoutinfo[i].onoroff == 1)
        {
            bool nothingabove = false;
            int startxco, startyco, startzco;
            startxco = tilelayoutinfo[i].xco;
            startyco = tilelayoutinfo[i].yco;
            startzco = tilelayoutinfo[i].zco;
            if (startzco == 4)							// cant be higher than this
            {
                nothingabove = true;
            }
            else if (boardspacefree[startxco + (startyco * 40) + ((startzco + 1) * 20 * 40)] == true
                && boardspacefree[startxco + 1 + (startyco * 40) + ((startzco + 1) * 20 * 40)] == true
                && boardspacefree[startxco + ((startyco + 1) * 40) + ((startzco + 1) * 20 * 40)] == true
                && boardspacefree[startxco + 1 + ((startyco + 1) * 40) + ((startzco + 1) * 20 * 40)] == true)
            {
                nothingabove = true;
            }
            if (nothingabove == true)
            {
                if (startxco == 0)
                    return true;
                if (boardspacefree[(startxco - 1) + ((startyco) * 40) + (startzco * 20 * 40)] == true
                    && boardspacefree[(startxco - 1) + ((startyco + 1) * 40) + (startzco * 20 * 40)] == true)
                    return true;
                // Column 38 is the last column a two-wide tile can start in, so nothing can sit to
                // its right.
                if (startxco == (40 - 2))
                    return true;
                if (boardspacefree[(startxco + 2) + ((startyco) * 40) + (startzco * 20 * 40)] == true
                    && boardspacefree[(startxco + 2) + ((startyco + 1) * 40) + (startzco * 20 * 40)] == true)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses the target pan and zoom from the bounding box of the tiles on the board. Width and
    /// height are counted in cells, the zoom comes from a table that shrinks as the box grows, and
    /// the pan centres the box. The target is written only when the zoom changes or forceit is
    /// true.
    /// </summary>
    public void CalculateIdealTileCoordstoScreenSpace(bool forceit)
    {
        int lowestx = 40;
        int highestx = 0;
        int lowesty = 20;
        int highesty = 0;
        for (int i = 0; i < 144; ++i)
        {
            if (tilelayoutinfo[i].onoroff == 1)
            {
                if (tilelayoutinfo[i].xco < lowestx)
                    lowestx = tilelayoutinfo[i].xco;
                if (tilelayoutinfo[i].xco > highestx)
                    highestx = tilelayoutinfo[i].xco;

                if (tilelayoutinfo[i].yco < lowesty)
                    lowesty = tilelayoutinfo[i].yco;
                if (tilelayoutinfo[i].yco > highesty)
                    highesty = tilelayoutinfo[i].yco;
            }
        }

        // Each tile covers one more cell to the right and below, so the far edges move out by one.
        ++highestx;
        ++highesty;

        int numwidth = highestx - lowestx + 1;
        int numheight = highesty - lowesty + 1;

        // The x pan is 23 per cell of difference between the right margin (39 - highestx) and the
        // left margin, minus 23; vertically it is 31 per cell. Example: columns 4 to 31 give 23 *
        // (8 - 4) - 23 = 69.
        float lowestsx = -23f * lowestx;
        lowestsx += 23f * (39 - (highestx));
        lowestsx -= 23f;
        float lowestsy = -31f * lowesty;
        lowestsy += 31f * (19 - (highesty));

        // Example: 14 rows by 32 columns gives 0.825, since 32 passes the 30 test but not the 34
        // test. A box of 11 rows or fewer starts from 1.0. That row also covers an empty board,
        // where the extremes keep their starting values and the height comes out negative.
        float newscale = 1.0f;
        if (numheight == 20)
        {
            newscale = 0.65f;
        }
        if (numheight == 19)
        {
            newscale = 0.675f;
        }
        if (numheight == 18)
        {
            newscale = 0.7f;
        }
        if (numheight == 17)
        {
            newscale = 0.75f;
            if (numwidth > 36)
                newscale = 0.725f;
        }
        if (numheight == 16)
        {
            newscale = 0.8f;
            if (numwidth > 36)
                newscale = 0.75f;
        }
        if (numheight == 15)
        {
            newscale = 0.825f;
            if (numwidth > 34)
                newscale = 0.8f;
            if (numwidth > 36)
                newscale = 0.75f;
        }
        if (numheight == 14)
        {
            newscale = 0.85f;
            if (numwidth > 30)
                newscale = 0.825f;
            if (numwidth > 34)
                newscale = 0.8f;
            if (numwidth > 36)
                newscale = 0.75f;
        }
        if (numheight == 13)
        {
            newscale = 0.875f;
            if (numwidth > 28)
                newscale = 0.85f;
            if (numwidth > 30)
                newscale = 0.825f;
            if (numwidth > 34)
                newscale = 0.8f;
            if (numwidth > 36)
                newscale = 0.75f;
        }
        if (numheight == 12)
        {
            newscale = 0.925f;
            if (numwidth > 26)
                newscale = 0.875f;
            if (numwidth > 28)
                newscale = 0.85f;
            if (numwidth > 30)
                newscale = 0.825f;
            if (numwidth > 34)
                newscale = 0.8f;
            if (numwidth > 36)
                newscale = 0.75f;
        }
        if (numheight <= 11)
        {
            newscale = 1.0f;
            if (numwidth > 24)
                newscale = 0.925f;
            if (numwidth > 28)
                newscale = 0.85f;
            if (numwidth > 30)
                newscale = 0.825f;
            if (numwidth > 34)
                newscale = 0.8f;
            if (numwidth > 36)
                newscale = 0.75f;
        }

        // A pan change with the same zoom and no forceit leaves the target where it was.
        if (idealscale != newscale || forceit == true)
        {
            idealxadd = lowestsx;
            idealyadd = lowestsy;
            idealscale = newscale;
        }
    }

    public void CalculateOnFloorShadows()
    {
        // Places floor shadows for tiles on layer 0 whose left side or the rows beneath are open,
        // or that sit on the left or lower edge. At most 80 shadow sprites are used, and the
        // unused ones are hidden. Nothing happens in challenge states above 1 or during a shuffle.
        if (Popup2.comp.playingChallengeStatus > 1)
            return;

        if (shufflecounter != 0f)
            return;

        // Uses the previous step's zoom, matching tile placement. Map view shrinks it by 0.4, as
        // tile placement does.
        float theScale = lastactualscale;
        if (Grid.comp.viewModeAim == 1f)
            theScale *= 0.4f;
        int shadownumber = 0;
        // Each shadow sits 15 units left of and below its tile, scaled by the zoom.
        float settleShiftX = 15f * theScale;
        float settleShiftY = 15f * theScale;
        for (int numcheck = 0; numcheck < 144; ++numcheck)
        {
            if (tilelayoutinfo[numcheck].onoroff == 1 && tilelayoutinfo[numcheck].zco == 0)
            {
                if (shadownumber < 80)
                {
                    bool GetShadow = false;
                    int xco = tilelayoutinfo[numcheck].xco;
                    int yco = tilelayoutinfo[numcheck].yco;
                    // A tile on column 0 always gets a shadow.
                    if (xco == 0)				//left, so shadow is beyond boundary
                    {
                        GetShadow = true;
                    }
                    else
                    {
                        if (boardspacefree[(xco - 1) + ((0 + yco) * 40) + (0 * 20 * 40)] == true)
                        {
                            GetShadow = true;
                        }
                        if (boardspacefree[(xco - 1) + ((1 + yco) * 40) + (0 * 20 * 40)] == true)
                        {
                            GetShadow = true;
                        }

                        // A tile starting on row 18 or 19 has nothing below it, so it always gets
                        // a shadow.
                        if ((yco) >= 18)	//top, so shadow is beyond boundary
                        {
                            GetShadow = true;
                        }
                        else
                        {	// bottom
                            // Checks three cells of row yco + 2, in columns xco - 1 to xco + 1.
                            if (boardspacefree[(xco - 1) + ((2 + yco) * 40) + (0 * 20 * 40)] == true)
                            {
                                GetShadow = true;
                            }
                            if (boardspacefree[(xco - 0) + ((2 + yco) * 40) + (0 * 20 * 40)] == true)
                            {
                                GetShadow = true;
                            }
                            if (boardspacefree[(xco + 1) + ((2 + yco) * 40) + (0 * 20 * 40)] == true)
                            {
                                GetShadow = true;
                            }
                        }
                    }

                    if (GetShadow)
                    {
                        Vector3 Newposition = mahjongtiles[numcheck].transform.localPosition;
                        Newposition.x -= settleShiftX;
                        Newposition.y -= settleShiftY;
                        // Every shadow uses the same depth, 100.
                        Newposition.z = 100;
                        shadows[shadownumber].gameObject.transform.localPosition = Newposition;
                        shadows[shadownumber].size = mahjongtiles[numcheck].size;
                        shadows[shadownumber].UpdateMesh();
                        shadows[shadownumber].gameObject.SetActive(true);
                        ++shadownumber;
                    }
                }
                else
                {
                    // Stops scanning once all 80 shadows are in use.
                    break;
                }
            }
        }
        for (int j = shadownumber; j < 80; ++j)
        {
            shadows[j].gameObject.SetActive(false);
        }
    }

    public void FindLowestTileCoord()
    {
        // Finds the lowest tile on screen. If it is above y -270, banners count as possible, and
        // the 2-second timer starts only on the change from false to true. With no tile on the
        // board, lowesty stays at 10000, so banners count as possible.
        float lowesty = 10000;
        for (int i = 0; i < 144; ++i)
        {
            if (tilelayoutinfo[i].onoroff == 1)
            {
                if (mahjongtiles[i].transform.localPosition.y < lowesty)
                    lowesty = mahjongtiles[i].transform.localPosition.y;
            }
        }
        if (lowesty > -270f)
        {
            if (BanneradsPossible == false)
            {
                bannerpossibletimer = 2f;
            }
            BanneradsPossible = true;
        }
        else
        {
            BanneradsPossible = false;
        }
    }

    public void TranslateTileCoordstoScreenSpace()
    {
        // Tiles are placed first because the lowest-tile test, the shadows and the highlights all
        // read the sprites' new positions.
        for (int tileNum = 0; tileNum < 144; tileNum++)
        {
            TranslateOneTileCoordstoScreenSpace(tileNum);
        }
        FindLowestTileCoord();

        CalculateOnFloorShadows();

        ShowFreeTiles();

        // The background follows the same pan and zoom.
        TranslateandScaleBackground();
    }

    public void TranslateandScaleBackground()
    {
        // Scales and places the nine background pieces in a 3 by 3 grid, 512 units apart before
        // scaling. It uses the current zoom plus 0.6 and the pan times the zoom. Index % 3 picks
        // the column (left, middle, right) and index / 3 picks the row. In map view the pan is
        // dropped and the pieces are scaled four times larger. Example: zoom 1 with no pan gives a
        // scale of 1.6, with pieces at x -819.2, 0 and 819.2 and the same three y values.
        float theScale = actualscale + 0.6f;
        float theXIndependantOfScale = actualxadd * actualscale;
        float theYIndependantOfScale = actualyadd * actualscale;
        float backgroundScale = theScale;

        if (Grid.comp.viewModeAim == 1f)
        {
            theXIndependantOfScale = 0;
            theYIndependantOfScale = 0;
            backgroundScale *= 4f;
        }

        for (int bl = 0; bl < 9; ++bl)
        {
            Grid.comp.background[bl].scale = new Vector2(backgroundScale, backgroundScale);
        }

        float xMove1 = 512;
        float yMove1 = 512;
        float newXa;
        float newYa, newYb, newYc;
        newXa = (-xMove1 * theScale) + theXIndependantOfScale;
        // The pan is added on x and subtracted on y, the same signs that tile placement uses.
        newYa = (-yMove1 * theScale) - theYIndependantOfScale;
        newYb = (0 * theScale) - theYIndependantOfScale;
        newYc = (yMove1 * theScale) - theYIndependantOfScale;

        Grid.comp.background[0].localPositionX = newXa;
        Grid.comp.background[0].localPositionY = newYa;
        Grid.comp.background[3].localPositionX = newXa;
        Grid.comp.background[3].localPositionY = newYb;
        Grid.comp.background[6].localPositionX = newXa;
        Grid.comp.background[6].localPositionY = newYc;

        newXa = (0 * theScale) + theXIndependantOfScale;
        Grid.comp.background[1].localPositionX = newXa;
        Grid.comp.background[1].localPositionY = newYa;
        Grid.comp.background[4].localPositionX = newXa;
        Grid.comp.background[4].localPositionY = newYb;
        Grid.comp.background[7].localPositionX = newXa;
        Grid.comp.background[7].localPositionY = newYc;

        newXa = (xMove1 * theScale) + theXIndependantOfScale;
        Grid.comp.background[2].localPositionX = newXa;
        Grid.comp.background[2].localPositionY = newYa;
        Grid.comp.background[5].localPositionX = newXa;
        Grid.comp.background[5].localPositionY = newYb;
        Grid.comp.background[8].localPositionX = newXa;
        Grid.comp.background[8].localPositionY = newYc;

    }

    public void TranslateOneTileCoordstoScreenSpace(int i)
    {
        // Places one tile that is on the board on screen from its cell, using the previous step's
        // pan and zoom. With zoom s, x = (46 * xco - 874 + 2.5 * yco + panx) * s + 10 * zco * s
        // and y = (-63 * yco + 567 - pany) * s - 96 + 10 * zco * s. Each layer therefore sits 10
        // up and 10 right of the one below. Example: tile (10, 4, 1) with s at 1 and no pan lands
        // at (-394, 229).
        float toxadd = lastactualxadd;
        float toyadd = lastactualyadd;
        float tilescale = lastactualscale;

        float gotox = 0f;
        float gotoy = 0f;
        // In map view, tiles shrink to 0.4, follow the title box's x times 1.175 and shift down
        // 40. In challenge states above 1, they shrink to 0.8 and follow the popup's x.
        if (Grid.comp.viewModeAim == 1f)
        {
            if (Popup2.comp.playingChallengeStatus > 1)
            {
                gotox = Popup.comp.popupContainer.localPositionX;

                tilescale *= 0.8f;
            }
            else
            {
                tilescale *= 0.4f;

                gotoy = -40f;

                gotox = Titles.comp.titleboxContainer.localPositionX * 1.175f;
            }
        }

        if (tilelayoutinfo[i].onoroff == 1)
        {
            float xadd, yadd;
            float izadd;

            xadd = tilelayoutinfo[i].xco;
            yadd = tilelayoutinfo[i].yco;
            izadd = tilelayoutinfo[i].zco;

            // Depth is 100 - 4 * zco - (40 - xco + yco) / 100, so tile (10, 4, 1) gets 100 - 4 -
            // 0.34 = 95.66. Layers differ by 4 and tiles within a layer differ by at most 0.58, so
            // the layers never interleave.
            int tempxaddpos = 40 - tilelayoutinfo[i].xco;
            int tempyaddpos = tilelayoutinfo[i].yco;
            float tempxty = 0.00f;
            tempxty = tempxaddpos + tempyaddpos;
            tempxty /= 100f;

            xadd *= 46f * tilescale;
            xadd -= 920f * tilescale;
            xadd += (46f * tilescale);
            xadd += yadd * 2.5f * tilescale;
            xadd += (toxadd * tilescale);
            yadd *= -63f * tilescale;
            yadd += 630f * tilescale;
            yadd -= 63f * tilescale;
            yadd -= toyadd * tilescale;
            yadd -= 96f;
            xadd += (izadd * 10f * tilescale);
            yadd += (izadd * 10f * tilescale);
            izadd = 100 - (izadd * 4f) - tempxty;

            mahjongtiles[i].transform.localPosition = new Vector3(xadd + gotox, yadd + gotoy, izadd);

            // Every tile takes its size from face 0, scaled by the zoom.
            Vector2 tilesize = mahjongtilesSpritesSize[0];
            tilesize.x *= tilescale;
            tilesize.y *= tilescale;
            mahjongtiles[i].size = tilesize;
            mahjongtiles[i].UpdateMeshVertices();
        }
    }

    public void CreateMahjongTiles(NuiRoot root)
    {
        // Builds the tile sprites. The UVs for 210 faces are read first. Then come five prize
        // sprites and, for each of the 144 board slots, a board sprite and a panel sprite showing
        // the same face. Tiles i + j * 4 within a block share face j, so each group of four shares
        // one face. The exceptions are tiles 136 to 139 and 140 to 143, which take faces 34 to 37
        // and 38 to 41, one face per tile, while each set still forms one group. The saved style
        // is applied at the end.
        mahjongtiles = new SuSprite[144];

        mahjongtilesSpritesminUV = new Vector2[210];
        mahjongtilesSpritesmaxUV = new Vector2[210];
        mahjongtilesSpritesSize = new Vector2[210];

        mahjongtilespanel = new SuSprite[144];
        mahjongprizetiles = new SuSprite[5];

        String[] spritenames = new string[]{
        "Tile Bamboo 1.png", "Tile Bamboo 2.png", "Tile Bamboo 3.png", "Tile Bamboo 4.png", "Tile Bamboo 5.png", "Tile Bamboo 6.png", "Tile Bamboo 7.png", "Tile Bamboo 8.png", "Tile Bamboo 9.png",
        "Tile Character 1.png", "Tile Character 2.png", "Tile Character 3.png", "Tile Character 4.png", "Tile Character 5.png", "Tile Character 6.png", "Tile Character 7.png", "Tile Character 8.png", "Tile Character 9.png",
        "Tile Circle 1.png", "Tile Circle 2.png", "Tile Circle 3.png", "Tile Circle 4.png", "Tile Circle 5.png", "Tile Circle 6.png", "Tile Circle 7.png", "Tile Circle 8.png", "Tile Circle 9.png",
        "Tile Dragon Green.png", "Tile Dragon Red.png", "Tile Dragon White.png",
        "Tile Wind North.png", "Tile Wind South.png", "Tile Wind East.png", "Tile Wind West.png",
        "Tile Flower Bamboo.png", "Tile Flower Chrysanthemum.png", "Tile Flower Orchid.png", "Tile Flower Plum.png",
        "Tile Season Spring.png", "Tile Season Summer.png", "Tile Season Autumn.png", "Tile Season Winter.png",

        "TileW Bamboo 1.png", "TileW Bamboo 2.png", "TileW Bamboo 3.png", "TileW Bamboo 4.png", "TileW Bamboo 5.png", "TileW Bamboo 6.png", "TileW Bamboo 7.png", "TileW Bamboo 8.png", "TileW Bamboo 9.png",
        "TileW Character 1.png", "TileW Character 2.png", "TileW Character 3.png", "TileW Character 4.png", "TileW Character 5.png", "TileW Character 6.png", "TileW Character 7.png", "TileW Character 8.png", "TileW Character 9.png",
        "TileW Circle 1.png", "TileW Circle 2.png", "TileW Circle 3.png", "TileW Circle 4.png", "TileW Circle 5.png", "TileW Circle 6.png", "TileW Circle 7.png", "TileW Circle 8.png", "TileW Circle 9.png",
        "TileW Dragon Green.png", "TileW Dragon Red.png", "TileW Dragon White.png",
        "TileW Wind North.png", "TileW Wind South.png", "TileW Wind East.png", "TileW Wind West.png",
        "TileW Flower Bamboo.png", "TileW Flower Chrysanthemum.png", "TileW Flower Orchid.png", "TileW Flower Plum.png",
        "TileW Season Spring.png", "TileW Season Summer.png", "TileW Season Autumn.png", "TileW Season Winter.png",

        "TileC Bamboo 1.png", "TileC Bamboo 2.png", "TileC Bamboo 3.png", "TileC Bamboo 4.png", "TileC Bamboo 5.png", "TileC Bamboo 6.png", "TileC Bamboo 7.png", "TileC Bamboo 8.png", "TileC Bamboo 9.png",
        "TileC Character 1.png", "TileC Character 2.png", "TileC Character 3.png", "TileC Character 4.png", "TileC Character 5.png", "TileC Character 6.png", "TileC Character 7.png", "TileC Character 8.png", "TileC Character 9.png",
        "TileC Circle 1.png", "TileC Circle 2.png", "TileC Circle 3.png", "TileC Circle 4.png", "TileC Circle 5.png", "TileC Circle 6.png", "TileC Circle 7.png", "TileC Circle 8.png", "TileC Circle 9.png",
        "TileC Dragon Green.png", "TileC Dragon Red.png", "TileC Dragon White.png",
        "TileC Wind North.png", "TileC Wind South.png", "TileC Wind East.png", "TileC Wind West.png",
        "TileC Flower Bamboo.png", "TileC Flower Chrysanthemum.png", "TileC Flower Orchid.png", "TileC Flower Plum.png",
        "TileC Season Spring.png", "TileC Season Summer.png", "TileC Season Autumn.png", "TileC Season Winter.png",

        "TileD Bamboo 1.png", "TileD Bamboo 2.png", "TileD Bamboo 3.png", "TileD Bamboo 4.png", "TileD Bamboo 5.png", "TileD Bamboo 6.png", "TileD Bamboo 7.png", "TileD Bamboo 8.png", "TileD Bamboo 9.png",
        "TileD Character 1.png", "TileD Character 2.png", "TileD Character 3.png", "TileD Character 4.png", "TileD Character 5.png", "TileD Character 6.png", "TileD Character 7.png", "TileD Character 8.png", "TileD Character 9.png",
        "TileD Circle 1.png", "TileD Circle 2.png", "TileD Circle 3.png", "TileD Circle 4.png", "TileD Circle 5.png", "TileD Circle 6.png", "TileD Circle 7.png", "TileD Circle 8.png", "TileD Circle 9.png",
        "TileD Dragon Green.png", "TileD Dragon Red.png", "TileD Dragon White.png",
        "TileD Wind North.png", "TileD Wind South.png", "TileD Wind East.png", "TileD Wind West.png",
        "TileD Flower Bamboo.png", "TileD Flower Bamboo.png", "TileD Flower Bamboo.png", "TileD Flower Bamboo.png",
        "TileD Season Autumn.png", "TileD Season Autumn.png", "TileD Season Autumn.png", "TileD Season Autumn.png",

        "TileE Bamboo 1.png", "TileE Bamboo 2.png", "TileE Bamboo 3.png", "TileE Bamboo 4.png", "TileE Bamboo 5.png", "TileE Bamboo 6.png", "TileE Bamboo 7.png", "TileE Bamboo 8.png", "TileE Bamboo 9.png",
        "TileE Character 1.png", "TileE Character 2.png", "TileE Character 3.png", "TileE Character 4.png", "TileE Character 5.png", "TileE Character 6.png", "TileE Character 7.png", "TileE Character 8.png", "TileE Character 9.png",
        "TileE Circle 1.png", "TileE Circle 2.png", "TileE Circle 3.png", "TileE Circle 4.png", "TileE Circle 5.png", "TileE Circle 6.png", "TileE Circle 7.png", "TileE Circle 8.png", "TileE Circle 9.png",
        "TileE Dragon Green.png", "TileE Dragon Red.png", "TileE Dragon White.png",
        "TileE Wind North.png", "TileE Wind South.png", "TileE Wind East.png", "TileE Wind West.png",
        "TileE Flower Bamboo.png", "TileE Flower Bamboo.png", "TileE Flower Bamboo.png", "TileE Flower Bamboo.png",
        "TileE Season Autumn.png", "TileE Season Autumn.png", "TileE Season Autumn.png", "TileE Season Autumn.png"
        };
        // Clones are parented next to the template sprite.
        Transform mainatlasparent = SpriteExample.instance.TitleSpriteToClone.transform.parent;

        TextureAtlas textureatlas = Example.comp.lisamosaicBlendRenderer.textureAtlas;

        Vector2 min = Vector2.zero;
        Vector2 max = Vector2.one;

        // All 210 names are loaded, although the placement below uses only the first 42;
        // ChangeMahjongTileStyle picks from the rest.
        for (int i = 0; i < 210; ++i)
        {
            TextureAtlas.SubTexture nuisprite = textureatlas.GetSubTexture(spritenames[i]);
            min = nuisprite.uvMin;
            max = nuisprite.uvMax;
            Vector2 size = new Vector2(nuisprite.frame.width, nuisprite.frame.height);

            mahjongtilesSpritesminUV[i] = min;
            mahjongtilesSpritesmaxUV[i] = max;
            mahjongtilesSpritesSize[i] = size;
        }
        // for the final score
        for (int i = 0; i < 5; ++i)
        {
            // The prize sprites are named 4096 to 4100. Each is drawn at 0.8 of face i's size and
            // placed from prizeTilesStartCoords.
            string thename = string.Format("{0}", (i + 4096));
            SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
            puzzlePicture.name = thename;
            puzzlePicture.transform.parent = mainatlasparent;
            Vector2 pos = new Vector2();
            pos.x = prizeTilesStartCoords[i*2];
            pos.y = prizeTilesStartCoords[i*2+1];
            puzzlePicture.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            Vector2 newsize = mahjongtilesSpritesSize[i];
            newsize.x *= 0.8f;
            newsize.y *= 0.8f;
            puzzlePicture.size = newsize;
            puzzlePicture.minUV = mahjongtilesSpritesminUV[i];
            puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[i];
            mahjongprizetiles[i] = puzzlePicture;
        }

        Vector2 pos2 = new Vector2();
        pos2.x = -500;
        // The first block lays faces 0 to 8 in nine columns 92 apart. The board and panel sprites
        // of a slot sit 10 apart, so each column stacks upward in steps of 10. These are only
        // starting positions until TranslateOneTileCoordstoScreenSpace places the board tiles.
        for (int j = 0; j < 9; ++j)
        {
            pos2.y = 0;
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                // The board sprite is named after its slot number and the panel sprite after the
                // slot + 144.
                string thename = string.Format("{0}", i + (j * 4));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j];
                mahjongtiles[i + (j * 4)] = puzzlePicture;

                thename = string.Format("{0}", i + (j * 4) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j];
                mahjongtilespanel[i + (j * 4)] = puzzlePicture;
            }
            pos2.x += 92;
        }

        pos2.x = -500;
        for (int j = 0; j < 9; ++j)
        {
            pos2.y = -200;
            for (int i = 0; i < 4; ++i)
            {
                // Second block: tiles 36 to 71 take faces 9 to 17, starting at y -200.
                string thename = string.Format("{0}", i + (j * 4) + (36));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 9];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 9];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 9];
                mahjongtiles[i + (j * 4) + 36] = puzzlePicture;

                thename = string.Format("{0}", i + (j * 4) + (36) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 9];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 9];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 9];
                mahjongtilespanel[i + (j * 4) + 36] = puzzlePicture;
            }
            pos2.x += 92;
        }

        pos2.x = -500;
        for (int j = 0; j < 9; ++j)
        {
            pos2.y = -400;
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                // Third block: tiles 72 to 107 take faces 18 to 26, starting at y -400.
                string thename = string.Format("{0}", i + (j * 4) + (72));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 18];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 18];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 18];
                mahjongtiles[i + (j * 4) + 72] = puzzlePicture;

                thename = string.Format("{0}", i + (j * 4) + (72) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 18];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 18];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 18];
                mahjongtilespanel[i + (j * 4) + 72] = puzzlePicture;
            }
            pos2.x += 92;
        }

        pos2.x = 400;
        for (int j = 0; j < 3; ++j)
        {
            pos2.y = 200;
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                // Tiles 108 to 119 take faces 27 to 29.
                string thename = string.Format("{0}", i + (j * 4) + (108));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 27];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 27];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 27];
                mahjongtiles[i + (j * 4) + 108] = puzzlePicture;

                thename = string.Format("{0}", i + (j * 4) + (108) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 27];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 27];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 27];
                mahjongtilespanel[i + (j * 4) + 108] = puzzlePicture;
            }
            pos2.x += 92;
        }

        pos2.x = 400;
        for (int j = 0; j < 4; ++j)
        {
            pos2.y = 0;
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                // Tiles 120 to 135 take faces 30 to 33.
                string thename = string.Format("{0}", i + (j * 4) + (120));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 30];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 30];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 30];
                mahjongtiles[i + (j * 4) + 120] = puzzlePicture;

                thename = string.Format("{0}", i + (j * 4) + (120) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - i);
                pos2.y += 10;
                puzzlePicture.size = mahjongtilesSpritesSize[j + 30];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[j + 30];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[j + 30];
                mahjongtilespanel[i + (j * 4) + 120] = puzzlePicture;
            }
            pos2.x += 92;
        }

        pos2.y = -200;
        // 1 - 4
        for (int j = 0; j < 1; ++j)
        {
            // Tiles 136 to 139 take faces 34 to 37, one each, laid out in a row.
            pos2.x = 400 + j * 10;
            for (int i = 0; i < 4; ++i)
            {
                string thename = string.Format("{0}", i + (j) + (136));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - j);
                pos2.x += 92;
                puzzlePicture.size = mahjongtilesSpritesSize[i + 34];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[i + 34];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[i + 34];
                mahjongtiles[i + (j) + 136] = puzzlePicture;

                thename = string.Format("{0}", i + (j) + (136) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - j);
                pos2.x += 92;
                puzzlePicture.size = mahjongtilesSpritesSize[i + 34];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[i + 34];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[i + 34];
                mahjongtilespanel[i + (j) + 136] = puzzlePicture;
            }
            pos2.y += 10;
        }
        pos2.y = -400;
        // 1 - 4
        for (int j = 0; j < 1; ++j)
        {
            // Tiles 140 to 143 take faces 38 to 41, one each.
            pos2.x = 400 + j * 10;
            for (int i = 0; i < 4; ++i)
            {
                string thename = string.Format("{0}", i + (j) + (140));
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - j);
                pos2.x += 92;
                puzzlePicture.size = mahjongtilesSpritesSize[i + 38];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[i + 38];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[i + 38];
                mahjongtiles[i + (j) + 140] = puzzlePicture;

                thename = string.Format("{0}", i + (j) + (140) + 144);
                puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100 - j);
                pos2.x += 92;
                puzzlePicture.size = mahjongtilesSpritesSize[i + 38];
                puzzlePicture.minUV = mahjongtilesSpritesminUV[i + 38];
                puzzlePicture.maxUV = mahjongtilesSpritesmaxUV[i + 38];
                mahjongtilespanel[i + (j) + 140] = puzzlePicture;
            }
            pos2.y += 10;
        }
        // Restyles from the saved setting, replacing the style-0 UVs set above.
        ChangeMahjongTileStyle(PlayerProgress.GetTileStyle());
    }

    public void CreateShadowSprites(NuiRoot root)
    {
        // 80 shadow sprites that all use one image. They are laid out 10 to a row and hidden;
        // CalculateOnFloorShadows moves and shows them.
        shadows = new SuSprite[80];

        Vector2 pos2 = new Vector2();

        String[] spritenames = new string[]{
        "TileW Shadow B.png"
        };

        Transform mainatlasparent = SpriteExample.instance.TitleSpriteToClone.transform.parent;

        TextureAtlas textureatlas = Example.comp.lisamosaicBlendRenderer.textureAtlas;

        Vector2 min = Vector2.zero;
        Vector2 max = Vector2.one;

        TextureAtlas.SubTexture nuisprite = textureatlas.GetSubTexture(spritenames[0]);
        min = nuisprite.uvMin;
        max = nuisprite.uvMax;
        Vector2 size = new Vector2(nuisprite.frame.width, nuisprite.frame.height);

        Color coloura = Color.white;

        // create puzzle sprites
        pos2.y = 0;
        for (int j = 0; j < 8; ++j)
        {
            pos2.x = -500;
            for (int i = 0; i < 10; ++i)
            {
                string thename = string.Format("{0}", (j * 10) + i);
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100);
                puzzlePicture.size = size;
                puzzlePicture.minUV = min;
                puzzlePicture.maxUV = max;
                puzzlePicture.color = coloura;

                shadows[(j * 10) + i] = puzzlePicture;
                shadows[(j * 10) + i].UpdateMesh();
                shadows[(j * 10) + i].gameObject.SetActive(false);
                pos2.x += 90;
            }
            pos2.y += 125;
        }
    }


    public void CreateHighlightSprites(NuiRoot root)
    {
        // 50 highlight sprites, built the same way as the shadows. The image size is kept in
        // highlightssize for ShowFreeTiles.
        highlights = new SuSprite[50];

        Vector2 pos2 = new Vector2();

        String[] spritenames = new string[]{
        "Tile_Highlight_An.png"
        };

        Transform mainatlasparent = SpriteExample.instance.TitleSpriteToClone.transform.parent;

        TextureAtlas textureatlas = Example.comp.lisamosaicBlendRenderer.textureAtlas;

        Vector2 min = Vector2.zero;
        Vector2 max = Vector2.one;

        TextureAtlas.SubTexture nuisprite = textureatlas.GetSubTexture(spritenames[0]);
        min = nuisprite.uvMin;
        max = nuisprite.uvMax;
        Vector2 size = new Vector2(nuisprite.frame.width, nuisprite.frame.height);
        highlightssize = size;

        Color coloura = Color.white;

        // create puzzle sprites
        pos2.y = 0;
        for (int j = 0; j < 5; ++j)
        {
            pos2.x = -500;
            for (int i = 0; i < 10; ++i)
            {
                string thename = string.Format("{0}", (j * 10) + i);
                SuSprite puzzlePicture = Instantiate(SpriteExample.instance.TitleSpriteToClone);
                puzzlePicture.name = thename;
                puzzlePicture.transform.parent = mainatlasparent;
                puzzlePicture.transform.localPosition = new Vector3(pos2.x, pos2.y, 100);
                puzzlePicture.size = size;
                puzzlePicture.minUV = min;
                puzzlePicture.maxUV = max;
                puzzlePicture.color = coloura;
                highlights[(j * 10) + i] = puzzlePicture;
                highlights[(j * 10) + i].UpdateMesh();
                highlights[(j * 10) + i].gameObject.SetActive(false);
                pos2.x += 90;
            }
            pos2.y += 125;
        }
    }

    public void GetTileTexture(int index, int pieceNum)
    {
        // Gives prize sprite index the face of tile pieceNum, using the same slot-to-face layout
        // as CreateMahjongTiles. The style block starts at 126, the fourth block of 42, or at 168
        // when NumExtraTileSets is above 0. Example: pieceNum 50 lies in 36 to 71, so 50 - 36 = 14
        // and 14 / 4 = 3, giving face 126 + 9 + 3 = 138.
        int start = 9 * 14;

        if (PlayerProgress.NumExtraTileSets > 0)
            start += 14 * 3;

        if (pieceNum < 36)
        {
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum / 4)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum / 4)];
        }
        else if (pieceNum < 36 + 36)
        {
            start += 9;
            pieceNum -= 36;
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum / 4)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum / 4)];
        }
        else if (pieceNum < 36 + 36 + 36)
        {
            start += 18;
            pieceNum -= 36 + 36;
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum / 4)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum / 4)];
        }
        else if (pieceNum < 36 + 36 + 36 + 12)
        {
            start += 27;
            pieceNum -= 36 + 36 + 36;
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum / 4)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum / 4)];
        }
        else if (pieceNum < 36 + 36 + 36 + 12 + 16)
        {
            start += 30;
            pieceNum -= 36 + 36 + 36 + 12;
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum / 4)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum / 4)];
        }
        else if (pieceNum < 36 + 36 + 36 + 12 + 16 + 4)
        {
            start += 34;
            pieceNum -= 36 + 36 + 36 + 12 + 16;
            // The last two bands map one face per piece, matching the four separate faces in each
            // of those groups.
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum)];
        }
        else
        {
            start += 38;
            pieceNum -= 36 + 36 + 36 + 12 + 16 + 4;
            mahjongprizetiles[index].minUV = mahjongtilesSpritesminUV[start + (pieceNum)];
            mahjongprizetiles[index].maxUV = mahjongtilesSpritesmaxUV[start + (pieceNum)];
        }
    }

    public void ChangeMahjongTileStyle(int stylenum)
    {
        // Points every board tile at the faces of style stylenum, which start at stylenum * 42,
        // using the same slot-to-face layout as CreateMahjongTiles. Example with style 2: tiles 0
        // to 3 take face 84, and tiles 136 to 139 take faces 118 to 121.
        int start = stylenum * 14 * 3;
        for (int j = 0; j < 9; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j * 4)].minUV = mahjongtilesSpritesminUV[start + j];
                mahjongtiles[i + (j * 4)].maxUV = mahjongtilesSpritesmaxUV[start + j];
            }
        }
        for (int j = 0; j < 9; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j * 4) + 36].minUV = mahjongtilesSpritesminUV[start + j + 9];
                mahjongtiles[i + (j * 4) + 36].maxUV = mahjongtilesSpritesmaxUV[start + j + 9];
            }
        }
        for (int j = 0; j < 9; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j * 4) + 72].minUV = mahjongtilesSpritesminUV[start + j + 18];
                mahjongtiles[i + (j * 4) + 72].maxUV = mahjongtilesSpritesmaxUV[start + j + 18];
            }
        }
        for (int j = 0; j < 3; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j * 4) + 108].minUV = mahjongtilesSpritesminUV[start + j + 27];
                mahjongtiles[i + (j * 4) + 108].maxUV = mahjongtilesSpritesmaxUV[start + j + 27];
            }
        }
        for (int j = 0; j < 4; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j * 4) + 120].minUV = mahjongtilesSpritesminUV[start + j + 30];
                mahjongtiles[i + (j * 4) + 120].maxUV = mahjongtilesSpritesmaxUV[start + j + 30];
            }
        }
        for (int j = 0; j < 1; ++j)
        {
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j) + 136].minUV = mahjongtilesSpritesminUV[start + i + 34];
                mahjongtiles[i + (j) + 136].maxUV = mahjongtilesSpritesmaxUV[start + i + 34];
            }
        }
        for (int j = 0; j < 1; ++j)
        {
            for (int i = 0; i < 4; ++i)
            {
                mahjongtiles[i + (j) + 140].minUV = mahjongtilesSpritesminUV[start + i + 38];
                mahjongtiles[i + (j) + 140].maxUV = mahjongtilesSpritesmaxUV[start + i + 38];
            }
        }
        // The new UVs are pushed to the meshes of all 144 tiles.
        for (int i = 0; i < 144; ++i)
        {
            mahjongtiles[i].UpdateMeshUVs();
        }
    }

    public void ChangeMahjongTileStylePanel(int stylenum)
    {
        // Same mapping as ChangeMahjongTileStyle, applied to the panel sprites.
        int start = stylenum * 14 * 3;
        for (int j = 0; j < 9; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j * 4)].minUV = mahjongtilesSpritesminUV[start + j];
                mahjongtilespanel[i + (j * 4)].maxUV = mahjongtilesSpritesmaxUV[start + j];
            }
        }
        for (int j = 0; j < 9; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j * 4) + 36].minUV = mahjongtilesSpritesminUV[start + j + 9];
                mahjongtilespanel[i + (j * 4) + 36].maxUV = mahjongtilesSpritesmaxUV[start + j + 9];
            }
        }
        for (int j = 0; j < 9; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j * 4) + 72].minUV = mahjongtilesSpritesminUV[start + j + 18];
                mahjongtilespanel[i + (j * 4) + 72].maxUV = mahjongtilesSpritesmaxUV[start + j + 18];
            }
        }
        for (int j = 0; j < 3; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j * 4) + 108].minUV = mahjongtilesSpritesminUV[start + j + 27];
                mahjongtilespanel[i + (j * 4) + 108].maxUV = mahjongtilesSpritesmaxUV[start + j + 27];
            }
        }
        for (int j = 0; j < 4; ++j)
        {
            // 1 - 4
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j * 4) + 120].minUV = mahjongtilesSpritesminUV[start + j + 30];
                mahjongtilespanel[i + (j * 4) + 120].maxUV = mahjongtilesSpritesmaxUV[start + j + 30];
            }
        }
        for (int j = 0; j < 1; ++j)
        {
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j) + 136].minUV = mahjongtilesSpritesminUV[start + i + 34];
                mahjongtilespanel[i + (j) + 136].maxUV = mahjongtilesSpritesmaxUV[start + i + 34];
            }
        }
        for (int j = 0; j < 1; ++j)
        {
            for (int i = 0; i < 4; ++i)
            {
                mahjongtilespanel[i + (j) + 140].minUV = mahjongtilesSpritesminUV[start + i + 38];
                mahjongtilespanel[i + (j) + 140].maxUV = mahjongtilesSpritesmaxUV[start + i + 38];
            }
        }
        for (int i = 0; i < 144; ++i)
        {
            mahjongtilespanel[i].UpdateMeshUVs();
        }
    }


    public void SwitchAllMahjongTilesOnOff(bool onoroff)
    {
        // Shows or hides the sprites of the puzzle's tiles; slots past the puzzle's tile count are
        // always hidden. Hiding also turns off all highlights and shadows.
        int numtilesinboard = TextDataCreator.comp.getNumTilesInPuzzle(Grid.comp.puzzledoing);
        for (int i = 0; i < numtilesinboard; ++i)
        {
            mahjongtiles[i].gameObject.SetActive(onoroff);
        }
        for (int i = numtilesinboard; i < 144; ++i)
        {
            mahjongtiles[i].gameObject.SetActive(false);
        }

        if (onoroff == false)
        {
            for (int i = 0; i < 50; ++i)
            {
                highlights[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < 80; ++i)
            {
                shadows[i].gameObject.SetActive(false);
            }
        }
    }

    public int getNextChallengeBoardDifficulty()
    {
        // work which one to get from days
        int day_level = PlayerProgress.GetChallengeNumGames();
        // Picks a random board for the next daily challenge. The difficulty comes from
        // challengeDifficultyList at index 0 + 1 + ... + (games - 1) plus games beaten, and past
        // the end of the list it is 2. Example: game 3 with 1 beaten reads index 0 + 1 + 2 + 1 =
        // 4, which gives difficulty 1. Boards 0 to 399 are drawn until one has that difficulty and
        // is not in the played history.
        int psum = 0;
        for (int i = 0; i < day_level; ++i)
        {
            psum += i;
        }
        int difficulty = 2;
        psum += PlayerProgress.GetChallengeNumGamesBeaten();
        if (psum < challengeDifficultyList.Length)
            difficulty = challengeDifficultyList[psum];

        bool gotaboard = false;
        int boardnum = 0;
        int safety = 0;
        int prev = -2;
        while (gotaboard == false)
        {
            boardnum = UnityEngine.Random.Range(0, 400);
            int boarddifficulty = TextDataCreator.comp.getDifficulty(boardnum);
            if (difficulty == boarddifficulty)
            {
                // After 50 boards of the right difficulty have been drawn, the next one of that
                // difficulty is taken even if it has already been played.
                if (safety == 50)
                {
                    if(prev != boardnum)
                        gotaboard = true;
                }

                // if board difficult enough, check if history of this one exists
                bool alreadyplayed = false;
                // The history ends at its first -1 and is read for at most 50 entries.
                for (int i = 0; i < 50; ++i)
                {
                    if (PlayerProgress.challengeBoardsPlayed[i] == -1)
                        break;
                    if (PlayerProgress.challengeBoardsPlayed[i] == boardnum || prev == boardnum)
                    {
                        alreadyplayed = true;
                        break;
                    }
                }
                if (alreadyplayed == false)
                {
                    gotaboard = true;
                }
                safety = safety + 1;
            }
        }
        return boardnum;
    }

    public void CreateMainMenu(NuiControlRenderer fontRenderer, NuiRoot root)
    {
        // Builds the start menu: the challenge button with its two labels, the play button with
        // its label, and a full-screen fade picture. Each button handler prepares the game state
        // and starts a fade, and processFade completes the switch.
        mainmenuContainer = NuiContainer.Create("mainmenuContainer", new Vector2(0f, 0f));
        mainmenuContainer.parent = root;
        int renderlayers;
        Color redtextcol;

        Color allcol = Color.gray;
        allcol.a = 0.7f;
        Color aModalCol = Color.gray;
        aModalCol.a = 0.5f;
        Grid.SetupColourSwatches();
        redtextcol = Grid.hudtextcol;

        renderlayers = 8 + 1;

        float startat = 0f;
        float startbutat = -100;

        challengeMenuButton = NuiButton.Create("mainmenubutton", Example.comp.mainBlendRenderer, new Vector2(startat, startbutat),
            "Button_Play_An.png", "Button_Play_Ap.png", "Button_Play_An.png", renderlayers);
        challengeMenuButton.scale = new Vector2(1.4f, 1.4f);
        Color lockedcol = Color.grey;
        lockedcol.a = 0.5f;
        // The locked challenge button shows grey at half alpha.
        challengeMenuButton.lockedColour = lockedcol;
        challengeMenuButton.parent = mainmenuContainer;
        // Challenge handler: resets today's wins, shows the games count, locks the progress
        // button, and picks a board and records it as played. It then sets the grid position from
        // the board number, 25 boards per row, and starts the fade to CHALLENGE. Example: board
        // 137 gives a gridX of 12 and a gridY of 5.
        challengeMenuButton.onTouchEnded += (a, b) =>
        {
            Grid.comp.AdjustVisualStyle();

            PlayerProgress.SetChallengeNumGamesBeaten(0);
            int numgames = PlayerProgress.GetChallengeNumGames();
            Grid.comp.challengegamesplayed.hiddenRecursive = false;
            Grid.comp.challengenumgamesNum.text = string.Empty + numgames;
            if (numgames == 1)
            {
                Grid.comp.challengenumgamesText.text = TextHandler.GetString("gameleftMess");
            }
            else
            {
                Grid.comp.challengenumgamesText.text = TextHandler.GetString("gamesleftMess");
            }
            Grid.comp.progressbutton.lockedRecursive = true;
            Info.comp.progressText.hiddenRecursive = true;

            int challengeBoardNum;
            challengeBoardNum = getNextChallengeBoardDifficulty();
            PlayerProgress.SetChallengeBoardPlayed(challengeBoardNum);

            Grid.comp.validGrids[0] = challengeBoardNum;
            Grid.comp.gridX = challengeBoardNum % 25;
            Grid.comp.gridY = challengeBoardNum / 25;

            Grid.comp.mapzoomModeAim = 0f;
            Grid.comp.mapzoomModeTimer = 5f;
            Grid.comp.updateValidGrids();
            Info.comp.UpDateProgressText();
            Titles.comp.updateGridTitles();
            Grid.comp.SwitchOffMapSprites();

            // trigger the run up...
            fadeDir = 1f;
            // A fade target of 1, starting from 0, makes processFade run the screen switch.
            fadeVal = 0f;

            Example.newGameStatus = (int)Example.newgamestatus.CHALLENGE;
        };
        challengeLabel = NuiText.Create("challengelabel", fontRenderer, new Vector2(0f, 67f), TextHandler.GetString("challengeMess"), 0.85f,
            redtextcol, renderlayers - 1);
        // The labels are children of the button, so they move and lock with it.
        challengeLabel.parent = challengeMenuButton;

        challengeTimeLabel = NuiText.Create("challengetimelabel", fontRenderer, new Vector2(0f, -10f), "", 0.425f,
            redtextcol, renderlayers - 1);
        challengeTimeLabel.parent = challengeMenuButton;

        // Hidden below the section threshold. Update and setStartMenuItemsHidden may change this
        // later.
        if (PlayerProgress.GetNumberOfSectionsCompleted() < PlayerProgress.GetChallengeThreshold())
        {
            challengeMenuButton.hiddenRecursive = true;
        }

        mainMenuButton = NuiButton.Create("mainmenubutton", Example.comp.mainBlendRenderer, new Vector2(startat, startbutat),
            "Button_Play_An.png", "Button_Play_Ap.png", renderlayers);
        mainMenuButton.scale = new Vector2(1.4f, 1.4f);
        mainMenuButton.parent = mainmenuContainer;
        // Play handler: leaves challenge mode, restores the progress display and starts from the
        // first puzzle's grid, encoded as y * 25 + x like the challenge boards.
        mainMenuButton.onTouchEnded += (a, b) =>
        {
            Popup2.comp.playingChallengeStatus = 0;
            Grid.comp.challengegamesplayed.hiddenRecursive = true;
            Grid.comp.progressbutton.lockedRecursive = false;
            Info.comp.progressText.hiddenRecursive = false;
            Grid.comp.AdjustVisualStyle();

            // setup to always begin on the same grid
            Grid.comp.gridX = PlayerProgress.firstpuzzleX;
            Grid.comp.gridY = PlayerProgress.firstpuzzleY;
            int firstx = PlayerProgress.firstpuzzleX, firsty = PlayerProgress.firstpuzzleY;

            Grid.comp.validGrids[0] = firsty * 25 + firstx;
            Grid.comp.mapzoomModeAim = 0f;
            Grid.comp.mapzoomModeTimer = 5f;
            Grid.comp.updateValidGrids();
            Info.comp.UpDateProgressText();
            Titles.comp.updateGridTitles();
            Grid.comp.SwitchOffMapSprites();

            // chartboost bootup - only once, if no adverts, if conditions are met, if the cache is ready, if past 1st game
            if (PlayerProgress.GetChartBoostOnBootup() == 1 && shownbootupCB == false
                    && PlayerProgress.GetNoAdverts() == 0 && Grid.rateThisAppFlag == false
                    && Example.comp.CBMainInterstitialStatus == Example.CBStatus.CB_CACHE_READY
                    && PlayerProgress.GetNumberOfSectionsStarted() > 1)
            {
                // The interstitial popup is queued only when an ad is available. Otherwise caching
                // starts, so a later press can show one.
                if (InterstitialCascade.instance.IsAnInterstitialAdAvailable() == true)
                {
                    Popup.comp.QueueAPopup(Popup.popupid.SHOWING_CHARTBOOST);
                    shownbootupCB = true;
                }
                else
                {
                    Example.comp.startCBMainInterstitialCache();
                }
            }

            // trigger the run up...
            fadeDir = 1f;
            fadeVal = 0f;

            // A player who has not beaten the first puzzle goes straight to play. Others go to the
            // map, with view mode 1 and the map icons shown.
            if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
            {
                Example.newGameStatus = (int)Example.newgamestatus.PLAY;
            }
            else
            {
                Example.newGameStatus = (int)Example.newgamestatus.MAP;
                Grid.comp.viewMode = 1f;
                Grid.comp.viewModeAim = 1f;
                Grid.comp.viewModeChangedFlag = true;
                comp.SetpuzzleMapContainerHiddenRecursive(false);
                Grid.comp.SetgridContainerHiddenRecursive(true);
                Grid.comp.navButtonsContainer.hiddenRecursive = true;


                comp.puzzleBackgroundContainer.hiddenRecursive = true;

                Grid.comp.SetMapMode();

                SetpuzzleMapContainerHiddenRecursive(false);

                // The sale text shows when coins or tokens are on sale or on special offer.
                bool saleoroffer = false;
                if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
                {
                    saleoroffer = true;
                }
                if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
                {
                    saleoroffer = true;
                }
                if (saleoroffer == true)
                {
                    Info.comp.salepauseButtonText.hiddenRecursive = false;
                }
                else
                {
                    Info.comp.salepauseButtonText.hiddenRecursive = true;
                }

            }
            Sfx.instance.Play("select");
            Grid.comp.SwitchOffMapSprites();
        };
        renderlayers = 8;
        float textsize = 1.0f;

        mainMenuLabel = NuiText.Create("mainmenulabel", fontRenderer, new Vector2(0f, 52f), TextHandler.GetString("playMess"), textsize,
            redtextcol, renderlayers);
        mainMenuLabel.parent = mainMenuButton;


        // Both buttons start visible, subject to the challenge test.
        setStartMenuItemsHidden(false);

        //fade bit
        Color fadecol = Color.blue;
        // The overlay starts hidden and transparent; processFade sets its colour, including alpha.
        fadecol.a = 0;
        fadebackground = NuiPicture.Create("mainmenubackground", Example.comp.fadeBlendRenderer, new Vector2(0f, 0f), null, 1f);
        fadebackground.parent = root;
        fadebackground.size = new Vector2(2000f, 1200f);
        fadebackground.colour = fadecol;
        fadebackground.hidden = true;
    }

    public void setStartMenuItemsHidden(bool state)
    {
        // The play button follows state. The challenge button is forced hidden below the section
        // threshold or when NumExtraTileSets is 2, matching Update's layout test.
        mainMenuButton.hiddenRecursive = state;
        if (PlayerProgress.GetNumberOfSectionsCompleted() < PlayerProgress.GetChallengeThreshold() || PlayerProgress.NumExtraTileSets == 2)
        {
            challengeMenuButton.hiddenRecursive = true;
        }
        else
        {
            challengeMenuButton.hiddenRecursive = state;
        }
    }

    public void setupStartMenu()
    {
        // Returns to the start screen. The logo goes to y 750, the social logos to -1920 and the
        // background brightness back to 0. While the status is OFF, Update moves these widgets to
        // their menu places from the next frame on. Game controls are locked or hidden.
        setStartMenuItemsHidden(false);

        Grid.SetupColourSwatches();

        Grid.comp.logo.localPositionY = 750;
        Grid.comp.logo.hiddenRecursive = false;
        backcolour = 0f;

        Grid.comp.logoFacebook.localPositionY = -1920;
        Grid.comp.logoTwitter.localPositionY = -1920;
        Grid.comp.logoFacebook.hiddenRecursive = false;
        Grid.comp.logoTwitter.hiddenRecursive = false;

        Grid.comp.likethistrythese.hiddenRecursive  = false;
        Grid.comp.PromoWBWS.hiddenRecursive = false;
        Grid.comp.PromoWBCW.hiddenRecursive = false;
        Grid.comp.PromoWBSD.hiddenRecursive = false;
        Grid.comp.PromoWBJS.hiddenRecursive = false;
        Grid.comp.PromoWBPC.hiddenRecursive = false;
        Grid.comp.PromoOCCW.hiddenRecursive = false;
        Grid.comp.PromoWBST.hiddenRecursive = true;
        // PromoWBST shows only when the config value ShowSolitairePromo is 1.
        if (ConfigHandler.GetInt("ShowSolitairePromo") == 1)
            Grid.comp.PromoWBST.hiddenRecursive = false;

        if (PlayerProgress.Getlikedonfacebook())
        {
            Grid.comp.logoFacebook.hiddenRecursive = true;
        }
        if (PlayerProgress.Getfollowedontwitter())
        {
            Grid.comp.logoTwitter.hiddenRecursive = true;
        }

        Info.comp.tophudonoffaim = 0f;


        comp.SetpuzzleMapContainerHiddenRecursive(true);
        comp.puzzleBackgroundContainer.hiddenRecursive = true;
        Titles.comp.setPuzzleTitleViewable(true);

        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = true;
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
        Grid.comp.SetgridContainerHiddenRecursive(true);
        Grid.comp.gridtouch.hiddenRecursive = true;
        Titles.comp.SwitchOffAnswerTiles();
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
    }

    public void setupGame()
    {
        // Game screen: map icons and the background container are shown and the controls unlocked.
        // The nav buttons show only once the first new puzzles are open, and updateTimeFlag is
        // set.
        comp.SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        comp.puzzleBackgroundContainer.hiddenRecursive = false;

        Info.comp.topTouchButtonsContainer.lockedRecursive = false;
        Info.comp.pauseButton.lockedRecursive = false;

        if (PlayerProgress.AreFirstNewPuzzlesOpen())
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = false;
        }
        else
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = true;
        }
        Grid.comp.SetgridContainerHiddenRecursive(false);
        Grid.comp.gridtouch.hiddenRecursive = false;
        Titles.comp.updateGridTitles();

        Example.comp.updateTimeFlag = true;
    }

    public void setupMapSelection()
    {
        // Map screen for normal play: map view, touch enabled, menu buttons hidden, and the grid
        // reset to the first puzzle.
        comp.SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        comp.puzzleBackgroundContainer.hiddenRecursive = false;
        Grid.comp.setViewMode(1f, 1f);
        Grid.comp.gridtouch.hiddenRecursive = false;

        setStartMenuItemsHidden(true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = false;

        Grid.comp.gridX = PlayerProgress.firstpuzzleX;
        Grid.comp.gridY = PlayerProgress.firstpuzzleY;
        Grid.comp.updateValidGrids();
        Titles.comp.updateGridTitles();
    }

    public void setupMapSelectionChallenge()
    {
        // Challenge version of the map screen; it keeps the gridX and gridY that the challenge
        // handler set.
        comp.SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        comp.puzzleBackgroundContainer.hiddenRecursive = false;
        Grid.comp.setViewMode(1f, 1f);
        Grid.comp.gridtouch.hiddenRecursive = false;

        setStartMenuItemsHidden(true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = false;

        Grid.comp.updateValidGrids();
        Titles.comp.updateGridTitles();
    }

    public void processFade()
    {
        // Runs the screen-change fade. While a popup shows (other than in PRESTART or the
        // themed-section popup), the overlay is held at 0.6 black and nothing else happens. When
        // fadeVal is below fadeDir, the new screen for newGameStatus is set up, gameStatus takes
        // that value and it is pushed onto the menu history. When fadeVal is above fadeDir, it
        // falls 2.5 a second until it reaches the target, and the overlay then hides.
        Color fadecol = Color.black;

        if (Popup.comp.doingPopup == true && Popup.comp.popupStatus != Popup.popupstatus.PRESTART &&
                Popup.comp.popupID != Popup.popupid.THEMED_SECTION_BEATEN)
        {
            fadecol.a = 0.6f;	// here by as popups not in NUI dont pause game NUI controls when they animate as they are real time, which is not good for a pop up
            fadebackground.colour = fadecol;
            fadebackground.hidden = false;
            return;
        }

        if (fadeVal < fadeDir)
        {
            if (fadeDir == 2f)
            {
                fadeVal = 2f;
            }
            else
            {
                fadebackground.hidden = false;
                fadeVal += Time.deltaTime * 2.5f;
            }
            fadeVal = fadeDir;
            fadebackground.hidden = true;
            if (fadeVal >= fadeDir)
            {
                // A target of 2 resets both values. With menuFromPopup set, the pause popup is
                // restarted over a 0.75 black overlay.
                if (fadeVal == 2f && fadeDir == 2f)
                {
                    fadeVal = 0f;
                    fadeDir = 0f;
                    fadebackground.hidden = true;

                    if (Popup.comp.menuFromPopup == true)
                    {
                        Popup.comp.doingPopup = true;
                        Popup.comp.popupStatus = Popup.popupstatus.START;
                        Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
                        fadecol.a = 0.75f;
                        fadebackground.colour = fadecol;
                        fadebackground.hidden = false;
                    }
                }
                else
                {
                    // Normal arrival: the top HUD is aimed on and both values reset to 0.
                    Grid.SetupColourSwatches();

                    Info.comp.tophudonoffaim = 1f;
                    fadeVal = 1f;
                    fadeDir = 0f;

                    fadeVal = 0f;
                    fadeDir = 0f;
                }

                switch (Example.newGameStatus)
                {
                    case (int)Example.newgamestatus.OFF:
                        {
                            comp.setupStartMenu();
                        }
                        break;
                    case (int)Example.newgamestatus.MAP:
                        {
                            // MAP hides the logos, promos and sign-in buttons before setting up
                            // the map screen.
                            Grid.comp.logo.hidden = true;
                            Grid.comp.logoFacebook.hiddenRecursive = true;
                            Grid.comp.logoTwitter.hiddenRecursive = true;

                            Grid.comp.likethistrythese.hiddenRecursive = true;
                            Grid.comp.PromoWBWS.hiddenRecursive = true;
                            Grid.comp.PromoWBCW.hiddenRecursive = true;
                            Grid.comp.PromoWBSD.hiddenRecursive = true;
                            Grid.comp.PromoWBJS.hiddenRecursive = true;
                            Grid.comp.PromoWBPC.hiddenRecursive = true;
                            Grid.comp.PromoOCCW.hiddenRecursive = true;
                            Grid.comp.PromoWBST.hiddenRecursive = true;

                            Grid.comp.googleSignIn.hiddenRecursive = true;
                            Grid.comp.googleAchievements.hiddenRecursive = true;
                            comp.setupMapSelection();
                        }
                        break;
                    case (int)Example.newgamestatus.CHALLENGE:
                        {
                            Grid.comp.logo.hidden = true;
                            Grid.comp.logoFacebook.hiddenRecursive = true;
                            Grid.comp.logoTwitter.hiddenRecursive = true;

                            Grid.comp.likethistrythese.hiddenRecursive = true;
                            Grid.comp.PromoWBWS.hiddenRecursive = true;
                            Grid.comp.PromoWBCW.hiddenRecursive = true;
                            Grid.comp.PromoWBSD.hiddenRecursive = true;
                            Grid.comp.PromoWBJS.hiddenRecursive = true;
                            Grid.comp.PromoWBPC.hiddenRecursive = true;
                            Grid.comp.PromoOCCW.hiddenRecursive = true;
                            Grid.comp.PromoWBST.hiddenRecursive = true;

                            Grid.comp.googleSignIn.hiddenRecursive = true;
                            Grid.comp.googleAchievements.hiddenRecursive = true;
                            // Challenge sets up its own map screen and puzzle mode, grants the
                            // daily rewards and queues the start popup.
                            comp.setupMapSelectionChallenge();
                            Grid.comp.SetPuzzleModeChallenge();
                            Example.newGameStatus = (int)Example.newgamestatus.PLAY;		// so the next one will be map selection
                            Example.comp.DealWithGivingDailyRewards();

                            Popup.comp.QueueAPopup(Popup.popupid.CHALLENGE_BEGIN);
                        }
                        break;
                    case (int)Example.newgamestatus.PLAY:
                        // If the first puzzle is not beaten, this sets up map selection plus
                        // puzzle mode. Otherwise it sets up the game screen, clearing
                        // menuFromPopup and updateTimeFlag when returning from a popup.
                        if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
                        {
                            Grid.comp.logo.hidden = true;
                            Grid.comp.logoFacebook.hiddenRecursive = true;
                            Grid.comp.logoTwitter.hiddenRecursive = true;

                            Grid.comp.likethistrythese.hiddenRecursive = true;
                            Grid.comp.PromoWBWS.hiddenRecursive = true;
                            Grid.comp.PromoWBCW.hiddenRecursive = true;
                            Grid.comp.PromoWBSD.hiddenRecursive = true;
                            Grid.comp.PromoWBJS.hiddenRecursive = true;
                            Grid.comp.PromoWBPC.hiddenRecursive = true;
                            Grid.comp.PromoOCCW.hiddenRecursive = true;
                            Grid.comp.PromoWBST.hiddenRecursive = true;

                            comp.setupMapSelection();
                            Grid.comp.SetPuzzleMode();
                        }
                        else
                        {
                            comp.setupGame();
                            if (Popup.comp.menuFromPopup == true)
                            {
                                Popup.comp.menuFromPopup = false;
                                Example.comp.updateTimeFlag = false;
                            }
                        }
                        Grid.comp.googleSignIn.hiddenRecursive = true;
                        Grid.comp.googleAchievements.hiddenRecursive = true;
                        break;
                }

                // menuArrayIndex is advanced before the store, so each switch adds one entry to
                // the history.
                Example.gameStatus = Example.newGameStatus;

                ++Example.comp.menuArrayIndex;
                Example.comp.menuArray[Example.comp.menuArrayIndex] = Example.newGameStatus;
            }
        }
        else
        {
            // Falling at 2.5 a second, a fade from 1 to 0 takes 0.4 seconds.
            fadeVal -= Time.deltaTime * 2.5f;
            if (fadeVal <= fadeDir)
            {
                fadeVal = 0f;
                fadeDir = 0f;
                fadebackground.hidden = true;
            }
        }

        // The overlay's alpha follows fadeVal.
        fadecol.a = fadeVal;
        fadebackground.colour = fadecol;
    }

    /// <summary>
    /// Shows the map icons when hidden is false.
    /// </summary>
    public void SetpuzzleMapContainerHiddenRecursive(bool hidden)
    {
        // Passing false shows the icons and true hides them; either way the GameObjects of all 400
        // icons are switched.
        bool onoroff = false;
        if (hidden == false)
            onoroff = true;

        for (int i = 0; i < 400; ++i)
        {
            puzzleMapIconSprites[i].gameObject.SetActive(onoroff);
        }
    }

    public string makeatimestring(int totalTime, int index)
    {
        // Formats a count of seconds as hours, minutes and seconds with localised words. A day
        // count goes in front only from 24 hours. An index of 0 ends with the remaining word, 1
        // ends without it, and any other value stops after the seconds number. Example: 5385
        // becomes 1 hour, 29 minutes and 45 seconds.
        int numberofdays = 0;
        int displayHours = totalTime / (60 * 60);
        int displayMins = (totalTime % (60 * 60)) / 60;
        // (totalTime % 3600) % 60 is the same as totalTime % 60.
        int displaySec = (totalTime % (60 * 60)) % 60;
        if (displayHours >= 24)
        {
            numberofdays = displayHours / 24;
            displayHours = displayHours % 24;
        }
        string hrStr = "" + displayHours;
        string minStr = "" + displayMins;
        string secStr = "" + displaySec;
        string tempString = string.Empty;
        if (numberofdays == 1)
            tempString += "" + numberofdays + " " + TextHandler.GetString("dayMess");
        if (numberofdays > 1)
            tempString += "" + numberofdays + " " + TextHandler.GetString("daysMess");
        tempString += hrStr;
        // The singular word is used only for exactly 1.
        if (displayHours == 1)
            tempString += " " + TextHandler.GetString("hourMess") + ", ";
        else
            tempString += " " + TextHandler.GetString("hoursMess") + ", ";

        tempString += minStr;
        if (displayMins == 1)
            tempString += " " + TextHandler.GetString("minuteMess") + " ";
        else
            tempString += " " + TextHandler.GetString("minutesMess") + " ";
        tempString += secStr;
        if (index == 0)
        {
            if (displaySec == 1)
                tempString += " " + TextHandler.GetString("secondMess") + " " + TextHandler.GetString("remainingMess");
            else
                tempString += " " + TextHandler.GetString("secondsMess") + " " + TextHandler.GetString("remainingMess");
        }
        if (index == 1)
        {
            if (displaySec == 1)
                tempString += " " + TextHandler.GetString("secondMess");
            else
                tempString += " " + TextHandler.GetString("secondsMess");
        }

        return tempString;
    }
}
