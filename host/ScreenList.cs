using System;
using System.Collections.Generic;
using System.Reflection;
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
		if (Grid.comp != null && Grid.comp.viewMode == 0f)
			AddBoardTiles(lines);
		if (Grid.comp != null)
			AddMapIcons(lines);
		// The ad SDKs' banner along the bottom of the screen.
		if (AMAManager.system != null && AMAManager.system.isShowingBanner)
			lines.Add("Banner ad (Amazon) at 568 25");
		if (Common.FBAN.Instance.isShowingBanner)
			lines.Add("Banner ad (Audience Network) at 568 25");
		return lines;
	}

	// Each puzzle icon shown on the map: column,row, centre, picture (locked, open, played or beaten
	// by difficulty). The centre is Grid's map tap test backwards (icons drawn 1.2 times their size).
	static void AddMapIcons(List<string> lines)
	{
		Camera cam = Example.comp.referenceCamera;
		foreach (SuSprite icon in FrontEnd.comp.puzzleMapIconSprites)
		{
			if (!icon.gameObject.activeInHierarchy || icon.color.a <= 0f)
				continue;
			Vector3 p = icon.transform.localPosition;
			float x = (p.x * 1.2f / (cam.orthographicSize * cam.aspect) + 1f) * 0.5f * Screen.width;
			float y = ((p.y * 1.2f - Grid.comp.GridBoxOffset * 0.5f) / cam.orthographicSize + 1f) * 0.5f * Screen.height;
			if (x < 0f || x > Screen.width || y < 0f || y > Screen.height)
				continue;
			lines.Add("MapIcon " + icon.name + " at " + Math.Round(x) + " " + Math.Round(y) + PictureName(Example.comp.gridBlendRenderer, icon));
		}
	}

	// Each board tile on the board while it is in play: slot, centre, picture, and whether it is
	// free (lit), selected or flashing (the last pair's hint). The centre is Grid's gridtouch hit
	// test backwards.
	static void AddBoardTiles(List<string> lines)
	{
		FrontEnd f = FrontEnd.comp;
		Camera cam = Example.comp.referenceCamera;
		for (int i = 0; i < f.mahjongtiles.Length; i++)
		{
			SuSprite tile = f.mahjongtiles[i];
			if (f.tilelayoutinfo[i].onoroff != 1 || !tile.gameObject.activeInHierarchy)
				continue;
			Vector3 p = tile.transform.localPosition;
			float x = (p.x / (cam.orthographicSize * cam.aspect) + 1f) * 0.5f * Screen.width;
			float y = ((p.y + 96f - Grid.comp.GridBoxOffset * 0.5f) / cam.orthographicSize + 1f) * 0.5f * Screen.height;
			string line = "Tile " + i + " at " + Math.Round(x) + " " + Math.Round(y) + PictureName(Example.comp.lisamosaicBlendRenderer, tile);
			if (f.tilelayoutinfo[i].isfree == 1)
				line += " free";
			if (i == Grid.comp.tile1highlighted || i == Grid.comp.tile2highlighted)
				line += " selected";
			if (f.tilelayoutinfo[i].colorprogramactive && f.tilelayoutinfo[i].colorprogram == FrontEnd.colprog.FADEUPDOWN2TOIDEAL)
				line += " flashing";
			lines.Add(line);
		}
	}

	static readonly FieldInfo subTextures = typeof(TextureAtlas).GetField("m_SubTextures", BindingFlags.NonPublic | BindingFlags.Instance);

	// " name" of the atlas picture whose frame the sprite shows.
	static string PictureName(NuiControlRenderer renderer, SuSprite sprite)
	{
		Dictionary<string, TextureAtlas.SubTexture> pictures = (Dictionary<string, TextureAtlas.SubTexture>)subTextures.GetValue(renderer.textureAtlas);
		string name = "";
		foreach (KeyValuePair<string, TextureAtlas.SubTexture> picture in pictures)
			if (picture.Value.uvMin == sprite.minUV && picture.Value.uvMax == sprite.maxUV)
				name += " " + picture.Key;
		return name;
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
