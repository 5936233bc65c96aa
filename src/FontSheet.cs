using UnityEngine;

/// <summary>
/// The glyphs of one font texture, in the texture atlas format with each glyph named by its
/// character's code (e.g. "0 0 24 40 65" is an "A" 24 pixels wide; a glyph's width is its
/// advance). The first line carries the line height after the texture size, e.g. "512 512 40".
/// </summary>
public class FontSheet
{
    public FontSheet(string text)
    {
        m_Glyphs = new TextureAtlas(text);
        m_LineHeight = int.Parse(text.Split('\n')[0].Trim().Split(' ')[2]);
    }

    // Null when the sheet has no glyph for the character.
    public TextureAtlas.SubTexture GetGlyph(char c)
    {
        return m_Glyphs.GetSubTexture(((int)c).ToString());
    }

    public float lineHeight
    {
        get
        {
            return m_LineHeight;
        }
    }

    protected TextureAtlas m_Glyphs;
    protected float m_LineHeight;
}
