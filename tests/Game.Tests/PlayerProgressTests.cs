using System;
using UnityEngine;
using Xunit;

// The saved progress, through the game code that keeps it: a fresh game in its own data folder.
public class PlayerProgressTests : GameTest
{
	public PlayerProgressTests()
	{
		StartGame();
	}

	[Fact]
	public void TokensBelowTheCapComeBackOnTime()
	{
		PlayerProgress.SetTokens(PlayerProgress.getMaxRegenTokens() - 2);
		Info.comp.UpDateTokenText();
		int now = (int)DateTime.Now.TimeOfDay.TotalSeconds;
		Assert.InRange(PlayerProgress.getTokenTime() - now, 1198, 1200);
		Assert.EndsWith("(" + PlayerProgress.makeasmalltimestring(PlayerProgress.getTokenTime() - now) + ")", Info.comp.tokensText.text);

		// A token is due a second ago, while the game was not running.
		PlayerPrefs.SetInt("tokentime", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1);
		PlayerPrefs.Save();
		RestartGame();
		Assert.Equal(PlayerProgress.getMaxRegenTokens() - 1, PlayerProgress.GetTokens());
		Assert.InRange(PlayerProgress.getTokenTime() - (int)DateTime.Now.TimeOfDay.TotalSeconds, 1197, 1200);
	}
}
