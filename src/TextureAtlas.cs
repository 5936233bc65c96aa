using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pictures in one texture, read from text: the first line is the texture's width and height
/// in pixels, then one line a picture with its pixel frame (x and y from the top-left corner,
/// width, height) and then its name, which may hold spaces, e.g.
///     1024 1024
///     0 0 96 96 Hud_Undo_An.png
/// </summary>
public class TextureAtlas
{
    public class SubTexture
    {
        public Rect frame;
        public Vector2 uvMin;
        public Vector2 uvMax;
    }

    public TextureAtlas(string text)
    {
        string[] lines = text.Split('\n');
        string[] size = lines[0].Trim().Split(' ');
        float width = int.Parse(size[0]);
        float height = int.Parse(size[1]);

        for (int i = 1; i < lines.Length; ++i)
        {
            string[] fields = lines[i].Trim().Split(new char[] { ' ' }, 5);
            if (fields.Length < 5)
            {
                continue;
            }

            SubTexture subTexture = new SubTexture();
            subTexture.frame = new Rect(int.Parse(fields[0]), int.Parse(fields[1]), int.Parse(fields[2]), int.Parse(fields[3]));
            // UVs have their origin bottom-left, so y is flipped.
            subTexture.uvMin = new Vector2(subTexture.frame.xMin / width, 1.0f - subTexture.frame.yMax / height);
            subTexture.uvMax = new Vector2(subTexture.frame.xMax / width, 1.0f - subTexture.frame.yMin / height);
            m_SubTextures[fields[4]] = subTexture;
        }
    }

    // Null when the atlas has no picture of that name.
    public SubTexture GetSubTexture(string name)
    {
        SubTexture subTexture;
        m_SubTextures.TryGetValue(name, out subTexture);
        return subTexture;
    }

    protected Dictionary<string, SubTexture> m_SubTextures = new Dictionary<string, SubTexture>();
}
