/*
 * Builds a TextureAtlas from the loaded text asset on enable, but only when both the material and
 * the text asset are present; otherwise textureAtlas stays null. Disabling drops it before the
 * base releases its resources.
 */
using UnityEngine;

public class NuiTextureAtlasAsset : NuiCompositeTextureAsset
{

    public TextureAtlas textureAtlas
    {
        get
        {
            return m_TextureAtlas;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        
        if (m_Material != null && m_TextAsset != null)
        {    
            m_TextureAtlas = new TextureAtlas(m_TextAsset.text);
        }
    }

    protected override void OnDisable() 
    {
        m_TextureAtlas = null;

        base.OnDisable();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected TextureAtlas m_TextureAtlas;
}
