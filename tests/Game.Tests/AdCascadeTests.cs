/*
 * Each test puts only the chosen provider managers on one "Ads" object, creates a cascade, and
 * advances simulated time with Engine.Run and Engine.Frame. It then reads which provider served
 * each video from the saved start point. The field initializers capture the start point and the
 * status of puzzles 0 and 1 before the test body runs. Dispose writes them back before the base
 * cleanup, so no test leaves its progress for the next.
 */
using System;
using UnityEngine;
using Xunit;

// The game's rotation of rewarded videos and interstitials between the ad providers that have an ad
// (the SDK stand-ins always have one ready and answer on the next frame).
public class AdCascadeTests : GameTest
{
	/// <summary>
	/// Provider numbers as the cascade saves them in the start point; the rotation asserted below
	/// runs through them in this order.
	/// </summary>
	const int Vungle = 1, Chartboost = 2, Tapjoy = 3, Unity = 4;
	readonly int savedStartPoint = PlayerProgress.GetVideoAdvertStartPoint();
	/// <summary>
	/// Only puzzles 0 and 1 are saved, because PolledInterstitialCascade changes only those two.
	/// </summary>
	readonly int[] savedStatus = { PlayerProgress.GetStatusOfThisPuzzle(0), PlayerProgress.GetStatusOfThisPuzzle(1) };
	/// <summary>
	/// Count completion callbacks; none arrives until a frame has passed after the show.
	/// </summary>
	int videosWatched, interstitialsClosed;

	public override void Dispose()
	{
		PlayerProgress.SetVideoAdvertStartPoint(savedStartPoint);
		PlayerProgress.UpdateStatusOfThisPuzzle(0, 0, savedStatus[0]);
		PlayerProgress.UpdateStatusOfThisPuzzle(1, 0, savedStatus[1]);
		base.Dispose();
	}

	// The cascade after its first availability check (1 s) and after it read the saved start point (3 s).
	VideoAdCascade VideoCascade(int startPoint, params Type[] providers)
	{
		// The GameObject constructor adds one component per type given, so leaving a manager type
		// out is how a test takes that provider away.
		new GameObject("Ads", providers);
		PlayerProgress.SetVideoAdvertStartPoint(startPoint);
		VideoAdCascade cascade = new GameObject("VideoAdCascade").AddComponent<VideoAdCascade>();
		cascade.SetVideoOnCompleteAction(() => videosWatched++);
		Engine.Run(3.5f);
		return cascade;
	}

	// The provider a shown video came from: the cascade saves it when the video completes.
	static int WatchVideo(VideoAdCascade cascade, bool ignoreTapjoy)
	{
		Assert.True(cascade.ShowAVideoAd(ignoreTapjoy));
		// One frame lets the provider answer, so the completion callback runs and the start point
		// holds this video's provider before it is read.
		Engine.Frame();
		return PlayerProgress.GetVideoAdvertStartPoint();
	}

	static readonly Type[] AllVideoProviders = { typeof(VGLManager), typeof(CBManager), typeof(TJManager), typeof(Common.UAdsManager) };

	[Fact]
	public void VideosTakeTurnsAmongAllProviders()
	{
		// Start point 0 means no provider yet, so the rotation begins at 1, runs to 4 and wraps:
		// 1, 2, 3, 4, 1, 2.
		VideoAdCascade cascade = VideoCascade(0, AllVideoProviders);
		int[] shown = new int[6];
		for (int i = 0; i < shown.Length; i++)
			shown[i] = WatchVideo(cascade, false);
		Assert.Equal(new[] { Vungle, Chartboost, Tapjoy, Unity, Vungle, Chartboost }, shown);
		Assert.Equal(6, videosWatched);
	}

	[Fact]
	public void VideosSkipAProviderWithoutAnAd()
	{
		// With provider 2 absent, the turn passes from 1 straight to 3, giving 1, 3, 4, 1.
		VideoAdCascade cascade = VideoCascade(0, typeof(VGLManager), typeof(TJManager), typeof(Common.UAdsManager));
		Assert.Equal(Vungle, WatchVideo(cascade, false));
		Assert.Equal(Tapjoy, WatchVideo(cascade, false));
		Assert.Equal(Unity, WatchVideo(cascade, false));
		Assert.Equal(Vungle, WatchVideo(cascade, false));
	}

	[Fact]
	public void VideosCanLeaveTapjoyOut()
	{
		// Saved point 2 with ignoreTapjoy set: the next after 2 would be 3, which is left out, so
		// 4 follows, then the rotation wraps to 1.
		VideoAdCascade cascade = VideoCascade(Chartboost, AllVideoProviders);
		Assert.Equal(Unity, WatchVideo(cascade, true));
		Assert.Equal(Vungle, WatchVideo(cascade, true));
	}

	[Fact]
	public void NoVideoBeforeTheFirstCheck()
	{
		new GameObject("Ads", AllVideoProviders);
		VideoAdCascade cascade = new GameObject("VideoAdCascade").AddComponent<VideoAdCascade>();
		// 0.5 s is before the first availability check at 1 s, so the show fails although every
		// manager has an ad.
		Engine.Run(0.5f);
		Assert.False(cascade.ShowAVideoAd(false));
	}

	[Fact]
	public void AShownProviderIsNotPickedAgainUntilItsVideoEnds()
	{
		VideoAdCascade cascade = VideoCascade(0, AllVideoProviders);
		// Each of the four shows takes a different provider; the fifth finds all four awaiting
		// their answer and fails. All four callbacks then arrive together on the next frame.
		for (int i = 0; i < 4; i++)
			Assert.True(cascade.ShowAVideoAd(false));
		Assert.False(cascade.ShowAVideoAd(false));
		Assert.Equal(0, videosWatched);
		Engine.Frame();
		Assert.Equal(4, videosWatched);
		Assert.True(cascade.IsAVideoAdAvailable());
	}

	// Interstitial caches are polled every 10 s once the player has started more than one section.
	InterstitialCascade PolledInterstitialCascade(params Type[] providers)
	{
		// Status 1 on puzzles 0 and 1 gives the two started sections that switch polling on.
		PlayerProgress.UpdateStatusOfThisPuzzle(0, 0, 1);
		PlayerProgress.UpdateStatusOfThisPuzzle(1, 0, 1);
		new GameObject("Ads", providers);
		InterstitialCascade cascade = new GameObject("InterstitialCascade").AddComponent<InterstitialCascade>();
		cascade.SetInterstitialOnCompleteAction(() => interstitialsClosed++);
		// At 9.5 s no poll has run, so nothing can be shown yet; one more second passes the 10 s
		// poll.
		Engine.Run(9.5f);
		Assert.False(cascade.ShowAnInterstitialAd());
		Engine.Run(1f);
		return cascade;
	}

	[Fact]
	public void InterstitialsTakeTurnsAmongAllProviders()
	{
		InterstitialCascade cascade = PolledInterstitialCascade(typeof(CBManager), typeof(AMAManager));
		// These two managers give three shows before one fails. After the frame closes all three,
		// a show succeeds again without waiting for another poll.
		for (int i = 0; i < 3; i++)
			Assert.True(cascade.ShowAnInterstitialAd());
		Assert.False(cascade.ShowAnInterstitialAd());
		Engine.Frame();
		Assert.Equal(3, interstitialsClosed);
		Assert.True(cascade.ShowAnInterstitialAd());
	}

	[Fact]
	public void InterstitialsSkipAProviderWithoutAnAd()
	{
		InterstitialCascade cascade = PolledInterstitialCascade(typeof(AMAManager));
		// This manager alone gives two shows before a third fails.
		Assert.True(cascade.ShowAnInterstitialAd());
		Assert.True(cascade.ShowAnInterstitialAd());
		Assert.False(cascade.ShowAnInterstitialAd());
		Engine.Frame();
		Assert.Equal(2, interstitialsClosed);
	}
}
