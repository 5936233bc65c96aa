/*
 * Keeps two parallel arrays, the names and their resolved sub-pictures, and both textureName and
 * currentTexture index them with textureIndex.
 */
using UnityEngine;

/// <summary>
/// A picture that shows one of several pictures, chosen by textureIndex.
/// </summary>
public class NuiMultiPicture : NuiPicture
{
    public static NuiMultiPicture Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string[] textures, float depth)
    {
        NuiMultiPicture picture = Create<NuiMultiPicture>(name, renderer, localPosition, depth);
        // A copy, as callers fill one array anew for each picture.
        picture.m_TextureNames = (string[])textures.Clone();
        picture.m_Textures = new TextureAtlas.SubTexture[textures.Length];
        for (int i = 0; i < textures.Length; ++i)
        {
            // Each name is turned into a sub-picture once, here, so a later change of textureIndex
            // costs only an array read.
            picture.m_Textures[i] = picture.GetSubTexture(textures[i]);
        }
        return picture;
    }

    public int textureIndex
    {
        set
        {
            // There is no range check: an index outside 0 to Length-1 throws when textureName or
            // currentTexture next reads it.
            m_TextureIndex = value;
            m_Dirty = true;
        }
        get
        {
            return m_TextureIndex;
        }
    }

    public override string textureName
    {
        get
        {
            // Returns the name at the current index rather than the base picture's name.
            return m_TextureNames[m_TextureIndex];
        }
    }

    protected override TextureAtlas.SubTexture currentTexture
    {
        get
        {
            return m_Textures[m_TextureIndex];
        }
    }

    protected string[] m_TextureNames;
    protected TextureAtlas.SubTexture[] m_Textures;
    protected int m_TextureIndex;
}
