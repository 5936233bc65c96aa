/*
 * Builds a FontSheet from the loaded text asset on enable, but only when both the material and the
 * text asset are present; otherwise fontSheet stays null. Disabling drops it before the base
 * releases its resources.
 */
using UnityEngine;

public class NuiFontSheetAsset : NuiCompositeTextureAsset
{
    public FontSheet fontSheet
    {
        get
        {
            return m_FontSheet;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        
        if (m_Material != null && m_TextAsset != null)
        {
            m_FontSheet = new FontSheet(m_TextAsset.text);
        }
    }

    protected override void OnDisable()
    {
        m_FontSheet = null;

        base.OnDisable();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected FontSheet m_FontSheet;
}
