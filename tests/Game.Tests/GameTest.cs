using System;
using System.IO;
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
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}
}
