using System;
using System.Collections.Generic;
using UnityEngine;

// What a player sees, one line each, in screen pixels (origin bottom-left).
public static class ScreenList
{
	public static List<string> Lines()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Engine.AllGameObjects)
		{
			NuiRoot root = go.GetComponent<NuiRoot>();
			if (root != null)
				AddNuiControls(root, lines);
		}
		return lines;
	}

	// Each shown Nui control below the root whose centre is on screen: kind, name, centre, picture, text.
	static void AddNuiControls(NuiControl parent, List<string> lines)
	{
		foreach (NuiControl c in parent.children)
		{
			NuiControlRenderer r = c.controlRenderer;
			NuiText text = c as NuiText;
			NuiPicture picture = c as NuiPicture;
			if (r != null && !c.hidden && c.colour.a > 0f && (text == null || text.text.Length > 0))
			{
				// The touch path backwards: renderer space to -1..1 to pixels.
				Vector2 half = NuiHelper.OrthoSize(r) * 0.5f;
				Rect offset = NuiHelper.TransformTouchBoxRect(new Rect(), r);
				Rect b = c.bounds;
				float x = (((b.xMin + b.xMax) * 0.5f + offset.x) / half.x + 1f) * 0.5f * Screen.width;
				float y = (((b.yMin + b.yMax) * 0.5f + offset.y) / half.y + 1f) * 0.5f * Screen.height;
				if (x >= 0f && x <= Screen.width && y >= 0f && y <= Screen.height)
				{
					string line = c.GetType().Name + " " + c.name + " at " + Math.Round(x) + " " + Math.Round(y);
					if (picture != null && picture.textureName != null)
						line += " " + picture.textureName;
					if (c.locked)
						line += " locked";
					if (c.disabled)
						line += " disabled";
					if (text != null)
						line += " \"" + text.text.Replace("\n", " ") + "\"";
					lines.Add(line);
				}
			}
			AddNuiControls(c, lines);
		}
	}
}
