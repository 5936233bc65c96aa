// Stand-in for the Unity Ads wrapper: it initialises on a later frame, an ad is always ready and a shown ad is watched to the end on a later frame.
using System;
using UnityEngine;

namespace Common
{
	public class UAdsManager : MonoBehaviour
	{
		public static UAdsManager system { get; private set; }

		public bool isInitialised { get; private set; }

		void Awake()
		{
			system = this;
		}

		public void Init(Action<bool> onInitialised)
		{
			Later.Run(() =>
			{
				isInitialised = true;
				if (onInitialised != null)
					onInitialised(true);
			});
		}

		public bool IsAdAvailable(string placement)
		{
			return true;
		}

		// The callback gets (shown, finished).
		public void ShowAd(string placement, Action<bool, bool> onComplete)
		{
			Later.Run(() => onComplete(true, true));
		}
	}
}
