/*
 * Posts tweets with an attached image through the Prime31 Twitter plugin on Android, and rewards
 * the player when a post succeeds. Start initialises the plugin with the serialized key and
 * secret. It then runs two coroutines that download share images into byte buffers and write each
 * one to the persistent data folder. getPuzzleImageBytes fills a third buffer the same way when it
 * is run. PostTweet picks one buffer and posts at once if logged in, or after login otherwise.
 * TwitterManager's request-finished event drives doTweetSuccessStuff, which grants tokens by
 * Popup's post type and a tweet counter kept in PlayerProgress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class Twitter : MonoBehaviour
{
	/// <summary>
	/// Null until getIconBytes resumes after its download; PostTweet reads whatever is here when it
	/// is called.
	/// </summary>
	private byte[] iconImg;
	private WWW iconImgWWW;

	private byte[] iconImgChallenge;
	private WWW iconImgWWWChallenge;

	private byte[] puzzleImg;
	private WWW puzzleImgWWW;

	private byte[] tweetImage;

	private string puzzleImagePath = "https://images.example/images/icon_1024x512.png";

	public Config twitterConfig;

	[Serializable]
	public class Config
	{
		public string key;
		public string secret;
	};
	
	public static Twitter comp { get { return m_component; } }
	/// <summary>
	/// Assigned in Awake, so comp is null until an instance has awoken, and then refers to the most
	/// recently awoken one.
	/// </summary>
	private static Twitter m_component = null;

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so a disabled component receives no plugin
	/// callbacks.
	/// </summary>
	void OnEnable()
	{
		// Listen to login and request events
		TwitterManager.loginSucceededEvent += loginDidSucceedEvent;
		TwitterManager.loginFailedEvent += loginDidFailEvent;

		TwitterManager.requestDidFinishEvent += requestSucceededEvent;
		TwitterManager.requestDidFailEvent += requestFailedEvent;

	}
	
	void OnDisable()
	{
		// Remove all event handlers
		TwitterManager.loginSucceededEvent -= loginDidSucceedEvent;
		TwitterManager.loginFailedEvent -= loginDidFailEvent;

		TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
		TwitterManager.requestDidFailEvent -= requestFailedEvent;
	}


	// Use this for initialization
	void Awake ()
	{
		m_component = this;
	}


	void Start ()
	{
		// Runs after Awake; the plugin must be initialised before PostTweet queries login state or
		// posts.
		TwitterAndroid.init(twitterConfig.key, twitterConfig.secret, "twitterplugin");
		StartCoroutine(getIconBytes("https://images.example/images/icon_1024x512.png"));
		StartCoroutine(getIconBytes2("https://images.example/images/iconChallenge_1024x512.png"));
	}

	public IEnumerator getIconBytes(string path)
	{
		iconImgWWW = new WWW(path);
		yield return iconImgWWW;

		// Bytes are kept even when the request failed; only a null or empty error writes the file,
		// overwriting any earlier copy.
		iconImg = iconImgWWW.bytes;
		Debug.Log("AW OUT getIconBytes" + iconImgWWW.error + "  " + Application.persistentDataPath);
		if(string.IsNullOrEmpty(iconImgWWW.error))
		{
			System.IO.File.WriteAllBytes(Application.persistentDataPath + "/iconImage.png", iconImg);
		}
	}

	public IEnumerator getIconBytes2(string path)
	{
		iconImgWWWChallenge = new WWW(path);
		yield return iconImgWWWChallenge;
		
		iconImgChallenge = iconImgWWWChallenge.bytes;
		Debug.Log("AW OUT getIcon2Bytes" + iconImgWWWChallenge.error + "  " + Application.persistentDataPath);
		if(string.IsNullOrEmpty(iconImgWWWChallenge.error))
		{
			System.IO.File.WriteAllBytes(Application.persistentDataPath + "/iconImageChallenge.png", iconImgChallenge);
		}
	}

	public IEnumerator getPuzzleImageBytes(string path)
	{
		puzzleImagePath = path;
		puzzleImgWWW = new WWW(path);
		yield return puzzleImgWWW;
		
		puzzleImg = puzzleImgWWW.bytes;
		Debug.Log("AW OUT getPuzzleImageBytes" + puzzleImgWWW.error + "  " + Application.persistentDataPath);
		if(string.IsNullOrEmpty(puzzleImgWWW.error))
		{
			System.IO.File.WriteAllBytes(Application.persistentDataPath + "/puzzleImage.png", puzzleImg);
		}
	}

	/// <summary>
	/// tweetType 2 picks the challenge icon, 1 picks the plain icon, and any other value, including
	/// 0, picks the puzzle image.
	/// </summary>
	public void PostTweet(string tweet, int tweetType)
	{
		string tmpImgPath;
		if(tweetType == 2)
		{
			tweetImage = iconImgChallenge;
			tmpImgPath = Application.persistentDataPath + "/iconImageChallenge.png";
		}
		else if(tweetType == 1)
		{
			tweetImage = iconImg;
			tmpImgPath = Application.persistentDataPath + "/iconImage.png";
		}
		else
		{
			tweetImage = puzzleImg;
			tmpImgPath = Application.persistentDataPath + "/puzzleImage.png";
		}
		
		if(TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.postStatusUpdate(tweet, tweetImage);
		}
		else
		{
			TwitterAndroid.showLoginDialog(false);
			// The array is passed now, so a later reassignment of tweetImage does not change what
			// this pending tweet posts.
			StartCoroutine(tweetWhenLoggedIn(tweet, tweetImage));
		}
		
	}
	
	private IEnumerator tweetWhenLoggedIn(string tweet, byte[] tweetImg)
	{
		// Checks once per frame with no timeout; the post happens on the first frame where
		// isLoggedIn returns true.
		while(!TwitterAndroid.isLoggedIn())
		{
			yield return null;
		}
		
		TwitterAndroid.postStatusUpdate(tweet, tweetImg);
		yield return null;
	}
	
	void loginDidSucceedEvent(string username)
	{
	}
	void loginDidSucceedEvent()
	{
	}
	void loginDidFailEvent(string error)
	{
	}
	void twitterInitializedEvent()
	{
	}
	void requestSucceededEvent(object response)
	{
		// Both overloads share the same reward logic.
		doTweetSuccessStuff();
	}
	void requestSucceededEvent()
	{
		doTweetSuccessStuff();
	}

	void doTweetSuccessStuff()
	{
		// Post types 0 and 2 share a counter. A count of 0 grants tokens; later tweets only
		// increment it, until it exceeds NumTweetsForFreeToken and is reset to 0. With that
		// setting at 3, tweets 1 and 5 grant tokens and tweets 2 to 4 do not.
		if(Popup.comp.facebookposttype == 0 || Popup.comp.facebookposttype == 2)
		{
			if(PlayerProgress.GetNumTwitterTweets() == 0)
			{
				PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForTweet"));
				PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets() + 1);
			}
			else
			{
				PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets() + 1);
				
				int numTweets = PlayerProgress.GetNumTwitterTweets();
				int numTweetsForFree = Dravevia.ConfigHandler.GetInt("NumTweetsForFreeToken");
				if(numTweets > numTweetsForFree)
				{
					PlayerProgress.SetNumTwitterTweets(0);
				}
				
			}
		}
		if(Popup.comp.facebookposttype == 1)
		{
			// Type 1 grants NumTokensForQuestTweet on every success and never touches the tweet
			// counter.
			PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForQuestTweet"));
		}
		// Logged for every finished request, whatever the post type.
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWEETED_TO_TWITTER);
	}
	
	public void requestFailedEvent(string error)
	{
	}
}
