using UnityEngine;

/// <summary>
/// Opens the game's page in the store the build is for, where the player can rate it. Grid
/// decides when to ask.
/// </summary>
public class RateThisApp : MonoBehaviour
{
	private static RateThisApp _instance;

	public static RateThisApp instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	public void RateNow()
	{
		// The same store links as Grid's promo buttons; Amazon ids carry an _amazon suffix.
		if (AndroidUtils.isAmazonBuild)
		{
			Application.OpenURL("amzn://apps/android?p=" + AndroidUtils.bundleid + "_amazon");
		}
		else
		{
			Application.OpenURL("market://details?id=" + AndroidUtils.bundleid);
		}
	}
}
