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

	protected GameTest()
	{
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

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}
}
