/*
 * Parses a texture atlas from the text asset once in Awake, after the base Awake has run, and
 * exposes the result through textureAtlas.
 */
using UnityEngine;

[AddComponentMenu("Nui/Texture Atlas")]
public class NuiTextureAtlas : NuiCompositeTexture
{
    protected override void Awake()
    {
        base.Awake();

        m_TextureAtlas = new TextureAtlas ( m_TextAsset.text );
    }
    
    public TextureAtlas textureAtlas
    {
        get
        {
            return m_TextureAtlas;
        }
    }

    protected TextureAtlas m_TextureAtlas;
}
