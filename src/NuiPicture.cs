/*
 * Draws one quad from the renderer's atlas. Draw hands currentTexture, quadOffset and the scaled
 * size to SetQuad, and bounds feeds the same offset and size through Corners, so the touch box
 * matches what is drawn. Subclasses can change the picture or tint by overriding currentTexture
 * and currentColour, without touching Draw. Setting size or anchor marks the control dirty so
 * LateUpdate redraws.
 */
using UnityEngine;

/// <summary>
/// One picture from the renderer's texture atlas, found by its png name. Its size is the
/// picture's pixel frame unless set, times scale; horizontalAnchor says which edge sits on the
/// position.
/// </summary>
public class NuiPicture : NuiControl
{
    public static NuiPicture Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string texture, float depth)
    {
        NuiPicture picture = Create<NuiPicture>(name, renderer, localPosition, depth);
        // GetSubTexture reads m_Renderer, which Create<T> has just set, and records the name even
        // when the atlas has no such picture.
        picture.m_Texture = picture.GetSubTexture(texture);
        return picture;
    }

    public Vector2 size
    {
        set
        {
            m_Size = value;
            m_Dirty = true;
        }
        get
        {
            // Once set, the size stays fixed even if currentTexture changes; the frame size is
            // used only while m_Size is null, and a null texture then gives zero.
            if (m_Size.HasValue)
            {
                return m_Size.Value;
            }
            TextureAtlas.SubTexture texture = currentTexture;
            return (texture == null) ? Vector2.zero : new Vector2(texture.frame.width, texture.frame.height);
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

    public override Rect bounds
    {
        get
        {
            return Bounds(Corners(quadOffset, Vector2.Scale(size, m_Scale)));
        }
    }

    // The picture's name, or null for an untextured one.
    public virtual string textureName
    {
        get
        {
            return m_TextureName;
        }
    }

    protected TextureAtlas.SubTexture GetSubTexture(string texture)
    {
        m_TextureName = texture;
        return (texture == null) ? null : m_Renderer.textureAtlas.GetSubTexture(texture);
    }

    protected virtual TextureAtlas.SubTexture currentTexture
    {
        get
        {
            return m_Texture;
        }
    }

    protected virtual Color currentColour
    {
        get
        {
            return m_Colour;
        }
    }

    // From the position to the centre of the quad.
    protected virtual Vector2 quadOffset
    {
        get
        {
            // For example, Left with a size of 100 and a scale of 1 gives an offset of (50, 0), so
            // the left edge sits on the position; Corners then turns the offset with the control.
            float width = size.x * m_Scale.x;
            switch (m_HorizontalAnchor)
            {
            case Nui.HorizontalAnchor.Left:
                return new Vector2(width * 0.5f, 0.0f);
            case Nui.HorizontalAnchor.Right:
                return new Vector2(-width * 0.5f, 0.0f);
            }
            return Vector2.zero;
        }
    }

    protected override void Draw()
    {
        // Only quad 0 is used, so a picture owns one sprite.
        SetQuad(0, currentTexture, quadOffset, Vector2.Scale(size, m_Scale), currentColour);
    }

    protected TextureAtlas.SubTexture m_Texture;
    protected string m_TextureName;
    protected Vector2? m_Size;
    protected Nui.HorizontalAnchor m_HorizontalAnchor = Nui.HorizontalAnchor.Centre;
}
