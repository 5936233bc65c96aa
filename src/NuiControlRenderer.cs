using UnityEngine;

/// The configuration requirements for NuiControlRenderer rendering
/// are as follows (extracted from the WP version):
///
/// The Unity scene must contain a control renderer
/// An orthographic camera as a child of the control renderer.
/// One root control as a child of the camera object.
///
///    Control Renderer
///       Camera
///          Control
///
/// The camera may be moved away from the origin to give
/// screen space to other objects. Render space is [-aspect to aspect] in x and [-1 to 1] in y,
/// camera properties are used to calculate this at runtime.
/// 
/// To facilitate game-specific controls, the controls will be arranged
/// in world space (via Unity's transform and/or layout) and it is the underlining engine's
/// responsibility to map these into NUI space.
///
/// The control renderer can be configured to target a specific texture atlas.

[AddComponentMenu("Nui/Control Renderer")]
public class NuiControlRenderer : NuiMonoBehaviour
{
    /// <summary>
    /// Only a NuiTextureAtlasAsset or NuiFontSheetAsset is expected by the accessors below.
    /// </summary>
    public NuiCompositeTextureAsset compoundTexture;

    public Material m_CustomMaterial;

    // Camera responsible for rendering controls around the origin.
    // This should be the child of this object and is set up automatically, do not change (beyond modifying the layer masks as required).
    public NuiCamera m_RenderingCamera;

    // Assissting positioning and input.
    // This should be the camera responsible for taking a screenshot etc. and is of no relevance to the control render.
    public Camera m_PrimaryCamera;

    public SpriteBatch spriteBatch
    {
        get
        {
            return m_SpriteBatch;
        }
    }
    
    public TextureAtlas textureAtlas
    {
        get
        {
            if (compoundTexture != null)
            {
                // The as-cast yields null when the asset is of the other kind, and null is returned.
                NuiTextureAtlasAsset textureAtlasAsset = compoundTexture as NuiTextureAtlasAsset;
                if (textureAtlasAsset != null)
                    return textureAtlasAsset.textureAtlas;
            }

            return null;
        }
    }
    
    public FontSheet fontSheet
    {
        get
        {
            if (compoundTexture != null)
            {
                NuiFontSheetAsset fontSheetAsset = compoundTexture as NuiFontSheetAsset;
                if (fontSheetAsset != null)
                    return fontSheetAsset.fontSheet;
            }

            return null;
        }
    }

    // Control Rendering Interface

    // Nui uses its own material shader, which is set by default, this can be overridden.
    public Material material
    {
        set
        {
            m_SpriteBatch.material = value;
        }
        get
        {
            return m_SpriteBatch.material;
        }
    }
    
    // This can be used to mask a camera to decide whether to render controls.
    // For example, pause menu, screenshot and pause game camera.
    public NuiCamera renderingCamera
    {
        get
        {
            return m_RenderingCamera;
        }
    }

    public Camera primaryCamera
    {
        get
        {
            return m_PrimaryCamera;
        }
    }

    public Vector2 orthoSize
    {
        get
        {
            return m_OrthoSize;
        }
    }

    public Vector2 halfOrthoSize
    {
        get
        {
            return m_HalfOrthoSize;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;

        // The batch is created here, so the material property must not be used before Awake has
        // run.
        m_SpriteBatch = gameObject.AddComponent<SpriteBatch>();

        // A custom material takes precedence over the compound texture's material; with neither
        // set, the batch keeps its own serialized material.
        if (m_CustomMaterial != null)
        {
            m_SpriteBatch.material = m_CustomMaterial;
        }
        else if (compoundTexture != null)
        {
            m_SpriteBatch.material = compoundTexture.m_Material;
        }
        
        // Sorting is turned off, so sprites draw in creation order and priority is ignored.
        m_SpriteBatch.sortingEnabled = false;

        // Sizes are computed once in Awake; later camera size or aspect changes are not reflected.
        CalculateOrthoSizes();
    }

    private void CalculateOrthoSizes()
    {
        // The primary camera is used when set, otherwise the rendering camera.
        m_OrthoSize = NuiHelper.OrthoSize(this);
        // Half sizes give the extent from centre, e.g. a full size of 3.56 x 2 gives 1.78 x 1.
        m_HalfOrthoSize = m_OrthoSize * 0.5f;
    }

    protected SpriteBatch m_SpriteBatch;
    
    protected Vector2 m_OrthoSize;
    protected Vector2 m_HalfOrthoSize;
}
