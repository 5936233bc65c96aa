using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The start's commands, one a line; the tests drive the game through them too.
public static class Commands
{
	const int FramesAfterCommand = 5;
	const int MoveFrames = 10;

	// Registers the scenes, sets where the game keeps its files, loads "Boot" and runs its frames.
	public static void Start(string persistentDataPath)
	{
		Register("Boot", BootScene.Build);
		Register("Main", MainScene.Build);
		Engine.SetPersistentDataPath(persistentDataPath);
		// A landscape phone: the layout is 1024 units high and 16:9 wide (the board and map are wider than high).
		Engine.SetScreenSize(1136, 640);
		Application.LoadLevel("Boot");
		Engine.Run(1f);
	}

	static void Register(string name, Action build)
	{
		Engine.RegisterScene(name, () =>
		{
			build();
			Console.WriteLine("Scene loaded: " + name);
		});
	}

	// Runs one command; returns what it prints, or null for quit.
	public static string Run(string line)
	{
		string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return "";
		switch (w[0])
		{
			case "tap":
				Vector2 p = Point(w, 1);
				Engine.Touch(0, p, TouchPhase.Began);
				Engine.Frame();
				Engine.Touch(0, p, TouchPhase.Ended);
				Engine.Frame();
				break;
			case "drag":
				Move(Point(w, 1), Point(w, 3));
				break;
			case "pinch":
				Pinch(Point(w, 1));
				break;
			case "key":
				if (w.Length < 2 || w[1] != "escape")
					return "unknown key: " + line;
				Engine.Key(KeyCode.Escape);
				break;
			case "wait":
				Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return "";
			case "screen":
				List<string> lines = ScreenList.Lines();
				lines.Insert(0, "screen " + Screen.width + " x " + Screen.height);
				return string.Join(Environment.NewLine, lines);
			case "quit":
				Engine.Quit();
				return null;
			default:
				return "unknown command: " + line;
		}
		for (int i = 0; i < FramesAfterCommand; i++)
			Engine.Frame();
		return "";
	}

	static Vector2 Point(string[] w, int i)
	{
		return new Vector2(float.Parse(w[i], CultureInfo.InvariantCulture), float.Parse(w[i + 1], CultureInfo.InvariantCulture));
	}

	static void Move(Vector2 from, Vector2 to)
	{
		Engine.Touch(0, from, TouchPhase.Began);
		Engine.Frame();
		for (int i = 1; i <= MoveFrames; i++)
		{
			Engine.Touch(0, from + (to - from) * ((float)i / MoveFrames), TouchPhase.Moved);
			Engine.Frame();
		}
		Engine.Touch(0, to, TouchPhase.Ended);
		Engine.Frame();
	}

	// Two fingers either side of the centre move toward each other (zooming out).
	static void Pinch(Vector2 centre)
	{
		const float from = 200f, to = 50f;
		for (int i = 0; i <= MoveFrames; i++)
		{
			float d = from + (to - from) * i / MoveFrames;
			TouchPhase phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
			Engine.Touch(0, centre - new Vector2(d, 0f), phase);
			Engine.Touch(1, centre + new Vector2(d, 0f), phase);
			Engine.Frame();
		}
		Engine.Touch(0, centre - new Vector2(to, 0f), TouchPhase.Ended);
		Engine.Touch(1, centre + new Vector2(to, 0f), TouchPhase.Ended);
		Engine.Frame();
	}
}
