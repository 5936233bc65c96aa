// Stand-in for the Facebook Audience Network wrapper: banners and interstitials load, and a shown interstitial closes on a later frame.
using System;
using UnityEngine;

namespace Common
{
	public class FBAN
	{
		public enum BannerHeight { BH50 }
		public enum BannerPosition { Bottom }

		public static FBAN Instance { get; } = new FBAN();

		public bool isShowingBanner { get; private set; }

		public void LoadBanner(string placementId, BannerHeight height, BannerPosition position, Action<bool> onLoaded)
		{
			Later.Run(() => onLoaded(true));
		}

		public void ShowBanner(string placementId)
		{
			isShowingBanner = true;
		}

		public void RemoveBanner(string placementId)
		{
			isShowingBanner = false;
		}

		/// <summary>
		/// Reports loaded even before LoadInterstitial; in Audience Network, an interstitial is
		/// loaded only after its load succeeds.
		/// </summary>
		public bool IsInterstitialLoaded(string placementId)
		{
			return true;
		}

		public void LoadInterstitial(string placementId, Action<bool> onLoaded)
		{
			Later.Run(() =>
			{
				if (onLoaded != null)
					onLoaded(true);
			});
		}

		public void ShowInterstitial(string placementId, Action onClosed)
		{
			Debug.Log("Interstitial ad: Audience Network");
			Later.Run(onClosed);
		}
	}
}
