// Stand-in for the Flurry ads wrapper: a fullscreen ad is always fetched, on a later frame.
using System;
using UnityEngine;

public class FAAManager : MonoBehaviour
{
	public static FAAManager system { get; private set; }

	void Awake()
	{
		system = this;
	}

	public void FetchAd(string adSpace, Action<bool> onFetched)
	{
		Later.Run(() => onFetched(true));
	}

	public void RemoveAd(string adSpace)
	{
	}
}

public static class FAARewards
{
	public static event Action onRewardGiven;
	public static int numRewards;
}
