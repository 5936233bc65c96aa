/*
 * Lays text out as one quad per glyph. Lines() supplies the lines, LineWidth sums the unscaled
 * glyph frame widths, and LineStart and FirstLineY place each line relative to the position. Draw
 * walks the characters setting quads in order, then passes the count to RemoveQuads. bounds
 * repeats the same arithmetic to return a rectangle, so overriding Lines, LineStart, FirstLineY or
 * lineSpacing changes drawing and bounds together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A line of text drawn as one sprite a glyph from the renderer's font sheet, at textScale, and
/// centred on its position vertically; horizontalAnchor says which end of the line sits on the
/// position.
/// </summary>
public class NuiText : NuiControl
{
    public static NuiText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string text, float textScale, Color colour, float depth)
    {
        return Create<NuiText>(name, renderer, localPosition, text, textScale, colour, depth);
    }

    protected static T Create<T>(string name, NuiControlRenderer renderer, Vector2 localPosition, string text, float textScale, Color colour, float depth) where T : NuiText
    {
        T label = Create<T>(name, renderer, localPosition, depth);
        label.m_Text = text;
        // One number scales both axes; glyph sizes and the line height are both multiplied by it.
        label.m_Scale = new Vector2(textScale, textScale);
        label.m_Colour = colour;
        return label;
    }

    public string text
    {
        set
        {
            m_Text = value;
            m_Dirty = true;
        }
        get
        {
            return m_Text;
        }
    }

    public Nui.HorizontalAnchor horizontalAnchor
    {
        set
        {
            m_HorizontalAnchor = value;
            m_Dirty = true;
        }
        get
        {
            return m_HorizontalAnchor;
        }
    }

    // Left, right, top and bottom of the lines (unturned).
    public override Rect bounds
    {
        get
        {
            List<string> lines = Lines();
            float lineHeight = m_Renderer.fontSheet.lineHeight * m_Scale.y * lineSpacing;
            // The top edge is half a line above the middle of the first line. Two lines of height
            // 20 give FirstLineY 10 and top 20, so the rectangle runs from 20 above the position
            // to 20 below it.
            float top = FirstLineY(lines.Count, lineHeight) + lineHeight * 0.5f;
            float left = float.MaxValue, right = float.MinValue;
            foreach (string line in lines)
            {
                float width = LineWidth(line) * m_Scale.x;
                left = Mathf.Min(left, LineStart(width));
                right = Mathf.Max(right, LineStart(width) + width);
            }
            Vector2 p = position;
            // Rect y is the bottom edge: the top minus the height of all the lines.
            return new Rect(p.x + left, p.y + top - lines.Count * lineHeight, right - left, lines.Count * lineHeight);
        }
    }

    public virtual List<string> Lines()
    {
        return new List<string> { m_Text };
    }

    // Where a line of the given (scaled) width starts, from the position.
    protected virtual float LineStart(float width)
    {
        switch (m_HorizontalAnchor)
        {
        case Nui.HorizontalAnchor.Left:
            return 0.0f;
        case Nui.HorizontalAnchor.Right:
            return -width;
        }
        // Centre and any other anchor value land here: a width of 120 starts at -60, while Right
        // starts it at -120.
        return -width * 0.5f;
    }

    // Where the middle of the first line is, from the position.
    protected virtual float FirstLineY(int lineCount, float lineHeight)
    {
        // Centres the block on the position: three lines of height 20 put the middle of the first
        // line at +20 and the middle of the last at -20.
        return (lineCount - 1) * lineHeight * 0.5f;
    }

    protected virtual float lineSpacing
    {
        get
        {
            return 1.0f;
        }
    }

    // Unscaled width of a line.
    protected float LineWidth(string line)
    {
        FontSheet fontSheet = m_Renderer.fontSheet;
        float width = 0.0f;
        foreach (char c in line)
        {
            TextureAtlas.SubTexture glyph = fontSheet.GetGlyph(c);
            // A character with no glyph adds no width. Draw skips it the same way, so measured
            // lines and drawn lines agree.
            if (glyph != null)
            {
                width += glyph.frame.width;
            }
        }
        return width;
    }

    protected override void Draw()
    {
        FontSheet fontSheet = m_Renderer.fontSheet;
        List<string> lines = Lines();
        float lineHeight = fontSheet.lineHeight * m_Scale.y * lineSpacing;
        float y = FirstLineY(lines.Count, lineHeight);
        int quad = 0;
        foreach (string line in lines)
        {
            float x = LineStart(LineWidth(line) * m_Scale.x);
            foreach (char c in line)
            {
                TextureAtlas.SubTexture glyph = fontSheet.GetGlyph(c);
                if (glyph != null)
                {
                    Vector2 size = Vector2.Scale(new Vector2(glyph.frame.width, glyph.frame.height), m_Scale);
                    // The pen x is the glyph's left edge, so the middle of the glyph is half a
                    // scaled width further on.
                    SetQuad(quad++, glyph, new Vector2(x + size.x * 0.5f, y), size, m_Colour);
                    x += size.x;
                }
            }
            y -= lineHeight;
        }
        RemoveQuads(quad);
    }

    protected string m_Text;
    protected Nui.HorizontalAnchor m_HorizontalAnchor = Nui.HorizontalAnchor.Centre;
}
