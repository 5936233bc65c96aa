/*
 * Loads a material and a text asset from Resources when m_LoadFromResources is set. It tries
 * language-specific names before the plain name, and releases both fields again on disable. The
 * font sheet and texture atlas assets build their parsed data from these two fields after calling
 * base.OnEnable.
 */
using UnityEngine;

public abstract class NuiCompositeTextureAsset : NuiScriptableObject
{
    private T Load<T>(string resourceName,
                      bool x2,
                      string language = null) where T : Object
    {
        // Candidates are tried in order and the first that loads wins. With x2 false only the
        // second and fourth are tried, so resource "Menu" with language "French" tries
        // "Menu-French" and then "Menu", and null comes back if neither exists.
        string[] kPaths = new string[] {
            // high resolution
            string.Format("{0}-{1}@2x", resourceName, language), // eg AlGothicTNR33x33.24x20-French@2x
            string.Format("{0}-{1}", resourceName, language),    // eg AlGothicTNR33x33.24x20-French
            string.Format("{0}@2x", resourceName),               // eg AlGothicTNR33x33.24x20@2x
            // standard resolution
            string.Format("{0}", resourceName),                  // eg AlGothicTNR33x33.24x20
        };

        T resource = null;
        foreach (var path in kPaths)
        {
            if (!x2 && path.Contains( "@2x" ))
                continue;

            resource = Resources.Load(path, typeof(T)) as T;
            if (resource != null)
                break;
        }

        return resource;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (m_LoadFromResources)
        {
            string language = Application.systemLanguage.ToString();
            
            const bool x2 = false;

            m_Material = Load<Material > (m_MaterialResource,  x2,  language);
            m_TextAsset = Load<TextAsset> (m_TextAssetResource, x2, language);
        }
    }

    protected override void OnDisable()
    {
        if (m_LoadFromResources)
        {
            m_Material  = null;
            m_TextAsset = null;
        }

        base.OnDisable();
    }

    public Material m_Material;
    public TextAsset m_TextAsset;

    public bool m_LoadFromResources;
    
    public string m_MaterialResource;
    public string m_TextAssetResource;
}
