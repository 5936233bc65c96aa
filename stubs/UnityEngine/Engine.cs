// Stand-in for the Unity engine (nothing is drawn): the stand-in's own API, for the start (host/) and tests only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static void RegisterScene(string name, Action build) { Runtime.s_Scenes[name] = build; }

		// An asset as Unity loads it: init sets its inspector values, then Awake and OnEnable are sent.
		public static T CreateAsset<T>(Action<T> init) where T : ScriptableObject
		{
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			init(asset);
			Runtime.Send(asset, "Awake");
			Runtime.Send(asset, "OnEnable");
			return asset;
		}

		public static void Frame() { Runtime.Frame(); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.deltaTime - 1e-3);
			for (int i = 0; i < frames; i++) Runtime.Frame();
		}

		public static void Touch(int fingerId, Vector2 pixelPosition, TouchPhase phase) { Input.Feed(fingerId, pixelPosition, phase); }
		public static void Key(KeyCode key) { Input.s_PendingKeys.Add(key); }

		public static void Reset() { Runtime.Reset(); }

		public static void Quit()
		{
			Runtime.SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static GameObject[] AllGameObjects { get { return Runtime.s_Objects.ToArray(); } }

		// Exceptions thrown by messages and coroutines (logged to standard error, as Unity logs them).
		public static IList<Exception> Exceptions { get { return Runtime.s_Exceptions; } }

		public static void SetPersistentDataPath(string path) { Application.s_PersistentDataPath = path; PlayerPrefs.Unload(); }
		public static void SetScreenSize(int width, int height) { Screen.s_Width = width; Screen.s_Height = height; }
	}
}
