using UnityEngine;

// The Main scene as its inspector sets it up: a GameObject for each component it holds.
static class MainScene
{
	public static void Build()
	{
		new GameObject("LocalNotifications").AddComponent<LocalNotifications>();
	}
}
