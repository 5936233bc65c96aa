// Stand-in for Prime31's Twitter plugin: login and posting succeed on a later frame as the local player.
using System;
using UnityEngine;

namespace Prime31
{
	public static class TwitterAndroid
	{
		static bool loggedIn;

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
			Debug.Log("Twitter: init");
		}

		public static bool isLoggedIn()
		{
			return loggedIn;
		}

		/// <summary>
		/// No dialog is shown: login succeeds on a later frame as "player", unlike Prime31's
		/// plugin, which opens Twitter's login page.
		/// </summary>
		public static void showLoginDialog(bool useExternalBrowser)
		{
			Later.Run(() =>
			{
				loggedIn = true;
				TwitterManager.LoginSucceeded("player");
			});
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			Debug.Log("Twitter: post " + status);
			Later.Run(() => TwitterManager.RequestFinished(status));
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void LoginSucceeded(string username)
		{
			if (loginSucceededEvent != null)
				loginSucceededEvent(username);
		}

		internal static void RequestFinished(object response)
		{
			if (requestDidFinishEvent != null)
				requestDidFinishEvent(response);
		}
	}
}
