using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Dravevia;
using UnityEngine;
using Xunit;

/// <summary>
/// The four data files in src/Resources, read by the game's own readers: every text label and config key the
/// code names is there, and every layout deals and clears by FrontEnd's rules.
/// </summary>
public class DataFileTests : GameTest
{
	// The game's sources, found from this file's own place in the checkout.
	static string SourceText([CallerFilePath] string me = "")
	{
		string src = Path.Combine(Path.GetDirectoryName(me), "..", "..", "src");
		return string.Concat(Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));
	}

	static T Add<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void EveryLabelTheCodeNamesIsInTheTextTable()
	{
		TextHandler.SetUpTextFile(Data.instance.GetText("TGtext"), Example.lang.ENGLISH.ToString());
		Add<TextDataCreator>().setupPuzzles();
		Add<Achievements>().setupAchievements();
		Exchange exchange = Add<Exchange>();

		List<string> labels = Regex.Matches(SourceText(), "TextHandler\\s*\\.\\s*GetString\\s*\\(\\s*\"([^\"]+)\"\\s*\\)").Select(m => m.Groups[1].Value).ToList();
		Assert.Contains("okMess", labels);
		for (int i = 1; i <= 20; i++)
		{
			labels.Add("PCstatuslevel" + i + "Mess");
		}
		foreach (Quests.questType qt in Enum.GetValues(typeof(Quests.questType)))
		{
			labels.Add("quest" + qt.ToString().ToLower() + "Mess");
		}
		foreach (Achievements.achievementData a in Achievements.comp.achievements.Take(10))
		{
			labels.AddRange(new[] { a.title, a.task1, a.task2 });
		}
		for (int i = 0; i < exchange.HowManyCoinsItems(); i++)
		{
			labels.Add(exchange.GetItemNameForCoinNumber(i, 0));
		}
		for (int i = 0; i < exchange.HowManyTokensItems(); i++)
		{
			labels.Add(exchange.GetItemNameForTokenNumber(i, 0));
		}
		foreach (string id in new[] { "wbmj.iap.special.coindoubler", "wbmj.iap.special.removeads" })
		{
			labels.Add(exchange.getNameStringFromProductID(id, 0));
			labels.Add(exchange.getNameStringFromProductID(id, 1));
		}
		List<string> missing = labels.Distinct().Where(l => TextHandler.GetString(l) == "@@@@").ToList();
		for (int p = 0; p < 400; p++)
		{
			if (TextDataCreator.comp.getPuzzleNameString(p) == "@@@@")
			{
				missing.Add("puzzle name " + p);
			}
		}
		for (int t = 0; t < 45; t++)
		{
			if (TextDataCreator.comp.getTrophyWord(t) == "@@@@" || TextDataCreator.comp.GetTrophyCollectionName(t) == "@@@@")
			{
				missing.Add("trophy " + t);
			}
		}
		Assert.Empty(missing);
		// Popup2 inserts the section's name at "xxxx" in the English share texts.
		Assert.Contains("xxxx", TextHandler.GetString("PCthemedsectionMess") + " " + TextHandler.GetString("getitfreeMess"));
		Assert.Contains("xxxx", TextHandler.GetString("MJthemedsectionTwitterMess") + "\n\r" + TextHandler.GetString("MJtwitterURLMess"));
	}

	[Fact]
	public void EveryConfigKeyTheCodeReadsIsSet()
	{
		ConfigHandler.Init(Data.instance.GetText("config"));
		List<string> keys = Regex.Matches(SourceText(), "ConfigHandler\\s*\\.\\s*GetInt\\s*\\(\\s*\"([^\"]+)\"\\s*\\)").Select(m => m.Groups[1].Value).Distinct().ToList();
		Assert.NotEmpty(keys);
		Assert.DoesNotContain(keys, k => !ConfigHandler.KeyExists(k) || ConfigHandler.GetInt(k) < 0);
	}

	[Fact]
	public void TheAchievementsDivideBySetAmounts()
	{
		Achievements achievements = Add<Achievements>();
		achievements.setupAchievements();
		for (int i = 0; i < 10; i++)
		{
			Achievements.achievementData a = achievements.achievements[i];
			Assert.NotEqual(Achievements.achievementType.INVALIDTYPE, a.type);
			Assert.True(a.num > 0 && (a.type != Achievements.achievementType.SPECIFICPUZZLE || a.num < 400));
		}
	}

	/// <summary>
	/// Each distinct layout is dealt by FrontEnd's own InitialSetupOfTiles in the started game, for its first
	/// puzzle's place on the map; then the stored removal order must clear the dealt board pair by pair with
	/// IsThisTileFree.
	/// </summary>
	[Fact]
	public void EveryLayoutDealsAndClearsByFrontEndRules()
	{
		StartGame();
		TextDataCreator data = TextDataCreator.comp;
		FrontEnd board = FrontEnd.comp;

		int[] seen = new int[3];
		HashSet<string> layouts = new HashSet<string>();
		for (int p = 0; p < 400; p++)
		{
			int n = data.getNumTilesInPuzzle(p);
			Assert.True(n > 0 && n <= 144 && n % 2 == 0, "puzzle " + p + " has " + n + " tiles");
			if (p < 399)
			{
				seen[data.getDifficulty(p)]++;
			}
			string key = string.Join(" ", Enumerable.Range(0, n).Select(i => data.getTileXCoordfromPuzzle(i, p) + "," + data.getTileYCoordfromPuzzle(i, p) + "," + data.getTileZCoordfromPuzzle(i, p)));
			if (!layouts.Add(key))
			{
				continue;
			}
			// Set as Grid.MakeThePuzzle sets them before it deals; a failed deal leaves zeros in the order.
			Grid.comp.puzzledoing = p;
			Grid.comp.gridX = p % 25;
			Grid.comp.gridY = p / 25;
			Array.Clear(board.OrderToRemove);
			board.InitialSetupOfTiles(p);
			Assert.Equal(key.Split(' ').Order(), Enumerable.Range(0, n).Select(i => board.tilelayoutinfo[i].xco + "," + board.tilelayoutinfo[i].yco + "," + board.tilelayoutinfo[i].zco).Order());
			Assert.True(Clears(board, n), "puzzle " + p + " does not deal and clear");
		}
		// The 24-hour challenge draws puzzles 0 to 398 until one has the difficulty it wants.
		Assert.DoesNotContain(0, seen);
	}

	// The dealt board has every tile's cells filled, and the stored pairs come off it in order: both of each pair
	// free and of one face.
	static bool Clears(FrontEnd board, int n)
	{
		bool[] dealt = (bool[])board.boardspacefree.Clone();
		for (int i = 0; i < n; i++)
		{
			board.FillInFreeWhenATileIsReplaced(i);
		}
		if (!dealt.SequenceEqual(board.boardspacefree))
		{
			return false;
		}
		for (int k = 0; k < n; k += 2)
		{
			int a = board.OrderToRemove[k], b = board.OrderToRemove[k + 1];
			if (a / 4 != b / 4 || a == b || !board.IsThisTileFree(a) || !board.IsThisTileFree(b))
			{
				return false;
			}
			foreach (int t in new[] { a, b })
			{
				board.tilelayoutinfo[t].onoroff = 0;
				board.FreeATileFromTheBoard(t);
			}
		}
		return true;
	}
}
