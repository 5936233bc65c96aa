using UnityEngine;

// The Boot scene as its inspector sets it up.
static class BootScene
{
	public static void Build()
	{
		new GameObject("Boot").AddComponent<Boot>();
	}
}
