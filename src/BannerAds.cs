/*
 * Shows and hides bottom banner ads, alternating between the Amazon and Facebook networks. Each
 * frame, Update decides whether banners are allowed: it removes them when they are not, and loads
 * one at once when they become allowed again. A coroutine started in Start also loads a fresh
 * banner every 20 seconds. While GetNoBanners reports 1, nothing is loaded or removed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Dravevia;

public class BannerAds : MonoBehaviour
{
	private static BannerAds m_component = null;
	
	public static BannerAds comp
	{
		get
		{
			return m_component;
		}
	}
	
	public BannerAds.Settings settings { get; private set; }

	private bool banneradsPossible;
	private bool prevBanneradsPossible;
	
	public Settings iOS;
	public Settings android;
	public Settings amazon;
	/// <summary>
	/// 1 means the next load uses Amazon and 0 means Facebook; the value flips after each load.
	/// </summary>
	private int toggle = 1;
	
	/// <summary>
	/// Set when Update triggers a load, so the next 20-second tick skips its own load instead of
	/// replacing that banner straight away.
	/// </summary>
	private bool bannersJustTurnedOn;
	
	[Serializable]
	public class Settings
	{
		public string FB_placement_id;
		public Settings() {}

	}
	
	void Awake()
	{
		m_component = this;
		settings = null;
		// Placement ids always come from the android settings.
		settings = android;
	}
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine (LoadAndDisplayBanners ());
	}
	
	// Update is called once per frame
	void Update ()
	{
		banneradsPossible = false;
		
		if (FrontEnd.comp.bannerpossibletimer > 0.0f)
		{
			FrontEnd.comp.bannerpossibletimer -= Time.deltaTime; 
		}
		
		// The timer is kept between 0 and 2 seconds, and the clamp makes it land on exactly 0.0,
		// which the equality check below needs.
		if (FrontEnd.comp.bannerpossibletimer < 0.0f)
		{
			FrontEnd.comp.bannerpossibletimer = 0.0f;
		}
		
		if (FrontEnd.comp.bannerpossibletimer > 2.0f)
		{
			FrontEnd.comp.bannerpossibletimer = 2.0f;
		}

		
		if(FrontEnd.comp.BanneradsPossible && FrontEnd.comp.bannerpossibletimer == 0.0f)
		{
			banneradsPossible = true;
		}
		
		// Removal runs every frame while banners are off; a load runs only on the frame they
		// switch from off to on.
		if (PlayerProgress.GetNoAdverts() == 1 || !banneradsPossible)
		{
			RemoveBanners();
		}
		else if (!prevBanneradsPossible) 
		{
			// we have just redisplayed the ads
			LoadAndDisplayBannersNow(true);
		}
		prevBanneradsPossible = banneradsPossible;
	}
	
	
	public void RemoveBanners()
	{
		if (PlayerProgress.GetNoBanners() == 1)
		{
			return;
		}
		
		Common.FBAN.Instance.RemoveBanner(settings.FB_placement_id);
		
		if (AMAManager.system.isShowingBanner)
		{
			AMAManager.system.RemoveBanner();
			StartCoroutine(CleanUpStrayBanners());
		}
	}

	private IEnumerator CleanUpStrayBanners()
	{
		// Removes the Amazon banner again 1, 3 and 8 seconds after the first removal.
		yield return new WaitForSeconds(1.0f);
		AMAManager.system.RemoveBanner();
		yield return new WaitForSeconds(2.0f);
		AMAManager.system.RemoveBanner();
		yield return new WaitForSeconds(5.0f);
		AMAManager.system.RemoveBanner();
	}
	
	private IEnumerator LoadAndDisplayBanners()
	{
		while (true)
		{
			yield return new WaitForSeconds (20f);
			if (PlayerProgress.GetNumberOfSectionsStarted () > 1)
			{
				if (!bannersJustTurnedOn)
				{
					LoadAndDisplayBannersNow (false);
				}
				bannersJustTurnedOn=false;
			}
		}
	}

	private void LoadAndDisplayBannersNow(bool justTurnedOn)
	{
		if (PlayerProgress.GetNoBanners() == 1)
		{
			return;
		}
	
		// attempt to reliably remove any previous banners
		Common.FBAN.Instance.RemoveBanner(settings.FB_placement_id);
		AMAManager.system.RemoveBanner();
		
		if (PlayerProgress.GetNoAdverts() != 1 && PlayerProgress.GetNumberOfSectionsStarted() > 1 && banneradsPossible)
		{
			if (toggle == 1)
			{
				AMAManager.system.LoadAndShowBanner(AMA.BannerPosition.Bottom, AmazonAdLoaded);
			}
			else
			{
				Common.FBAN.Instance.LoadBanner(settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Bottom, FBAdLoaded);
			}
			// Loads alternate Amazon, Facebook, Amazon and so on, but a failed Amazon load falls
			// back to Facebook in AmazonAdLoaded.
			toggle ^= 1;
			
			if (justTurnedOn) { bannersJustTurnedOn = true; }
		}
	}
	
	void AmazonAdLoaded (bool success)
	{
		if (success)
		{
		}
		else
		{
			// couldnt display the amazon ad so display facebook one
			Common.FBAN.Instance.LoadBanner(settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Bottom, FBAdLoaded);
		}
	}
	
	void FBAdLoaded (bool success)
	{
		if (success)
		{
			Common.FBAN.Instance.ShowBanner(settings.FB_placement_id);
		}
		else
		{
		}
	}
}
