/*
 * Starts the game's services. It caps the frame rate, credits remote currency as tokens, and
 * starts one coroutine per manager that waits for its singleton before initialising it. It also
 * fills a MoreGames config with the device language. OnVideoAdPlayed, registered with
 * VideoAdCascade, turns a finished video into the reward chosen by the static flags below.
 */
using UnityEngine;
using System.Collections;
using System;

public class Main : MonoBehaviour
{
    public static bool rewardscreenrewardedad;
    public static bool coinsstorerewardedad;

    public static int rewardscreenrewardedadTokensToGive;

    public static Common.MoreGames.Config MGconfig;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 30;

        // Positive amounts are added to tokens and saved before the same amount is spent through
        // TJManager; failed requests and zero amounts change nothing.
        TJSystem.onCurrencyBalanceReceived += (bool success, string s, int amount) =>
        {
            if (success && amount > 0)
            {
                PlayerProgress.SetTokens(PlayerProgress.GetTokens() + amount);
                PlayerProgress.ForcePrefsSave();

                TJManager.system.SpendCurrency(amount);
            }
        };

        StartCoroutine(SocialGamingInit());
        StartCoroutine(TapJoyInit());
        StartCoroutine(VungleInit());
        StartCoroutine(UAdsInit());

		VideoAdCascade.instance.SetVideoOnCompleteAction(OnVideoAdPlayed);

        // FACEBOOK INIT
        Facebook.Unity.FB.Init(null, null, null);

        // AF INIT
		bool contains = false;
		string bundleId = AndroidUtils.bundleid;
        contains = bundleId.Contains("com.valterix");
        // Both flags are false for bundle ids containing "com.valterix".
        bool valterixFlag = !contains;
        bool devkeyDefined = !contains;
        Common.AF.Instance.Init(valterixFlag, devkeyDefined);


        MGconfig = new Common.MoreGames.Config();
        MGconfig.gameId = "wbmj";

        // The language enum name is upper-cased, so French becomes FRENCH. Six languages are
        // matched, and any other falls back to English.
        string lang = Application.systemLanguage.ToString().ToUpper();
        bool isSet = false;
        if ( lang== "FRENCH")
        {
            MGconfig.language = SystemLanguage.French;
            isSet = true;
        }


        if (lang == "GERMAN")
        {
            MGconfig.language = SystemLanguage.German;
            isSet = true;
        }


        if (lang == "ITALIAN")
        {
            MGconfig.language = SystemLanguage.Italian;
            isSet = true;
        }

        if (lang == "SPANISH")
        {
            MGconfig.language = SystemLanguage.Spanish;
            isSet = true;
        }

        if (lang == "PORTUGUESE")
        {
            MGconfig.language = SystemLanguage.Portuguese;
            isSet = true;
        }

        if (lang == "RUSSIAN")
        {
            MGconfig.language = SystemLanguage.Russian;
            isSet = true;
        }
        
        if (!isSet)
        {
            MGconfig.language = SystemLanguage.English;
        }


        MGconfig.live = true;

    }

    

    /// <summary>
    /// Each Init coroutine polls once per frame until its manager's static system exists, so it
    /// does not depend on when that manager is created.
    /// </summary>
    IEnumerator UAdsInit()
    {
        while(Common.UAdsManager.system == null)
        {
            yield return null;
        }

        Common.UAdsManager.system.Init(null);
        while(!Common.UAdsManager.system.isInitialised)
        {
            yield return null;
        }

    }
    
    //----------------------------------------------------------------------------
    IEnumerator SocialGamingInit()
    {
        while(SocialGamingManager.system == null)
        {
            yield return null;
        }
        Debug.Log("AW OUT Init Social Gaming 1");
        SocialGamingManager.system.Init();
    }

    //----------------------------------------------------------------------------
    IEnumerator TapJoyInit()
    {
        while(TJManager.system == null)
        {
            yield return null;
        }

        TJManager.system.Init();
        
        // Waits one second after Init before asking for the currency balance.
        yield return new WaitForSeconds(1.0f);

        TJManager.system.RequestCurrencyBalance(null);
        
        yield return null;
    }
    
    //----------------------------------------------------------------------------
    
    IEnumerator VungleInit()
    {
        
        while(VGLManager.system == null)
        {
            yield return null;
        }
        
        int vgender = PlayerProgress.GetVungleGender();
        int vage = PlayerProgress.GetVungleAge();
        string userId = SystemInfo.deviceUniqueIdentifier;
        

        // Stored gender 0 maps to Unknown, 1 to Male and any other value to Female. An age of 0
        // selects the Init overload without an age.
        VGL.Gender gender = VGL.Gender.Female;
        
        if(vgender == 0)
        {
            gender = VGL.Gender.Unknown;
        }
        
        if(vgender == 1)
        {
            gender = VGL.Gender.Male;
        }
                        
        if(vage != 0)
        {
            VGLManager.system.Init(userId, gender, vage);
        }
        else
        {
            VGLManager.system.Init(userId, gender);
        }
    }    

    //----------------------------------------------------------------------------

    private void OnVideoAdPlayed()
    {
        // The cases are checked in priority order: challenge video, reward screen, coin store,
        // then plain ad. Each case clears its own flag, so a flag covers one video only.
        Example.comp.showingFAAFullscreenCompletedFlag = true;
        if (Popup2.comp.playVideoForChallenge)
        {
            // A challenge video closes the popup, restores its buttons and sets updateTimeFlag
            // again.
            Popup2.comp.playVideoForChallenge = false;
            Popup.comp.restoreDisabledButtons();
            Popup.comp.popupContainer.hiddenRecursive = true;
            FrontEnd.comp.fadebackground.hidden = true;
            Popup.comp.doingPopup = false;
            Popup.comp.popupStatus = Popup.popupstatus.START;
            Example.comp.updateTimeFlag = true;
        }
        else
        if (rewardscreenrewardedad)
        {
            PlayerProgress.GiveTokens(rewardscreenrewardedadTokensToGive);
            rewardscreenrewardedad = false;
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED);
            // One coin effect is spawned for each token given.
            for (int i = 0; i < rewardscreenrewardedadTokensToGive; i++)
            {
                Tutorials.comp.GenerateACoin(0, 180, 1);
            }

        }
        else
        {
            if (coinsstorerewardedad)
            {
                // A coin-store video gives 100 coins but spawns only 20 coin effects.
                PlayerProgress.SetCoins(PlayerProgress.GetCoins() + 100);
                coinsstorerewardedad = false;

                for (int i = 0; i < 20; i++)
                {
                    Tutorials.comp.GenerateACoin(0, -300, 0);
                }

            }
            else
            {
                // Plain videos count toward a free token. With 3 needed and 2 watched, the count
                // becomes 3, one token is given, the free-token allowance drops by one and the
                // saved count resets to 0.
                int countsofar = PlayerProgress.GetAdvertsWatchedCount();
                countsofar++;
                if (countsofar == PlayerProgress.GetAdvertsNeededToGetAToken())
                {
                    PlayerProgress.GiveTokens(1);
                    int left = PlayerProgress.GetNumFreeTokensFromWatchingAd();
                    PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(left - 1);
                    countsofar = 0;

                    Tutorials.comp.GenerateACoin(0, -320, 1);

                }
                PlayerProgress.SetAdvertsWatchedCount(countsofar);
            }
            // Coin-store and plain videos log the same analytics event; reward-screen videos log
            // their own.
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);


        }
    }



}
