// Stand-in for the Facebook SDK: init is only logged, and a share succeeds on a later frame as the local player.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
		string RawResult { get; }
	}

	public static class FB
	{
		class ShareResult : IShareResult
		{
			public bool Cancelled { get { return false; } }
			public string Error { get { return null; } }
			public string RawResult { get; set; }
		}

		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
		{
			Debug.Log("Facebook: init");
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
		{
			Debug.Log("Facebook: share " + contentURL + " " + contentTitle);
			Later.Run(() => callback(new ShareResult { RawResult = "{\"postId\":\"1\"}" }));
		}
	}
}
