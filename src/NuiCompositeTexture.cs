using UnityEngine;

/// <summary>
/// Component twin of NuiCompositeTextureAsset: the text asset that describes a texture's
/// contents, set in the inspector.
/// </summary>
public abstract class NuiCompositeTexture : NuiMonoBehaviour
{
    public TextAsset m_TextAsset;
}
