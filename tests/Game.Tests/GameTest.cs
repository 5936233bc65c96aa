using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine with its own persistent data folder.
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "wbmj-test-" + Guid.NewGuid().ToString("N"));
	// PlayerProgress keeps the player's data in statics for the whole run; each test puts them back.
	readonly FieldInfo[] progressFields = typeof(PlayerProgress).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
	readonly object[] progress;

	protected GameTest()
	{
		progress = Array.ConvertAll(progressFields, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
		Engine.Reset();
		Engine.SetPersistentDataPath(dataPath);
		// A new start of the program: progress is loaded again from this folder, and the SDKs'
		// static events hold no handlers of an earlier test's objects.
		typeof(PlayerProgress).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		foreach (Type t in typeof(IAP.Product).Assembly.GetTypes())
			foreach (EventInfo e in t.GetEvents(BindingFlags.Public | BindingFlags.Static))
			{
				FieldInfo f = t.GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Static);
				if (f != null)
					f.SetValue(null, null);
			}
	}

	// The game as the start runs it: the Boot scene, then the Main scene.
	protected void StartGame()
	{
		Commands.Start(dataPath);
	}

	// The player quits and runs the start again on the same folder: the progress is read back from
	// the file.
	protected void RestartGame()
	{
		Engine.Quit();
		Engine.Reset();
		typeof(PlayerProgress).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		StartGame();
	}

	// What the start's `screen` prints.
	protected static string ScreenText()
	{
		return Commands.Run("screen");
	}

	// The start's `tap` on the centre that `screen` gives for the first line starting with the
	// control's kind and name, e.g. "NuiButton mainmenubutton".
	protected static void Tap(string control)
	{
		foreach (string line in ScreenText().Split('\n'))
			if (line.StartsWith(control + " at "))
			{
				string[] w = line.Substring(control.Length + 4).Split(' ');
				Commands.Run("tap " + w[0] + " " + w[1].Trim());
				return;
			}
		Assert.Fail(control + " is not on screen:\n" + ScreenText());
	}

	// Runs frames until the condition holds, for at most ten seconds of game time.
	protected static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
			Engine.Frame();
		Assert.True(done(), ScreenText());
	}

	protected static void WaitFor(Popup.popupid screen)
	{
		RunUntil(() => Popup.comp.doingPopup && Popup.comp.popupID == screen && Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT);
	}

	// The day as the game counts it for the daily gift.
	protected static int Today()
	{
		return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
	}

	// What the game and the SDK stand-ins print meanwhile.
	protected static string Output(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static void TapAt(string line)
	{
		string[] w = line.Split(' ');
		Commands.Run("tap " + w[3] + " " + w[4].Trim());
	}

	// The start menu's Play button, listed after the challenge button of the same name.
	protected static void TapPlay()
	{
		TapAt(Array.FindLast(ScreenText().Split('\n'), l => l.StartsWith("NuiButton mainmenubutton at ")));
	}

	// A tap on the button under a popup label of that text.
	protected static void TapLabel(string text)
	{
		TapAt(Array.Find(ScreenText().Split('\n'), l => l.StartsWith("NuiFlowingText popuplabel at ") && l.TrimEnd().EndsWith("\"" + text + "\"")));
		Commands.Run("wait 1");
	}

	// The start, Play, and the first game screen's popups (the daily gift opened, the help, the
	// restore) each closed by its own button; returns the screens seen on the way.
	protected string Play()
	{
		StartGame();
		TapPlay();
		return CloseTheFirstPopups();
	}

	protected static string CloseTheFirstPopups()
	{
		string seen = "";
		for (int i = 0; i < 5 && !Popup.comp.doingPopup; i++)
			Commands.Run("wait 1");
		for (int i = 0; i < 10 && (Popup.comp.doingPopup || Popup.popupQueue[0] != Popup.popupid.NONE); i++)
		{
			RunUntil(() => Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT && (!Popup.comp.xButton.hidden || !Popup.comp.popupButton[0].hidden));
			seen += ScreenText();
			Tap(Popup.comp.xButton.hidden ? "NuiButton popupbutton" : "NuiButton popupxbutton");
			Commands.Run("wait 1");
		}
		Assert.False(Popup.comp.doingPopup);
		return seen;
	}

	// The board's tiles as `screen` lists them: "Tile 36 at 624 231 Tile Character 1.png free".
	protected static string[] Tiles()
	{
		return ScreenText().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("Tile ")).ToArray();
	}

	protected static string Picture(string tile)
	{
		return tile.Substring(0, tile.IndexOf(".png")).Split(new char[] { ' ' }, 6)[5];
	}

	// Taps the first free tile that has a free partner with the same picture, then the partner;
	// false when there is no such pair.
	protected static bool TapAFreePair()
	{
		string[] free = Tiles().Where(l => l.EndsWith(" free")).ToArray();
		string a = free.FirstOrDefault(t => free.Any(u => u != t && Picture(u) == Picture(t)));
		if (a == null)
			return false;
		TapAt(a);
		TapAt(free.First(u => u != a && Picture(u) == Picture(a)));
		return true;
	}

	// Taps pairs off, waiting while none is free (a popup or tip over the board), until it is empty.
	protected static void TapPairsOff()
	{
		for (int i = 0; i < 100 && Tiles().Length > 0; i++)
		{
			int tiles = Tiles().Length;
			if (!TapAFreePair() || Tiles().Length == tiles)
				Commands.Run("wait 1");
		}
		Assert.Empty(Tiles());
	}

	// Each test ends with no exception thrown in the game's messages and coroutines.
	public virtual void Dispose()
	{
		int exceptions = Engine.Exceptions.Count;
		string first = exceptions > 0 ? Engine.Exceptions[0].ToString() : "";
		Engine.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
		IAP.TestStore.SetProducts(null);
		IAP.TestStore.SetPurchaseResult(IAP.PurchaseResult.Failed);
		IAP.TestStore.SetRestored(null);
		for (int i = 0; i < progressFields.Length; i++)
		{
			FieldInfo f = progressFields[i];
			if (f.IsLiteral)
				continue;
			if (f.IsInitOnly && progress[i] is Array saved)
				Array.Copy(saved, (Array)f.GetValue(null), saved.Length);
			else if (!f.IsInitOnly)
				f.SetValue(null, progress[i] is Array a ? a.Clone() : progress[i]);
		}
		Assert.True(exceptions == 0, first);
	}
}
