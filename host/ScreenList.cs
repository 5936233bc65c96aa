using System.Collections.Generic;

// What a player sees, one line each, in screen pixels (origin bottom-left).
public static class ScreenList
{
	public static List<string> Lines()
	{
		List<string> lines = new List<string>();
		return lines;
	}
}
