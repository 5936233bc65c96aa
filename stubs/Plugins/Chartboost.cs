// Stand-in for the Chartboost wrapper: every location is cached, and a shown ad completes on a later frame.
using System;
using UnityEngine;

public class CBRewardedVideo
{
	public enum Result { AdDidComplete }
}

public class CBManager : MonoBehaviour
{
	public static CBManager system { get; private set; }

	void Awake()
	{
		system = this;
	}

	/// <summary>
	/// Every location counts as cached, even before any CacheInterstitial call; in Chartboost, a
	/// location is cached only after a cache request succeeds.
	/// </summary>
	public bool IsInterstitialCached(string location)
	{
		return true;
	}

	public void CacheInterstitial(string location, Action<bool> onCached)
	{
		Cached(onCached);
	}

	public void ShowInterstitial(string location, Action onClosed)
	{
		Debug.Log("Interstitial ad: Chartboost " + location);
		Closed(onClosed);
	}

	public void CacheMoreApps(Action<bool> onCached)
	{
		Cached(onCached);
	}

	public void ShowMoreApps(Action onClosed)
	{
		Debug.Log("More apps: Chartboost");
		Closed(onClosed);
	}

	public bool IsRewardedVideoCached(string location)
	{
		return true;
	}

	public void CacheRewardedVideo(string location)
	{
	}

	public void ShowRewardedVideo(string location, Action<int> onComplete)
	{
		Later.Run(() => onComplete((int)CBRewardedVideo.Result.AdDidComplete));
	}

	static void Cached(Action<bool> onCached)
	{
		Later.Run(() =>
		{
			if (onCached != null)
				onCached(true);
		});
	}

	static void Closed(Action onClosed)
	{
		Later.Run(() =>
		{
			if (onClosed != null)
				onClosed();
		});
	}
}
