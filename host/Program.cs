using System;
using System.IO;
using UnityEngine;

static class Program
{
	// The game's files (PlayerPrefs) go to the folder given as the first argument, else $WBMJ_DATA,
	// else ~/.local/share/wbmj.
	static void Main(string[] args)
	{
		string path = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("WBMJ_DATA");
		if (string.IsNullOrEmpty(path))
			path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "wbmj");
		Commands.Start(path);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Commands.Run(line);
			if (output == null)
				return;
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		Engine.Quit();
	}
}
