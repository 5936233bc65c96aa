using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreExploreTests : GameTest
{
	static void TapTile(int tile)
	{
		foreach (string line in ScreenText().Split('\n'))
			if (line.StartsWith("Tile " + tile + " at "))
			{
				string[] w = line.Split(' ');
				Commands.Run("tap " + w[3] + " " + w[4].Trim());
				return;
			}
		Assert.Fail("no tile " + tile);
	}

	// Taps two free tiles of the same picture, as `screen` lists them.
	static bool TapAPair()
	{
		Dictionary<string, string> seen = new Dictionary<string, string>();
		foreach (string line in ScreenText().Split('\n'))
		{
			string[] w = line.Trim().Split(' ');
			if (w[0] != "Tile" || !line.Trim().EndsWith(" free"))
				continue;
			string picture = string.Join(" ", w, 5, w.Length - 6);
			if (seen.TryGetValue(picture, out string other))
			{
				Commands.Run(other);
				Commands.Run("tap " + w[3] + " " + w[4]);
				return true;
			}
			seen[picture] = "tap " + w[3] + " " + w[4];
		}
		return false;
	}

	[Fact]
	public void Explore()
	{
		PlayerProgress.UpdateStatusOfThisPuzzle(PlayerProgress.firstpuzzleX + 1, PlayerProgress.firstpuzzleY, 1);
		var log = new List<string>();
		StartGame();
		Commands.Run("wait 11");
		log.Add(ScreenText());
		Tap("NuiButton mainmenubutton");
		for (int i = 0; i < 3; i++) { RunUntil(() => Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT || !Popup.comp.doingPopup); if (Popup.comp.doingPopup) Commands.Run("key escape"); }
		FrontEnd f = FrontEnd.comp;
		for (int i = 0; i < 20 && TapAPair(); i += 2)
		{
			Commands.Run("wait 3");
			log.Add(i + " " + Time.time + " " + Popup.comp.popupID + " " + Popup.comp.doingPopup + " banner " + AMAManager.system.isShowingBanner + " possible " + FrontEnd.comp.BanneradsPossible + " timer " + FrontEnd.comp.bannerpossibletimer + " ngs " + Example.newGameStatus + " left " + Array.FindAll(f.tilelayoutinfo, t => t.onoroff == 1).Length + " coins " + PlayerProgress.GetCoins());
			if (Popup.comp.doingPopup) { log.Add(ScreenText()); Commands.Run("key escape"); }
		}
		Commands.Run("wait 10");
		log.Add(Time.time + " " + Popup.comp.popupID + " " + Popup.comp.doingPopup + " banner " + AMAManager.system.isShowingBanner + " possible " + FrontEnd.comp.BanneradsPossible);
		log.Add(ScreenText());
		log.Add("ERR " + string.Join("\n", Engine.Exceptions));
		System.IO.File.WriteAllLines("/tmp/store-explore.txt", log);
	}
}
