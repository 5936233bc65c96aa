// Stand-in for Prime31's Google Play Game Services plugin: sign-in succeeds on a later frame as the local player.
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void authenticate()
		{
			Later.Run(() => signedIn = true);
		}

		public static void showAchievements()
		{
			Debug.Log("Play Game Services: achievements shown");
		}
	}
}
