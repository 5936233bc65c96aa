using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text wrapped at word breaks (and at line breaks in the text) into lines no wider than width,
/// which does not scale with textScale. The lines run down from the position, lineSpacingScale
/// times the font's line height apart, centred on the position or flush with the left edge of
/// the width.
/// </summary>
public class NuiFlowingText : NuiText
{
    public static NuiFlowingText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, float width, string text, float textScale, Color colour, float depth)
    {
        NuiFlowingText label = Create<NuiFlowingText>(name, renderer, localPosition, text, textScale, colour, depth);
        label.m_Width = width;
        return label;
    }

    public float width
    {
        set
        {
            m_Width = value;
            m_Dirty = true;
        }
        get
        {
            return m_Width;
        }
    }

    public float lineSpacingScale
    {
        set
        {
            m_LineSpacingScale = value;
            m_Dirty = true;
        }
        get
        {
            return m_LineSpacingScale;
        }
    }

    public Nui.Alignment alignment
    {
        set
        {
            m_Alignment = value;
            m_Dirty = true;
        }
        get
        {
            return m_Alignment;
        }
    }

    public override List<string> Lines()
    {
        List<string> lines = new List<string>();
        foreach (string paragraph in m_Text.Split('\n'))
        {
            string line = null;
            foreach (string word in paragraph.Split(' '))
            {
                string longer = (line == null) ? word : line + " " + word;
                if (line != null && LineWidth(longer) * m_Scale.x > m_Width)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = longer;
                }
            }
            lines.Add(line);
        }
        return lines;
    }

    protected override float LineStart(float width)
    {
        return (m_Alignment == Nui.Alignment.FlushLeft) ? -m_Width * 0.5f : -width * 0.5f;
    }

    protected override float FirstLineY(int lineCount, float lineHeight)
    {
        return -lineHeight * 0.5f;
    }

    protected override float lineSpacing
    {
        get
        {
            return m_LineSpacingScale;
        }
    }

    protected float m_Width;
    protected float m_LineSpacingScale = 1.0f;
    protected Nui.Alignment m_Alignment = Nui.Alignment.Centred;
}
