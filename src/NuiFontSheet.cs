/*
 * Parses a font sheet from the text asset once in Awake, after the base Awake has run, and exposes
 * the result through fontSheet.
 */
using UnityEngine;

[AddComponentMenu("Nui/Font Sheet")]
public class NuiFontSheet : NuiCompositeTexture
{
    protected override void Awake()
    {
        base.Awake();

        m_FontSheet = new FontSheet ( m_TextAsset.text );
    }

    public FontSheet fontSheet
    {
        get
        {
            return m_FontSheet;
        }
    }

    protected FontSheet m_FontSheet;
}
