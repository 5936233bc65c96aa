// Stand-in for the Unity engine (nothing is drawn): Application, Debug, Screen and SystemInfo.
using System;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public sealed class Application
	{
		internal static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		internal static string s_LoadedLevelName = "";

		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// This stub always reports English, whereas Unity returns the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; } }

		public static void LoadLevel(string name) { Runtime.LoadLevel(name, false); }

		// The scene is built at the start of the next frame.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			if (Runtime.s_Scenes.ContainsKey(levelName)) Runtime.s_PendingLoads.Add(new System.Collections.Generic.KeyValuePair<string, AsyncOperation>(levelName, op));
			else { Runtime.LoadLevel(levelName, true); op.m_Done = true; }
			return op;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public sealed class Screen
	{
		internal static int s_Width = 640, s_Height = 1136;
		/// <summary>
		/// The screen size is fixed at 640 by 1136 here, whereas Unity reports the real screen.
		/// </summary>
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
	}

	public sealed class SystemInfo
	{
		/// <summary>
		/// This stub returns the same fixed string every time, whereas Unity gives an identifier
		/// for each device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
	}
}
