using System;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Shares the game's store page on Facebook with the player's message and the picture of the
/// puzzle just solved. A share that goes through raises postSuccessfulAction.
/// </summary>
public class FacebookWBCW : MonoBehaviour
{
	private static FacebookWBCW m_component;

	public static event Action<bool, string> postSuccessfulAction;

	// Set by Grid as "vN/puzzle.png", a path under the images folder.
	public string solvedPuzzlePictureName;

	public static FacebookWBCW comp
	{
		get { return m_component; }
	}

	void Awake()
	{
		m_component = this;
	}

	void OnDestroy()
	{
		m_component = null;
		postSuccessfulAction = null;
	}

	public void Post(string message)
	{
		Uri page = new Uri("https://play.google.com/store/apps/details?id=" + AndroidUtils.bundleid);
		Uri picture = new Uri("https://s3-eu-west-1.amazonaws.com/wbmj/images/" + solvedPuzzlePictureName);
		FB.ShareLink(page, message, message, picture, delegate(IShareResult result) {
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
			{
				Debug.Log("Facebook post not made: " + result.Error);
				return;
			}
			if (postSuccessfulAction != null)
			{
				postSuccessfulAction(true, result.RawResult);
			}
		});
	}
}
