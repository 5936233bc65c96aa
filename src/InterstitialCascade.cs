/*
 * Rotates interstitial ads among three providers. A coroutine started in Start polls every 10
 * seconds once more than one section has been started; it marks each provider whose ad is ready
 * and asks the others to load one. ShowAnInterstitialAd steps round-robin to the next ready
 * provider, shows its ad and clears its flag. The completion callback runs the caller's action and
 * polls again.
 */
using UnityEngine;
using System;
using System.Collections;
using Common;

public class InterstitialCascade : MonoBehaviour
{
	
	public string fbInterstitial_id_amazon;
	
	public string fbInterstitial_id_google;
	public string fbInterstitial_id_ios;
	
	private string fbInterstitial_id;

    public static InterstitialCascade instance { get; private set; }

	enum InterstitialAdProviderState
	{
		Start,
		Facebook,
		Chartboost,
		Amazon,
		End
	}
	
	/// <summary>
	/// Runs after any provider's ad completes; it is set through SetInterstitialOnCompleteAction
	/// and may be null.
	/// </summary>
	private Action interstitialAdPlayed;
	private bool FBAdAvailable;
	private bool CBAdAvailable;
	private bool AMAAdAvailable;
	
	private InterstitialAdProviderState nextAdToPlay;

    void Awake()
    {
        instance = this;
		fbInterstitial_id = fbInterstitial_id_ios;
		fbInterstitial_id = fbInterstitial_id_google;
    }

    // Use this for initialization
    void Start()
    {
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		// Range with int bounds excludes 4, so the rotation starts at Start, Facebook, Chartboost
		// or Amazon. SetNextAdToPlay advances before testing, so starting at Start tries Facebook
		// first.
		int startOffset = UnityEngine.Random.Range(0,4);
		nextAdToPlay = (InterstitialAdProviderState)startOffset;
		StartCoroutine(MonitorInterstitialAdAvailabilty());
    }
	
	private IEnumerator MonitorInterstitialAdAvailabilty()
	{
		while(true)
		{
			yield return new WaitForSeconds(10.0f);
			if(PlayerProgress.GetNumberOfSectionsStarted() > 1)
			{
				CheckInterstitialAdProviderStatus();
			}
		}
	}
	
	/// <summary>
	/// This method only ever sets flags to true, and only showing an ad clears them, so a set flag
	/// means an ad is loaded and not yet shown.
	/// </summary>
	private void CheckInterstitialAdProviderStatus()
	{
		if (CBManager.system != null)
		{
			if (CBManager.system.IsInterstitialCached("MainMenu"))
			{
				CBAdAvailable = true;
			}
			else
			{
				CBManager.system.CacheInterstitial("MainMenu",null);
			}
						
		}
		
		if (AMAManager.system != null )
		{
			if (AMAManager.system.IsInterstitialLoaded())
			{
				AMAAdAvailable = true;
			}
			else
			{
				AMAManager.system.LoadInterstitial(null);
			}
		}
		
		if (FBAN.Instance != null )
		{
			if (FBAN.Instance.IsInterstitialLoaded(fbInterstitial_id))
			{
				FBAdAvailable = true;
			}
			else
			{
				FBAN.Instance.LoadInterstitial(fbInterstitial_id,null);
			}
		}		
		
		
		
	}
	
	private bool SetNextAdToPlay()
	{
		if (!IsAnInterstitialAdAvailable())
		{
			return false;
		}
		
		int numTries = 0;
		
		// Wrapping from End goes to Facebook and skips Start, so four tries reach all three
		// providers. For example, from Amazon with only Facebook ready, End wraps to Facebook and
		// succeeds.
		while(numTries < 4)
		{
			++nextAdToPlay;
			
			if(nextAdToPlay == InterstitialAdProviderState.End)
			{
				nextAdToPlay = InterstitialAdProviderState.Facebook;
			}
			
			if(IsAdAvailable(nextAdToPlay))
			{
				return true;
			}
			
			++numTries;
		}
		
		
		return false;
	}
	
	private bool IsAdAvailable(InterstitialAdProviderState adProvider)
	{
		bool status = false;
		
		// Start and End match no case and report false.
		switch(adProvider)
		{
			case InterstitialAdProviderState.Facebook:
				status = FBAdAvailable;
				break;
			
			case InterstitialAdProviderState.Chartboost:
				status = CBAdAvailable;
				break;
				
			case InterstitialAdProviderState.Amazon:
				status = AMAAdAvailable;
				break;			
		}
		
		return status;
	}
	
	public void SetInterstitialOnCompleteAction(Action action)
	{
		interstitialAdPlayed = action;
	}
	
	public bool IsAnInterstitialAdAvailable()
	{
		if(!CBAdAvailable && !AMAAdAvailable && !FBAdAvailable)
		{
			return false;
		}
		
		return true;
	}
	
	public bool ShowAnInterstitialAd()
	{
		
		if(SetNextAdToPlay())
		{
			
			switch(nextAdToPlay)
			{
				// The Amazon flag is cleared before showing, and a failed show returns false. The
				// other two providers clear their flags after the call and report true whatever
				// the show does.
				case InterstitialAdProviderState.Amazon:
				AMAAdAvailable = false;
				if(!AMAManager.system.ShowInterstitial(AMACompleteAction))
				{
					return false;
				}				
				break;	
				
				case InterstitialAdProviderState.Chartboost:
					CBManager.system.ShowInterstitial("MainMenu",CBCompleteAction);
					CBAdAvailable = false;
				break;	
				
				case InterstitialAdProviderState.Facebook:
					FBAN.Instance.ShowInterstitial (fbInterstitial_id,FBCompleteAction);
					FBAdAvailable = false;
				break;				
			}
			
			return true;
		}
		return false;
	}
	
	private void AMACompleteAction()
	{
		if(interstitialAdPlayed != null)
		{
			interstitialAdPlayed();
		}		
		
		CheckInterstitialAdProviderStatus();
	}
	
	private void CBCompleteAction()
	{
		if(interstitialAdPlayed != null)
		{
			interstitialAdPlayed();
		}		
		
		CheckInterstitialAdProviderStatus();
	}
	
	private void FBCompleteAction()
	{
		if(interstitialAdPlayed != null)
		{
			interstitialAdPlayed();
		}		
		
		CheckInterstitialAdProviderStatus();
	}	
	
}
