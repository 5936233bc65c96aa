/*
 * Holds the popup widget references and handles their button presses for the game's menus and
 * shop. The one Popup is reachable through the static comp, which Awake sets. Screen navigation
 * works as a stack: popupMenuArray holds the screen ids and popupMenuArrayIndex marks the top.
 * Handlers push with ++ and then write, or pop with -- and then read, and set popupStatus to
 * GOTO_MENU or DISMISS_POPUP instead of drawing the screen themselves. Purchases record the chosen
 * pack, reset Example.comp.requestPurchaseOK, push a processing screen and then ask the store for
 * the product id. Start subscribes to FAARewards.onRewardGiven and OnDestroy unsubscribes, so the
 * handler lives exactly as long as this component.
 */
using UnityEngine;
using GameAnalyticsSDK;
using Facebook.Unity;
using TapjoyUnity;

public partial class Popup : MonoBehaviour
{
    private bool offerrewardedadbonus = false;
    private bool fromstorebutton = false;
    private float jigglecount = 0.0f;
    private float rewardjigglestatus = 0.0f;
    private int giftboxtokensreward = 0;
    private int giftboxcoinsreward = 0;
    private float rattlecount = 0.0f;
    private float helppolldelay = 0.0f;
    public NuiPicture popuphelpexclamation = null;

    public int currentAchievement = 0;
    public int oldpuzzlestate = 0;

    public NuiContainer questprogressContainer = null;
    public bool doingQuestPopup = false;
    public float doingQuestPopupTime = 0.0f;
    public NuiPicture questprogressbackground = null;
    public NuiFlowingText questprogresstext0 = null;
    public NuiFlowingText questprogresstext1 = null;

    public NuiPicture popupbackground = null;
    public NuiPicture popupminibackground = null;
    public NuiPicture specialbackground = null;
    public NuiContainer popupContainer = null;
    /// <summary>
    /// Ten shared buttons reused by many screens; TurnOffEverything unlocks all of them and
    /// restores the look of button 0 before each screen sets its own.
    /// </summary>
    public NuiButton[] popupButton = new NuiButton[10];
    public NuiFlowingText popuptext1 = null;
    public NuiFlowingText popuptext2 = null;
    public NuiFlowingText popuptext3 = null;
    public NuiFlowingText popuptext4 = null;
    public NuiFlowingText popuptext5 = null;
    public NuiFlowingText popuptext6 = null;
    public NuiFlowingText popuptext7 = null;
    public NuiFlowingText popuptext8 = null;
    public NuiFlowingText[] popupLabel = new NuiFlowingText[10];
    public NuiFlowingText[] popupLabel2 = new NuiFlowingText[10];
    public NuiButton[] circleButton = new NuiButton[3];
    public NuiButton coinsButton = null;
    public NuiButton tokensButton = null;
    public NuiFlowingText coinsbuttonLabel = null;
    public NuiFlowingText tokensbuttonLabel = null;
    public NuiButton iosAchievement = null;
    // pause icons
    public NuiPicture PauseIconStore = null;
    public NuiPicture PauseIconProgress = null;
    public NuiPicture PauseIconDailyRewards = null;

    public NuiButton freetokensButton = null;
    public NuiText freetokensText = null;
    public NuiButton watchadvertButton = null;
    public NuiFlowingText watchadvertText = null;
    public NuiPicture noadvertsPicture = null;
    public NuiText noadvertsText = null;

    public NuiPicture rewardwatchAdBarPicture = null;
    public NuiButton rewardwatchadvertButton = null;
    public NuiFlowingText rewardwatchadvertText = null;

    public NuiPicture TreasureBoxBubble = null;
    public NuiText TreasureBoxBubbleText1 = null;
    public NuiText TreasureBoxBubbleText2 = null;
    public NuiMultiPicture TreasureChestPicture = null;
    public NuiPicture CreativeUK = null;
    public NuiText popupTitle = null;
    public NuiButton xButton = null;
    public NuiButton backButton = null;

    public NuiButton faceBookButton = null;
    public NuiText faceBookButtonText = null;
    public NuiPicture faceBookButtonPicture = null;

    public NuiButton twitterButton = null;
    public NuiText twitterButtonText = null;
    public NuiPicture twitterButtonPicture = null;

    public NuiMultiPicture[] priceLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] priceLabelText = new NuiFlowingText[5];
    public NuiMultiPicture[] saleLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] saleLabelText = new NuiFlowingText[5];
    public NuiContainer[] storeboxbuttoncontainer = new NuiContainer[4];
    public NuiButton[] tokenstoreboxButton = new NuiButton[4];
    public NuiButton[] coinstoreboxButton = new NuiButton[4];
    public NuiPicture[] storebuybuttonPicture = new NuiPicture[4];
    public NuiFlowingText[] storebuybuttonText = new NuiFlowingText[4];
    public NuiFlowingText[] storeboxtitleText = new NuiFlowingText[4];

    public NuiFlowingText[] storeboxline1Text = new NuiFlowingText[4];
    public NuiFlowingText[] storeboxline2Text = new NuiFlowingText[4];

    public NuiPicture[] strikethrough = new NuiPicture[4];
    public NuiPicture[] strikethrough2 = new NuiPicture[4];

    public bool doingPopup = false;
    public popupstatus popupStatus = popupstatus.PRESTART;
    public float popupDelayTimer = 0.0f;

    /// <summary>
    /// processXButtonPress sets this to 255 when the popup is closed with X.
    /// </summary>
    public int buttonPress;
    public bool menuFromPopup = false;
    /// <summary>
    /// The screen currently shown; the X and page button handlers switch on it, so the same button
    /// acts differently per screen.
    /// </summary>
    public popupid popupID = popupid.NONE;

    /// <summary>
    /// Returns the instance stored in Awake; it is null until that Awake has run.
    /// </summary>
    public static Popup comp
    {
        get { return m_component; }
    }


    /// <summary>
    /// These four values are what disabledButtonsArray records and what restoreDisabledButtons
    /// switches on to pick the widget group to re-enable.
    /// </summary>
    public const int TOP_BUTTONS_DISABLED = 0;
    public const int NAV_BUTTONS_DISABLED = 1;
    public const int GRID_DISABLED = 2;
    public const int NAMEMODE_DISABLED = 3;

    /// <summary>
    /// Up to 50 recorded groups; only entries below disabledButtonsArrayIndex are read, and a group
    /// recorded twice is simply re-enabled twice.
    /// </summary>
    public int[] disabledButtonsArray = new int[50];
    public int disabledButtonsArrayIndex = 0;
    /// <summary>
    /// Set by processXButtonPress: true on dismiss unless the grid view is the map view, and always
    /// false when a challenge start is closed.
    /// </summary>
    public bool restartTimerFlag = false;


    public bool disableBackButton = false;
    public bool disableXButton = false;

    public NuiButton quest1background = null;
    public NuiButton quest2background = null;
    public NuiButton quest3background = null;
    public NuiFlowingText quest1Label = null;
    public NuiFlowingText quest2Label = null;
    public NuiFlowingText quest3Label = null;
    public NuiFlowingText quest1Label2 = null;
    public NuiFlowingText quest2Label2 = null;
    public NuiFlowingText quest3Label2 = null;
    public NuiContainer questMenuItemContainer = null;

    public NuiFlowingText secretmessageLabel = null;
    public NuiContainer secretmessageMenuItemContainer = null;

    public NuiText[] statsLabel = new NuiText[9];
    public NuiText[] statsDataLabel = new NuiText[9];
    public NuiPicture statsPanel = null;
    public NuiContainer statsMenuItemContainer = null;

    public NuiContainer trophyContainer = null;
    /// <summary>
    /// Index 0 to 14 into trophySet; setTrophyColours reads trophy ids whichTrophySet*3 to
    /// whichTrophySet*3+2, so set 4 covers trophies 12, 13 and 14.
    /// </summary>
    public int whichTrophySet;
    /// <summary>
    /// Fifteen sets of three make 45 trophy ids, numbered set*3 plus the trophy's place in the set.
    /// </summary>
    public TrophySet[] trophySet = new TrophySet[15];

    public volumeControls[] volume = new volumeControls[2];
    public NuiContainer volumeContainer = null;

    public NuiButton page1Button = null;
    public NuiText page1ButtonText = null;
    public NuiButton page2Button = null;
    public NuiText page2ButtonText = null;

    public NuiButton tilestyle1Button = null;
    public NuiButton tilestyle2Button = null;
    public NuiButton tilestyle3Button = null;
    public NuiButton tilestyle4Button = null;
    public NuiButton tilestyle5Button = null;
    public NuiButton tilestyleqm1Button = null;
    public NuiButton tilestyleqm2Button = null;
    public NuiButton style1Button = null;
    public NuiButton style2Button = null;
    public NuiButton style3Button = null;
    public NuiButton style4Button = null;
    public NuiButton style5Button = null;
    public NuiPicture styletick = null;

    public NuiText challengetext1 = null;
    public NuiText challengetext2 = null;
    public NuiText challengetext3 = null;
    public NuiButton playchallenge1button = null;
    public NuiText challengebutton1label1 = null;
    public NuiText challengebutton1label2 = null;
    public NuiButton playchallenge2button = null;
    public NuiText challengebutton2label1 = null;
    public NuiText challengebutton2label2 = null;

    public NuiButton challengeGatcha = null;
    public NuiPicture gatchaKnob = null;
    public NuiText gatchaMessage = null;
    public NuiFlowingText gatchaMessage2 = null;
    public NuiButton gatchaDone = null;
    public NuiText gatchaDoneText = null;
    public NuiFlowingText tilesCollectedText = null;
    public NuiFlowingText keepplayingchallengeText = null;
    public Color textCol;
    public const int POP_UP_BUTTON_Y = 140;

    public NuiContainer achievementsMenuItemContainer = null;
    public achievement[] achievements = new achievement[10];

    /// <summary>
    /// Top of the popupMenuArray stack; 0 is the root screen, where processBackButtonPress hides
    /// the back button.
    /// </summary>
    public int popupMenuArrayIndex;

    private float popupTimer = 0.0f;
    private float ballTimer = 0.0f;

    public static int trophytobuy;
    private bool updatedRewards = false;
    private int questGroup = 0;
    private bool gBeatenGroup = false;
    /// <summary>
    /// Pack numbers saved by purchasingTokens and purchasingCoins before the store request, so the
    /// pack is still known after the purchase completes.
    /// </summary>
    private int whichTokenPack = 0;
    private int whichCoinPack = 0;
    public bool tryProductsAgain = false;
    private bool ColumnRowFlag = false;
    public NuiPicture[] challengeprizeballs = new NuiPicture[5];
    private int numPurchasesRestored = 0;
    private bool donetokens = false;

    private bool setSpecialBackgroundFlag = false;
    private bool backToMapModeFlag = false;
    private int treasureSFXCount = 0;
    private string[] restoreNameStringID = new string[8];

    public NuiMultiPicture[] minichallengeprizeballs = new NuiMultiPicture[16];

    public NuiButton[] prizeBall = new NuiButton[5];
    public NuiMultiPicture[] prizeBallPic = new NuiMultiPicture[5];
    public NuiMultiPicture[] prizeTileBack = new NuiMultiPicture[5];
    public NuiFlowingText[] prizeTileBackText = new NuiFlowingText[5];
    public int[] newTilePieces = new int[5];
    public BallData[] ballData = new BallData[5];


    public int adprovider;
    public static int AdClickedStatus;
    public int facebookposttype;
    public string PurchaseID;
    public Color brown = new Color(0.43f, 0.26f, 0.09f, 2f);
    /// <summary>
    /// Runs before Start, so comp is usable by other components' Start methods.
    /// </summary>
    private void Awake()
    {
        m_component = this;
        for (int i = 0; i < 10; i++)
        {
            // Clears the first ten slots of the popup queue, achievement queue and quest progress
            // text queue; each of these must hold at least ten entries or this throws.
            popupQueue[i] = popupid.NONE;
            whichAchievement[i] = 0;
            questprogressQueue[i] = string.Empty;
        }

    }


    
    private void Start()
    {
        // Both flags start false on every Start, whatever the scene or inspector left in them.
        setSpecialBackgroundFlag = false;
        backToMapModeFlag = false;

        // GivePlayerFlurryReward runs every time onRewardGiven is raised, until this Popup is
        // destroyed.
        FAARewards.onRewardGiven += GivePlayerFlurryReward;

        // Replaces the array with five zeros, discarding any values set in the inspector.
        newTilePieces = new int[5];
    }

    private void OnDestroy()
    {
        // Pairs with the subscription in Start; without it the event would keep calling
        // GivePlayerFlurryReward on a destroyed Popup.
        FAARewards.onRewardGiven -= GivePlayerFlurryReward;
    }


    void Update()
    {
        
    }

    /// <summary>
    /// Hides every widget of the popup but its background, title and close button, so a screen
    /// shows only what it unhides next. The back button keeps the state the caller gave it.
    /// </summary>
    void TurnOffEverything()
    {
        // Saved first because hiddenRecursive on the container below also hides the back button.
        bool backHidden = backButton.hidden;
        // Hides the container and all its children, then shows the container itself again so the
        // unhidden children below can be seen.
        popupContainer.hiddenRecursive = true;
        popupContainer.hidden = false;
        popupbackground.hidden = false;
        popupTitle.hidden = false;
        xButton.hiddenRecursive = false;
        backButton.hidden = backHidden;

        // Screens lock, move and recolour these shared widgets for themselves only.
        for (int i = 0; i < 10; i++)
        {
            popupButton[i].locked = false;
        }
        for (int i = 0; i < 4; i++)
        {
            coinstoreboxButton[i].locked = false;
            tokenstoreboxButton[i].locked = false;
        }
        // The title sits at (0, 448) unless a screen moves it.
        popupTitle.localPositionX = 0f;
        popupTitle.localPositionY = 448f;
        popupButton[0].localPositionX = 0f;
        // Button 0 goes back to scale 1.4 and its blue colour.
        popupButton[0].scale = new Vector2(2.0f * 0.7f, 2.0f * 0.7f);
        popupButton[0].upColour = new Color(0f, 0.47f, 0.83f, 1f);
        popuptext1.localPositionX = 0f;
        popuptext2.localPositionX = 0f;
        popuptext3.localPositionX = 0f;
        // Page buttons go back to their places either side of the bottom, 308 units left and right
        // at y -420, and both turn white.
        page1Button.localPosition = new Vector2(-308f, -420f);
        page2Button.localPosition = new Vector2(308f, -420f);
        page1Button.upColour = Color.white;
        page2Button.upColour = Color.white;

        // The tile collection panel of SHOW_NEW_TILESET.
        for (int i = 0; i < 144; i++)
        {
            // Assumes FrontEnd.comp.mahjongtilespanel holds at least 144 panels; all of them are
            // deactivated.
            FrontEnd.comp.mahjongtilespanel[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Re-enables the groups that DisableLotsOfButtons recorded in disabledButtonsArray.
    /// NAMEMODE_DISABLED disables nothing, so it has nothing to restore.
    /// </summary>
    public void restoreDisabledButtons()
    {
        // Reads the record but does not clear it: disabledButtonsArrayIndex keeps its value after
        // the restore.
        for (int i = 0; i < disabledButtonsArrayIndex; i++)
        {
            switch (disabledButtonsArray[i])
            {
                case TOP_BUTTONS_DISABLED:
                    // The top group is the top touch container, the pause button and the grid's
                    // coins, tokens, progress, shuffle and undo buttons.
                    Info.comp.topTouchButtonsContainer.disabledRecursive = false;
                    Info.comp.pauseButton.disabledRecursive = false;
                    Grid.comp.Coinsbutton.disabledRecursive = false;
                    Grid.comp.Tokensbutton.disabledRecursive = false;
                    Grid.comp.progressbutton.disabledRecursive = false;
                    Grid.comp.shufflebutton.disabledRecursive = false;
                    Grid.comp.undobutton.disabledRecursive = false;
                    break;
                case NAV_BUTTONS_DISABLED:
                    Grid.comp.navButtonsContainer.disabledRecursive = false;
                    break;
                case GRID_DISABLED:
                    Grid.comp.gridContainer.disabledRecursive = false;
                    Grid.comp.gridtouch.disabledRecursive = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Pops popupMenuArray and rebuilds the screen below. At the root there is nothing to go back
    /// to, so the back button is hidden.
    /// </summary>
    public void processBackButtonPress()
    {
        // Decrements before reading: from index 2 the screen becomes popupMenuArray[1] and back
        // stays shown; from index 1 it becomes popupMenuArray[0] and back is hidden.
        popupMenuArrayIndex--;
        if (popupMenuArrayIndex < 1)
        {
            backButton.hiddenRecursive = true;
        }
        popupID = popupMenuArray[popupMenuArrayIndex];
        popupStatus = popupstatus.GOTO_MENU;
    }

    /// <summary>
    /// Closes the whole popup. The game timer restarts on dismiss only when the player is not on
    /// the map view.
    /// </summary>
    public void processXButtonPress()
    {
        buttonPress = 255;
        // Exact float comparison: only a view aim of exactly 1.0 counts as the map view, and every
        // other value restarts the timer.
        if (Grid.comp.viewModeAim == 1.0f)
        {
            restartTimerFlag = false;
        }
        else
        {
            restartTimerFlag = true;
        }

        switch (popupID)
        {
            case popupid.CHALLENGE_BEGIN:
                // The challenge is not paid for, so it is left for the start menu, as giving it up
                // does.
                FrontEnd.comp.SwitchAllMahjongTilesOnOff(false);
                FrontEnd.comp.fadeDir = 1f;
                FrontEnd.comp.fadeVal = 0f;
                // Turns the new game flow off and hides the mahjong tiles, leaving the game to the
                // start menu fade.
                Example.newGameStatus = (int)Example.newgamestatus.OFF;
                PlayerProgress.AdvancePromoOrSocial();
                // Set after the view test above, so closing a challenge start never restarts the
                // timer.
                restartTimerFlag = false;
                break;
            case popupid.GIVE_DAILY_REWARDS:
            case popupid.CHALLENGE_GATCHA:
                // The daily gift and the prize draw have no X: only their own button leaves them
                // (the gift once opened; the draw's Done ends the challenge).
                return;
            case popupid.SHOW_NEW_TILESET:
                // Hides the 144 tile collection panels along with the rest of the popup before it
                // is dismissed.
                TurnOffEverything();
                break;
        }
        // Every other screen, including any not listed above, is closed the same way.
        popupStatus = popupstatus.DISMISS_POPUP;
        Sfx.instance.Play("xbutton");
    }

    public void purchasingCoins(int pack)
    {
        // Saved before startPurchase so the pack is known once the result comes back.
        whichCoinPack = pack;
        startPurchase(popupid.PURCHASE_COINS_PROCESSING, Exchange.comp.GetItemIDForCoinsPackNumber(pack));
    }

    public void purchasingTokens(int pack)
    {
        whichTokenPack = pack;
        startPurchase(popupid.PURCHASE_TOKENS_PROCESSING, Exchange.comp.GetItemIDForTokensPackNumber(pack));
    }

    /// <summary>
    /// Pushes the processing screen, which polls Example.requestPurchaseOK and then replaces itself
    /// with the result, and asks the store for the product.
    /// </summary>
    void startPurchase(popupid processing, string productId)
    {
        // Cleared before the new screen is pushed so the processing screen cannot read a success
        // left over from an earlier purchase.
        Example.comp.requestPurchaseOK = false;
        // Push: the index is raised first, then the new top slot is written.
        popupMenuArrayIndex++;
        popupMenuArray[popupMenuArrayIndex] = processing;
        popupStatus = popupstatus.GOTO_MENU;
        // The store request comes last, after the processing screen has been queued.
        Example.comp.doPurchaseProduct(productId);
    }

    /// <summary>
    /// Puts the trophy set buttons and their trophies back in the grid laid out by CreatePopup.
    /// </summary>
    void setTrophyStartPosAndScale()
    {
        // Lays the sets out in rows of three: i 0 to 2 sit at x -200, 0 and 200 with y 180; i 3
        // starts the next row at x -200 with y 70; the last row (i 12 to 14) is at y -260.
        float x = -200f;
        float y = 180f;
        for (int i = 0; i < 15; i++)
        {
            if (i % 3 == 0 && i > 0)
            {
                x = -200f;
                y -= 110f;
            }
            // Both coordinates are scaled by 1.4, so the first button sits at (-280, 252).
            trophySet[i].button.localPosition = new Vector2(x * (2.0f * 0.7f), y * (2.0f * 0.7f));
            // Trophy positions are relative to their button: 70 units apart and 14 below its
            // centre.
            trophySet[i].trophy1.localPosition = new Vector2(-70f, -14f);
            trophySet[i].trophy2.localPosition = new Vector2(0f, -14f);
            trophySet[i].trophy3.localPosition = new Vector2(70f, -14f);
            trophySet[i].trophy1.scale = new Vector2(2.0f * 0.7f, 2.0f * 0.7f);
            trophySet[i].trophy2.scale = new Vector2(2.0f * 0.7f, 2.0f * 0.7f);
            trophySet[i].trophy3.scale = new Vector2(2.0f * 0.7f, 2.0f * 0.7f);
            x += 200f;
        }
    }

    /// <summary>
    /// Trophy pictures: 0 is the small locked icon, 1 the trophy and 2 its small version.
    /// </summary>
    void setTrophySmall()
    {
        for (int i = 0; i < 15; i++)
        {
            // An owned trophy shows picture 2 and an unowned one shows 0; set 2, for example,
            // checks trophy ids 6, 7 and 8.
            trophySet[i].trophy1.textureIndex = PlayerProgress.GetDoesPlayerOwnTrophy(i * 3) == 1 ? 2 : 0;
            trophySet[i].trophy2.textureIndex = PlayerProgress.GetDoesPlayerOwnTrophy(i * 3 + 1) == 1 ? 2 : 0;
            trophySet[i].trophy3.textureIndex = PlayerProgress.GetDoesPlayerOwnTrophy(i * 3 + 2) == 1 ? 2 : 0;
        }
    }

    void setTrophyColours()
    {
        int first = whichTrophySet * 3;
        // Only the chosen set gets the full trophy picture 1; the other sets keep whatever
        // setTrophySmall gave them.
        trophySet[whichTrophySet].trophy1.textureIndex = PlayerProgress.GetDoesPlayerOwnTrophy(first) == 1 ? 1 : 0;
        trophySet[whichTrophySet].trophy2.textureIndex = PlayerProgress.GetDoesPlayerOwnTrophy(first + 1) == 1 ? 1 : 0;
        trophySet[whichTrophySet].trophy3.textureIndex = PlayerProgress.GetDoesPlayerOwnTrophy(first + 2) == 1 ? 1 : 0;
    }

    /// <summary>
    /// The page buttons are the achievement pages, the hints on/off switch of the settings screen
    /// and the yes/no of skipping the quest chosen on a quest screen.
    /// </summary>
    public void processpage1ButtonPressed()
    {
        switch (popupID)
        {
            case popupid.PROFILE_ACHIEVEMENTS:
                showAchievementPage(0);
                break;
            case popupid.SETTINGS_AUDIO:
                PlayerProgress.Sethintson(true);
                page1Button.upColour = Color.white;
                page2Button.upColour = Color.grey;
                break;
            case popupid.QUESTS_MENU:
            case popupid.QUEST_BEATEN:
                closeQuestSkip();
                // Having exactly the cost is enough; the coins are spent before the quest is
                // skipped.
                if (PlayerProgress.GetCoins() >= PlayerProgress.getCostPerQuest())
                {
                    PlayerProgress.SpendCoins(PlayerProgress.getCostPerQuest());
                    // Skips the quest whose slot is stored in questtoskip, chosen when the skip
                    // prompt opened.
                    Quests.comp.skipQuestInSlot(questtoskip);
                    // Rebuilds the quest list: QUEST_BEATEN replays its timeline.
                    popupTimer = 0.0f;
                    // Only the quest list is rebuilt through GOTO_MENU; on QUEST_BEATEN the status
                    // is left unchanged.
                    if (popupID == popupid.QUESTS_MENU)
                    {
                        popupStatus = popupstatus.GOTO_MENU;
                    }
                }
                else
                {
                    // Pushes NOT_ENOUGH_COINS over the quest screen, so back returns to it with
                    // the skip prompt already closed.
                    popupMenuArrayIndex++;
                    popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
                    popupStatus = popupstatus.GOTO_MENU;
                }
                break;
        }
    }

    public void processpage2ButtonPressed()
    {
        switch (popupID)
        {
            case popupid.PROFILE_ACHIEVEMENTS:
                // The second page shows achievements 5 to 9.
                showAchievementPage(5);
                break;
            case popupid.SETTINGS_AUDIO:
                PlayerProgress.Sethintson(false);
                page1Button.upColour = Color.grey;
                page2Button.upColour = Color.white;
                break;
            case popupid.QUESTS_MENU:
            case popupid.QUEST_BEATEN:
                // The second page button is "no" here: the prompt closes and no coins are spent.
                closeQuestSkip();
                break;
        }
    }

    /// <summary>
    /// Both pages use the same five row positions. The visual style row under the same container
    /// belongs to the settings screen.
    /// </summary>
    void showAchievementPage(int first)
    {
        for (int i = 0; i < 10; i++)
        {
            // Each page shows five of the ten achievements: with first 5, entries 0 to 4 are
            // hidden and 5 to 9 are shown.
            achievements[i].trophyPic.hiddenRecursive = i < first || i >= first + 5;
        }
        // The visual style buttons share this container, so they are hidden whenever a page is
        // shown.
        style1Button.hiddenRecursive = true;
        style2Button.hiddenRecursive = true;
        style3Button.hiddenRecursive = true;
        style4Button.hiddenRecursive = true;
        style5Button.hiddenRecursive = true;
        // The button of the page being shown is white and the other is grey.
        page1Button.upColour = first == 0 ? Color.white : Color.grey;
        page2Button.upColour = first == 0 ? Color.grey : Color.white;
    }

    /// <summary>
    /// Undoes Popup2.qbutoff: the three quests are shown and selectable again.
    /// </summary>
    void closeQuestSkip()
    {
        page1Button.hiddenRecursive = true;
        page2Button.hiddenRecursive = true;
        popuptext2.hiddenRecursive = true;
        quest1background.hiddenRecursive = false;
        quest2background.hiddenRecursive = false;
        quest3background.hiddenRecursive = false;
        quest1background.disabled = false;
        quest2background.disabled = false;
        quest3background.disabled = false;
        // Only QUEST_BEATEN gets button 0 back when the skip prompt closes.
        if (popupID == popupid.QUEST_BEATEN)
        {
            popupButton[0].hiddenRecursive = false;
        }
    }

    public void processtilestyle1ButtonPressed() { setTileStyle(0); }
    public void processtilestyle2ButtonPressed() { setTileStyle(1); }
    public void processtilestyle3ButtonPressed() { setTileStyle(2); }
    public void processtilestyle4ButtonPressed() { setTileStyle(3); }
    public void processtilestyle5ButtonPressed() { setTileStyle(4); }
    public void processtilestyleqm1ButtonPressed() { showTileCollection(); }
    public void processtilestyleqm2ButtonPressed() { showTileCollection(); }

    void setTileStyle(int style)
    {
        PlayerProgress.SetTileStyle(style);
        FrontEnd.comp.ChangeMahjongTileStyle(style);
        // The array order matches the style numbers, so style 0 is tilestyle1Button.
        NuiButton[] buttons = { tilestyle1Button, tilestyle2Button, tilestyle3Button, tilestyle4Button, tilestyle5Button };
        for (int i = 0; i < 5; i++)
        {
            // The chosen style's button turns white and the other four grey.
            buttons[i].upColour = i == style ? Color.white : Color.grey;
        }
    }

    /// <summary>
    /// The placeholders stand for tile sets not yet collected; they open the tile collection.
    /// </summary>
    void showTileCollection()
    {
        // Pushed onto the stack, so back returns to this screen.
        popupMenuArrayIndex++;
        popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_NEW_TILESET;
        popupStatus = popupstatus.GOTO_MENU;
    }

    public void processstyle1ButtonPressed() { setVisualStyle(0); }
    public void processstyle2ButtonPressed() { setVisualStyle(1); }
    public void processstyle3ButtonPressed() { setVisualStyle(2); }
    public void processstyle4ButtonPressed() { setVisualStyle(3); }
    public void processstyle5ButtonPressed() { setVisualStyle(4); }

    /// <summary>
    /// The tick steps 140 units per visual style, as the settings screen places it.
    /// </summary>
    void setVisualStyle(int style)
    {
        // All nine grid background layers take the style number as their texture index.
        for (int i = 0; i < 9; i++)
        {
            Grid.comp.background[i].textureIndex = style;
        }
        PlayerProgress.Setvisualstyle(style);
        // Style 3, for example, puts the tick at x 420.
        styletick.localPositionX = style * 140f;
    }
}
