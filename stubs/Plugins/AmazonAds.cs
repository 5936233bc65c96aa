// Stand-in for the Amazon Mobile Ads wrapper: banners load, an interstitial is always loaded and a shown one closes on a later frame.
using System;
using UnityEngine;

public static class AMA
{
	public enum BannerPosition { Bottom }
}

public class AMAManager : MonoBehaviour
{
	public static AMAManager system { get; private set; }

	public bool isShowingBanner { get; private set; }

	void Awake()
	{
		system = this;
	}

	public void RemoveBanner()
	{
		isShowingBanner = false;
	}

	public void LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onLoaded)
	{
		Later.Run(() =>
		{
			isShowingBanner = true;
			onLoaded(true);
		});
	}

	public bool IsInterstitialLoaded()
	{
		return true;
	}

	public void LoadInterstitial(Action<bool> onLoaded)
	{
		Later.Run(() =>
		{
			if (onLoaded != null)
				onLoaded(true);
		});
	}

	// Returns whether the interstitial is shown.
	public bool ShowInterstitial(Action onClosed)
	{
		Debug.Log("Interstitial ad: Amazon");
		Later.Run(onClosed);
		return true;
	}
}
