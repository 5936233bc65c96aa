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
	/// Each distinct layout is dealt as InitialSetupOfTiles deals it for its first puzzle, with FrontEnd's own
	/// FindAFreePair, EngineerAFreePair and FreeATileFromTheBoard, and must come out whole; then the stored
	/// removal order must clear the dealt board pair by pair with IsThisTileFree.
	/// </summary>
	[Fact]
	public void EveryLayoutDealsAndClearsByFrontEndRules()
	{
		TextDataCreator data = Add<TextDataCreator>();
		data.setupPuzzles();
		Grid grid = Add<Grid>();
		FrontEnd board = Add<FrontEnd>();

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
			grid.puzzledoing = p;
			TextDataCreator.SetSeed((uint)(p % 25 + 1), (uint)(p / 25 + 1));
			Assert.True(Deal(board, data, p), "puzzle " + p + " does not deal");
			Assert.True(Clears(board, n), "puzzle " + p + " does not clear");
		}
		// The 24-hour challenge draws puzzles 0 to 398 until one has the difficulty it wants.
		Assert.DoesNotContain(0, seen);
	}

	// InitialSetupOfTiles' deal, without its sprites.
	static bool Deal(FrontEnd board, TextDataCreator data, int p)
	{
		int n = data.getNumTilesInPuzzle(p);
		for (int attempt = 0; attempt < 2; attempt++)
		{
			int[] order = Enumerable.Range(0, n).ToArray();
			for (int i = 0; i < n; i++)
			{
				int j = TextDataCreator.GetIntRandomRange(0, n - 1);
				int t = order[i];
				order[i] = order[j];
				order[j] = t;
			}
			for (int i = 0; i < board.boardspacefree.Length; i++)
			{
				board.boardspacefree[i] = true;
			}
			for (int i = 0; i < 144; i++)
			{
				board.tilelayoutinfo[i].onoroff = i < n ? 1 : 0;
				if (i < n)
				{
					board.tilelayoutinfo[i].xco = data.getTileXCoordfromPuzzle(order[i], p);
					board.tilelayoutinfo[i].yco = data.getTileYCoordfromPuzzle(order[i], p);
					board.tilelayoutinfo[i].zco = data.getTileZCoordfromPuzzle(order[i], p);
					board.FillInFreeWhenATileIsReplaced(i);
				}
			}
			int pairs = 0;
			for (int tries = 0; pairs < n / 2 && tries < 10; )
			{
				int found;
				while ((found = board.FindAFreePair()) != -1)
				{
					foreach (int t in new[] { found / 256, found % 256 })
					{
						board.tilelayoutinfo[t].onoroff = 0;
						board.FreeATileFromTheBoard(t);
					}
					board.OrderToRemove[pairs * 2] = found / 256;
					board.OrderToRemove[pairs * 2 + 1] = found % 256;
					pairs++;
					board.EngineerAFreePair();
				}
				if (pairs != n / 2)
				{
					board.EngineerAFreePair();
					tries++;
				}
			}
			if (pairs == n / 2)
			{
				return true;
			}
		}
		return false;
	}

	// Lays the dealt tiles back down and removes the stored pairs in order: both of each pair free and of one face.
	static bool Clears(FrontEnd board, int n)
	{
		for (int i = 0; i < n; i++)
		{
			board.tilelayoutinfo[i].onoroff = 1;
			board.FillInFreeWhenATileIsReplaced(i);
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
