using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every Nui control. A control has a parent and children; its local position and
/// rotation (degrees) are relative to its parent, while its scale is its own (a parent's scale
/// does not carry over to its children). hidden, locked and disabled belong to the control alone;
/// the recursive setters also set them on every current descendant. A control draws itself as
/// quads in its renderer's SpriteBatch, in the renderer's ortho units.
/// </summary>
public abstract class NuiControl : NuiMonoBehaviour
{
    protected static T Create<T>(string name, NuiControlRenderer renderer, Vector2 localPosition, float depth) where T : NuiControl
    {
        T control = new GameObject(name).AddComponent<T>();
        control.m_Renderer = renderer;
        control.m_LocalPosition = localPosition;
        control.m_Depth = depth;
        return control;
    }

    public NuiControlRenderer controlRenderer
    {
        get
        {
            return m_Renderer;
        }
    }

    public NuiControl parent
    {
        set
        {
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = value;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Add(this);
            }
        }
        get
        {
            return m_Parent;
        }
    }

    public List<NuiControl> children
    {
        get
        {
            return m_Children;
        }
    }

    public bool hidden
    {
        set
        {
            m_Hidden = value;
            m_Dirty = true;
        }
        get
        {
            return m_Hidden;
        }
    }

    public bool hiddenRecursive
    {
        set
        {
            hidden = value;
            foreach (NuiControl child in m_Children)
            {
                child.hiddenRecursive = value;
            }
        }
    }

    public bool locked
    {
        set
        {
            m_Locked = value;
            m_Dirty = true;
        }
        get
        {
            return m_Locked;
        }
    }

    public bool lockedRecursive
    {
        set
        {
            locked = value;
            foreach (NuiControl child in m_Children)
            {
                child.lockedRecursive = value;
            }
        }
    }

    public bool disabled
    {
        set
        {
            m_Disabled = value;
        }
        get
        {
            return m_Disabled;
        }
    }

    public bool disabledRecursive
    {
        set
        {
            m_Disabled = value;
            foreach (NuiControl child in m_Children)
            {
                child.disabledRecursive = value;
            }
        }
    }

    public Vector2 localPosition
    {
        set
        {
            m_LocalPosition = value;
        }
        get
        {
            return m_LocalPosition;
        }
    }

    public float localPositionX
    {
        set
        {
            m_LocalPosition.x = value;
        }
        get
        {
            return m_LocalPosition.x;
        }
    }

    public float localPositionY
    {
        set
        {
            m_LocalPosition.y = value;
        }
        get
        {
            return m_LocalPosition.y;
        }
    }

    public float localRotation
    {
        set
        {
            m_LocalRotation = value;
        }
        get
        {
            return m_LocalRotation;
        }
    }

    public Vector2 scale
    {
        set
        {
            m_Scale = value;
            m_Dirty = true;
        }
        get
        {
            return m_Scale;
        }
    }

    public Color colour
    {
        set
        {
            m_Colour = value;
            m_Dirty = true;
        }
        get
        {
            return m_Colour;
        }
    }

    // Position and rotation in the renderer's space, through the parents.
    public Vector2 position
    {
        set
        {
            m_LocalPosition = (m_Parent == null) ? value : Rotate(value - m_Parent.position, -m_Parent.rotation);
        }
        get
        {
            return (m_Parent == null) ? m_LocalPosition : m_Parent.position + Rotate(m_LocalPosition, m_Parent.rotation);
        }
    }

    public float rotation
    {
        get
        {
            return (m_Parent == null) ? m_LocalRotation : m_Parent.rotation + m_LocalRotation;
        }
    }

    // The box the control covers, in the renderer's space.
    public virtual Rect bounds
    {
        get
        {
            Vector2 p = position;
            return new Rect(p.x, p.y, 0.0f, 0.0f);
        }
    }

    // The box that takes touches.
    public virtual Rect touchBox
    {
        get
        {
            return bounds;
        }
    }

    // Only visible, unlocked and enabled controls of a touchable kind take touches.
    public bool acceptsTouches
    {
        get
        {
            return touchable && !m_Hidden && !m_Locked && !m_Disabled;
        }
    }

    protected virtual bool touchable
    {
        get
        {
            return false;
        }
    }

    // The touch in the renderer's space: the -1..1 touch goes into ortho units, less the offset
    // that the rendering camera's viewport gives touch boxes.
    public Vector2 TouchPosition(CustomTouch touch)
    {
        Vector2 p = NuiHelper.ConvertTouchPosToOrthoPos(touch.position, m_Renderer);
        Rect offset = NuiHelper.TransformTouchBoxRect(new Rect(), m_Renderer);
        return new Vector2(p.x - offset.x, p.y - offset.y);
    }

    public bool Contains(CustomTouch touch)
    {
        Vector2 p = TouchPosition(touch);
        Rect box = touchBox;
        return p.x >= box.xMin && p.x <= box.xMax && p.y >= box.yMin && p.y <= box.yMax;
    }

    // Touch events from the root, for a touch that began on this control.
    public virtual void TouchBegan(CustomTouch touch)
    {
    }

    public virtual void TouchMoved(CustomTouch touch)
    {
    }

    public virtual void TouchEnded(CustomTouch touch, bool cancelled)
    {
    }

    // Redraws when a property or the place through the parents has changed.
    protected virtual void LateUpdate()
    {
        Vector2 p = position;
        float r = rotation;
        if (m_Dirty || p != m_DrawnPosition || r != m_DrawnRotation)
        {
            m_Dirty = false;
            m_DrawnPosition = p;
            m_DrawnRotation = r;
            Draw();
        }
    }

    protected virtual void Draw()
    {
    }

    protected static Vector2 Rotate(Vector2 v, float degrees)
    {
        double a = degrees * Math.PI / 180.0;
        float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
        return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
    }

    // Corners of a quad of the given size whose centre is offset from the control's position,
    // turned with the control: bottom-left, top-left, top-right, bottom-right, as SpriteBatch
    // expects.
    protected Vector2[] Corners(Vector2 offset, Vector2 size)
    {
        Vector2 p = position;
        float r = rotation;
        Vector2 h = size * 0.5f;
        return new Vector2[] {
            p + Rotate(offset + new Vector2(-h.x, -h.y), r),
            p + Rotate(offset + new Vector2(-h.x, h.y), r),
            p + Rotate(offset + new Vector2(h.x, h.y), r),
            p + Rotate(offset + new Vector2(h.x, -h.y), r),
        };
    }

    protected static Rect Bounds(Vector2[] corners)
    {
        Rect rect = new Rect();
        rect.xMin = Mathf.Min(Mathf.Min(corners[0].x, corners[1].x), Mathf.Min(corners[2].x, corners[3].x));
        rect.yMin = Mathf.Min(Mathf.Min(corners[0].y, corners[1].y), Mathf.Min(corners[2].y, corners[3].y));
        rect.xMax = Mathf.Max(Mathf.Max(corners[0].x, corners[1].x), Mathf.Max(corners[2].x, corners[3].x));
        rect.yMax = Mathf.Max(Mathf.Max(corners[0].y, corners[1].y), Mathf.Max(corners[2].y, corners[3].y));
        return rect;
    }

    // Sets quad i (creating its sprite on first use) to a texture's UVs; a null texture gives
    // an untextured quad.
    protected void SetQuad(int i, TextureAtlas.SubTexture texture, Vector2 offset, Vector2 size, Color colour)
    {
        Vector2[] corners = Corners(offset, size);
        Vector2 min = (texture == null) ? Vector2.zero : texture.uvMin;
        Vector2 max = (texture == null) ? Vector2.zero : texture.uvMax;
        Vector2[] uvs = new Vector2[] { min, new Vector2(min.x, max.y), max, new Vector2(max.x, min.y) };

        if (i == m_Sprites.Count)
        {
            m_Sprites.Add(m_Renderer.spriteBatch.CreateSprite(corners, uvs, colour, m_Depth, DraveviaSprite.DefaultPriority, m_Hidden));
        }
        else
        {
            DraveviaSprite sprite = m_Sprites[i];
            sprite.positions = corners;
            sprite.uvs = uvs;
            sprite.colour = colour;
            sprite.hidden = m_Hidden;
        }
        m_Renderer.spriteBatch.RefreshRequired();
    }

    // Removes the sprites from quad count on.
    protected void RemoveQuads(int count)
    {
        while (m_Sprites.Count > count)
        {
            m_Renderer.spriteBatch.DestroySprite(m_Sprites[m_Sprites.Count - 1]);
            m_Sprites.RemoveAt(m_Sprites.Count - 1);
        }
        m_Renderer.spriteBatch.RefreshRequired();
    }

    protected NuiControlRenderer m_Renderer;
    protected NuiControl m_Parent;
    protected List<NuiControl> m_Children = new List<NuiControl>();
    protected List<DraveviaSprite> m_Sprites = new List<DraveviaSprite>();

    protected Vector2 m_LocalPosition;
    protected float m_LocalRotation;
    protected Vector2 m_Scale = Vector2.one;
    protected Color m_Colour = Color.white;
    protected float m_Depth;

    protected bool m_Hidden;
    protected bool m_Locked;
    protected bool m_Disabled;

    protected bool m_Dirty = true;
    protected Vector2 m_DrawnPosition;
    protected float m_DrawnRotation;
}
