// Stand-in for the cross-promotion "more games" page: loading and showing are only logged.
using UnityEngine;

namespace Common
{
	public static class MoreGames
	{
		public class Config
		{
			public string gameId;
			public SystemLanguage language;
			public bool live;
		}

		public static void Load(Config config)
		{
			Debug.Log("More games: load " + config.gameId + " " + config.language);
		}

		public static void Show()
		{
			Debug.Log("More games: show");
		}
	}
}
