using System;
using System.IO;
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
		Assert.True(done());
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
		IAP.TestStore.SetProducts(null);
		IAP.TestStore.SetPurchaseResult(IAP.PurchaseResult.Failed);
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
	}
}
