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
    /// Unity serializes public arrays, so a size stored in the scene or prefab overrides the sizes
    /// written in these initializers.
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

    /// <summary>
    /// The five price and sale label arrays are indexed together, so slot i in one belongs with
    /// slot i in the others.
    /// </summary>
    public NuiMultiPicture[] priceLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] priceLabelText = new NuiFlowingText[5];
    public NuiMultiPicture[] saleLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] saleLabelText = new NuiFlowingText[5];
    /// <summary>
    /// The four store box arrays are indexed together, so box i uses element i from each of them.
    /// </summary>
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
    /// <summary>
    /// Unity stores enum fields by their integer value. Inserting or reordering members changes
    /// what existing serialized popupStatus values mean.
    /// </summary>
    public enum popupstatus { NONE, OPENING, CLOSING, ON, DELAYEDON, MOVEMENURIGHT, MOVEMENULEFT, MOVEFROMLEFT, MOVEFROMRIGHT, JIGGLE, STOPJIGGLE, SNAP, HANGONFADEINWAIT, HANGONFADEINMOVE, CLOSINGQUEUE, CLOSINGWHENOPEN };
    public popupstatus popupStatus = popupstatus.NONE;
    public float popupDelayTimer = 0.0f;

    public int buttonPress;
    public bool menuFromPopup = false;
    /// <summary>
    /// Same rule as popupstatus: add new ids only at the end, or saved popupID values will point at
    /// different pop-ups.
    /// </summary>
    public enum popupid { NONE, STORE, FREETOKENS, FREECOINS, ERROR, BACONFREE, BACONPAID, ERRORCONNECTION, TROPHYUNLOCK, SPECIAL, OFFERINGSPECIAL, NOFREETOKENSTODAY, TRIKIISIS, CAKEALCHEMIST,
        DAILYREWARDS, DAILYREWARDSNOTCH, RESTORE, ARCADETIMEUP, QFBREWARD, QTROPHYREWARD, QIOSREWARD, QULIKEREWARD, QSHAREREWARD, QFOLLOWREWARD, NOADTOKEN, NOADCOIN, NOADHINT,
        QFBLIKED, QFBSHARED
    };
    public popupid popupID = popupid.NONE;

    /// <summary>
    /// Returns null until this component's Awake has run.
    /// </summary>
    public static Popup comp
    {
        get { return m_component; }
    }


    public const int TOP_BUTTONS_DISABLED = 0;
    public const int NAV_BUTTONS_DISABLED = 1;
    public const int GRID_DISABLED = 2;
    public const int NAMEMODE_DISABLED = 3;

    /// <summary>
    /// Has room for 50 entries, so disabledButtonsArrayIndex must stay between 0 and 50 inclusive.
    /// </summary>
    public int[] disabledButtonsArray = new int[50];
    public int disabledButtonsArrayIndex = 0;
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
    public int whichTrophySet;
    /// <summary>
    /// Each element of a new trophySet array starts with all three arrays null. They must be
    /// allocated before any element is indexed.
    /// </summary>
    public struct TrophySet
    {
        public NuiPicture[] playerProfilePictureTrophySets;
        public NuiText[] playerProfileTrophyLabel;
        public NuiText[] playerProfileTrophyStatsLabel;
    };
    public TrophySet[] trophySet = new TrophySet[15];

    public struct volumeControls
    {
        public NuiContainer volumeSlider;
        public NuiButton volumeButton;
        public NuiStatusLabel volumeStatusButton;
    };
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

    /// <summary>
    /// A value type: copying achievements[i] into a local and changing it leaves the array element
    /// unchanged.
    /// </summary>
    public struct achievement
    {
        public NuiButton achievementRow;
        public NuiPicture achievementItem;
        public NuiPicture achievementCheck;
        public NuiFlowingText achievementLabel;
    }
    public NuiContainer achievementsMenuItemContainer = null;
    public achievement[] achievements = new achievement[10];

    public int popupMenuArrayIndex;

    private float popupTimer = 0.0f;
    private float ballTimer = 0.0f;

    /// <summary>
    /// Static like AdClickedStatus; it is not reset when a new Popup wakes.
    /// </summary>
    public static int trophytobuy;
    private bool updatedRewards = false;
    private int questGroup = 0;
    private bool gBeatenGroup = false;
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
    /// <summary>
    /// A value type, so ballData[i].fX and the other fields must be written through the array
    /// element itself. A local copy does not change the stored ball.
    /// </summary>
    public struct BallData
    {
        public bool bBallOn;
        public bool bMargin;
        public bool bPiece;
        public float fSize;
        public float fSpeed;
        public float fTargetX;
        public float fTargetY;
        public float fX;
        public float fY;
        public int iPieceType;
        public int n;
        public int tx;
        public int ty;
    }

    public NuiButton[] prizeBall = new NuiButton[5];
    public NuiMultiPicture[] prizeBallPic = new NuiMultiPicture[5];
    public NuiMultiPicture[] prizeTileBack = new NuiMultiPicture[5];
    public NuiFlowingText[] prizeTileBackText = new NuiFlowingText[5];
    /// <summary>
    /// Five entries, one per prize ball, matching the size of prizeBall, prizeBallPic and ballData.
    /// </summary>
    public int[] newTilePieces = new int[5];
    public BallData[] ballData = new BallData[5];


    public int adprovider;
    /// <summary>
    /// Static, so the value is shared by every Popup and is kept when the scene reloads.
    /// </summary>
    public static int AdClickedStatus;
    public int facebookposttype;
    public string PurchaseID;
    public Color brown = new Color(0.43f, 0.26f, 0.09f, 2f);
    private void Awake()
    {
        m_component = this;
        // Registers the shared instance here rather than in Start, so other components' Start
        // methods can already reach it through comp. A second Popup that wakes later replaces this
        // one.
        for (int i = 0; i < 10; i++)
        {
            popupQueue[i] = popupid.NONE;
            whichAchievement[i] = 0;
            questprogressQueue[i] = string.Empty;
        }

    }


    
    private void Start()
    {
        setSpecialBackgroundFlag = false;
        backToMapModeFlag = false;

        // Adds one handler per Start call. GivePlayerFlurryReward runs every time onRewardGiven is
        // raised.
        FAARewards.onRewardGiven += () => GivePlayerFlurryReward();

        // Runs after Unity has applied Inspector data, so any values set on this public array in
        // the Inspector are replaced by five zeros.
        newTilePieces = new int[5];
    }


    void Update()
    {
        
    }

}
