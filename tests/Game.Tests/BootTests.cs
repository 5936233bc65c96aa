using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void StartShowsWelcomeToastLoadsDataAndReachesMain()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Commands.Start(dataPath);
		}
		finally
		{
			Console.SetOut(console);
		}

		Assert.Contains("Toast: Welcome", output.ToString());
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Null(Boot.instance);
		Assert.Equal(((TextAsset)Resources.Load("WBMJ_Puzzle", typeof(TextAsset))).text, Data.instance.GetText("WBMJ_Puzzle"));
		Assert.Empty(Engine.Exceptions);
	}
}
