/*
 * Shares rewarded video requests among four ad providers in turn, showing the next one in rotation
 * that has an ad ready. A polling coroutine refreshes one availability flag per provider, asking a
 * provider to load an ad when none is ready. A provider is polled only when its manager exists and
 * its PlayerProgress priority is nonzero. ShowAVideoAd advances the rotation, shows the chosen ad
 * and clears that provider's flag. Each provider's completion handler runs the action registered
 * through SetVideoOnCompleteAction if the ad finished, then rechecks availability and saves the
 * rotation position, so rotation resumes after a restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VideoAdCascade : MonoBehaviour
{
    /*
     * This class sets priority of ad providers for rewarded videos.
     * Rather than playing all ads in a list, it alternates between the ads it can play.
     * e.g. Vungle, Chartboost, Tapjoy, Unity, Vungle, Chartboost etc...
     */

    private enum AdProviderState { Start, Vungle, Chartboost, Tapjoy, Unity, End };

    /// <summary>
    /// Invoked only by a completion handler that reports a finished ad; it stays registered for
    /// later ads until replaced.
    /// </summary>
    private System.Action videoAdPlayed;

    /// <summary>
    /// These flags are set true only by CheckAdProviderStatus and set false only by ShowAVideoAd
    /// after that provider's ad is shown.
    /// </summary>
    private bool VGLAdAvailable;
    private bool CBAdAvailable;
    private bool TJAdAvailable;
    private bool UAAdAvailable;    
    
    /// <summary>
    /// 1 second before the first availability check, then 10 seconds between later checks.
    /// </summary>
    private float timeToWait;

    /// <summary>
    /// Defaults to Start (0), so a video requested before InitNextAdToPlay runs begins the rotation
    /// at the first provider.
    /// </summary>
    private AdProviderState nextAdToPlay;

    //Instance
    public static VideoAdCascade instance {get; private set;}
    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        VGLSystem.onAdPlayed -= VGLCompleteAction;
    }

    void Start()
    {
        timeToWait = 1f;
        StartCoroutine(MonitorAdAvailabilty());        
        
        // Only the VGL provider reports completion through an event; the others take a callback on
        // each show call, which is why only this one is unsubscribed in OnDestroy.
        VGLSystem.onAdPlayed += VGLCompleteAction;

        //Delayed a bit for these as some ad providers have delays
        StartCoroutine( InitNextAdToPlayWhenReady() );
    }

    private IEnumerator InitNextAdToPlayWhenReady()
    {
        // The saved rotation position is loaded only after this delay.
        yield return new WaitForSeconds(3f);
        InitNextAdToPlay();
    }

    public void SetVideoOnCompleteAction(System.Action action)
    {
        videoAdPlayed = action;
    }

    public bool ShowAVideoAd(bool ignoreTapjoy)
    {
        // The flag is cleared after the show call, so that provider is not picked again until
        // polling sees a fresh ad.
        if ( SetNextAdToPlay(ignoreTapjoy) )
        {
            switch(nextAdToPlay)
            {                
                case AdProviderState.Vungle:
                    VGLManager.system.ShowAd(VGL.AdType.Incentivised);
                    VGLAdAvailable = false;
                break;
                case AdProviderState.Chartboost:
                    CBManager.system.ShowRewardedVideo("Rewarded Video",CBCompleteAction);
                    CBAdAvailable = false;
                break;
                case AdProviderState.Tapjoy:
                    TJManager.system.ShowPlacement("rewarded ad",TJCompleteAction);
                    TJAdAvailable = false;
                break;
                case AdProviderState.Unity:
                    Common.UAdsManager.system.ShowAd(string.Empty,UACompleteAction);
                    UAAdAvailable = false;
                break;
            }
            
            return true;            
        }        
        return false;
    }

    public bool IsAVideoAdAvailable()
    {
        if ( VGLAdAvailable || CBAdAvailable || TJAdAvailable || UAAdAvailable )
            return true;

        return false;
    }
    
    public bool IsAVideoAdAvailableNoTapJoy()
    {
        if ( VGLAdAvailable || CBAdAvailable || UAAdAvailable )
            return true;

        return false;
    }

    //Set and Save
    private void InitNextAdToPlay() 
    { nextAdToPlay = (AdProviderState)PlayerProgress.GetVideoAdvertStartPoint(); }

    private void SaveNextAdToPlay() 
    { PlayerProgress.SetVideoAdvertStartPoint( (int)nextAdToPlay ); }

    private IEnumerator MonitorAdAvailabilty()
    {
        while(true)
        {
            yield return new WaitForSeconds(timeToWait);
            CheckAdProviderStatus();
            timeToWait = 10f;
        }
    }

    private void CheckAdProviderStatus()
    {
        //Vungle
        if ( VGLManager.system != null && PlayerProgress.GetVungleRewardedAdsPriority() != 0 )
        {
            if ( VGLManager.system.IsAdAvailable() )
                VGLAdAvailable = true;
        }

        //Chartboost
        if ( CBManager.system != null && PlayerProgress.GetChartboostRewardedAdsPriority() != 0 )
        {
            // When nothing is cached, a load is requested so a later poll can find an ad; the VGL
            // and Unity checks request nothing.
            if ( CBManager.system.IsRewardedVideoCached("Rewarded Video") )
                CBAdAvailable = true;
            else
                CBManager.system.CacheRewardedVideo("Rewarded Video");
        }

        //Tapjoy
        if (TJManager.system != null && PlayerProgress.GetTapjoyRewardedAdsPriority() != 0)
        {
            if ( TJManager.system.IsPlacementAvailable("rewarded ad") )
                TJAdAvailable = true;
            else
                TJManager.system.RequestPlacement("rewarded ad");
        }

        //Unity Ads
        if ( Common.UAdsManager.system != null && PlayerProgress.GetUnityRewardedAdsPriority() != 0 )
        {
            if ( Common.UAdsManager.system.IsAdAvailable(string.Empty) )
                UAAdAvailable = true;
        }
    }

    private bool SetNextAdToPlay(bool ignoreTapjoy)
    {
        // Returns early when no eligible flag is set, so the loop below only runs with at least
        // one candidate.
        if ( ignoreTapjoy )
        {
            if ( !IsAVideoAdAvailableNoTapJoy() )
                return false;
        }
        else
        {
            if ( !IsAVideoAdAvailable() )
                return false;
        }        

        //Tries to set AdProviderState five times, if not returns false
        for(int i = 0; i < 5; ++i)
        { 
            nextAdToPlay++;
            if ( ignoreTapjoy && nextAdToPlay == AdProviderState.Tapjoy )
                nextAdToPlay = AdProviderState.Unity;
            if ( nextAdToPlay == AdProviderState.End )
                nextAdToPlay = AdProviderState.Vungle;
            if ( IsAdAvailable(nextAdToPlay) )
                return true;            
        }
        return false;
    }

    private bool IsAdAvailable(AdProviderState adProvider)
    {
        bool adAvailable = false;
        switch(adProvider)
        {
            case AdProviderState.Vungle:
                adAvailable = VGLAdAvailable;
            break;
            case AdProviderState.Chartboost:
                adAvailable = CBAdAvailable;
            break;
            case AdProviderState.Tapjoy:
                adAvailable = TJAdAvailable;
            break;
            case AdProviderState.Unity:
                adAvailable = UAAdAvailable;
            break;            
        }
        return adAvailable;
    }

    void VGLCompleteAction(int percentage)
    {
        // VGL reports the percentage watched; only 100 counts as complete.
        if ( percentage == 100 && videoAdPlayed != null)
            videoAdPlayed();
        
        CheckAdProviderStatus();
        // The rotation position is saved only here in the completion handlers, not when an ad is
        // shown.
        SaveNextAdToPlay();
    }

    void CBCompleteAction(int result_)
    {
        if ( result_ == (int)CBRewardedVideo.Result.AdDidComplete && videoAdPlayed != null)
            videoAdPlayed();

        CheckAdProviderStatus();
        SaveNextAdToPlay();
    }

    void TJCompleteAction(string result)
    {
        // Completion is decided by comparing the result with the placement name.
        if ( result == "rewarded ad" && videoAdPlayed != null) 
            videoAdPlayed();

        CheckAdProviderStatus();
        SaveNextAdToPlay();
    }

    void UACompleteAction(bool success_, bool finished_)
    {
        if ( success_ && finished_ && videoAdPlayed != null)
            videoAdPlayed();

        CheckAdProviderStatus();
        SaveNextAdToPlay();
    }
}
