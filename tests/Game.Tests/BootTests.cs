using System;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void StartShowsWelcomeToastLoadsDataAndReachesMain()
	{
		string output = Output(() => Commands.Start(dataPath));

		Assert.Contains("Toast: Welcome", output);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Null(Boot.instance);
		Assert.Equal(((TextAsset)Resources.Load("WBMJ_Puzzle", typeof(TextAsset))).text, Data.instance.GetText("WBMJ_Puzzle"));
		// No storage is mounted, so there is no expansion file path.
		Assert.Null(AndroidUtils.GetExpansionFilePath());
	}
}
