/*
 * Turns a picture into a pressable control with up, down and locked looks. The Create overloads
 * turn atlas names into sub-pictures. The touch callbacks keep the pressed flag in step with where
 * the current touch is. currentTexture and currentColour work out the drawn look from the locked
 * and pressed flags each time they are read, and every setter that changes the look also sets
 * m_Dirty.
 */
using System;
using UnityEngine;

/// <summary>
/// A picture that takes touches: it shows its down picture and colour while a touch that began
/// on it is over it, and raises onTouchEnded when that touch ends on it. Locked, it shows its
/// locked picture (the up picture when it has none) in lockedColour and takes no touches.
/// </summary>
public class NuiButton : NuiPicture
{
    public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string upTexture, string downTexture, float depth)
    {
        // Passes null as the locked name, so a button made this way shows its up picture when
        // locked, though still in lockedColour.
        return Create(name, renderer, localPosition, upTexture, downTexture, null, depth);
    }

    public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string upTexture, string downTexture, string lockedTexture, float depth)
    {
        NuiButton button = Create<NuiButton>(name, renderer, localPosition, depth);
        button.m_DownTexture = button.GetSubTexture(downTexture);
        // A null name skips the lookup and leaves m_LockedTexture null; currentTexture reads that
        // as "use the up picture".
        button.m_LockedTexture = (lockedTexture == null) ? null : button.GetSubTexture(lockedTexture);
        // The up picture last, so that textureName names it.
        button.m_Texture = button.GetSubTexture(upTexture);
        return button;
    }

    // textures holds the up, down and locked pictures.
    public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string[] textures, float depth)
    {
        // Only entries 0, 1 and 2 are used. A shorter array throws IndexOutOfRangeException, and
        // any further entries are ignored.
        return Create(name, renderer, localPosition, textures[0], textures[1], textures[2], depth);
    }

    public event Action<NuiButton, CustomTouch> onTouchEnded;

    public Color upColour
    {
        set
        {
            m_UpColour = value;
            m_Dirty = true;
        }
        get
        {
            return m_UpColour;
        }
    }

    public Color downColour
    {
        set
        {
            m_DownColour = value;
            m_Dirty = true;
        }
        get
        {
            return m_DownColour;
        }
    }

    public Color lockedColour
    {
        set
        {
            m_LockedColour = value;
            m_Dirty = true;
        }
        get
        {
            return m_LockedColour;
        }
    }

    public Nui.TouchOffset upTouchOffset
    {
        set
        {
            m_UpTouchOffset = value;
        }
        get
        {
            return m_UpTouchOffset;
        }
    }

    public override Rect touchBox
    {
        get
        {
            // Hit tests use the base box after m_UpTouchOffset.Apply, so the area that takes
            // touches can differ from the drawn picture.
            return m_UpTouchOffset.Apply(base.touchBox);
        }
    }

    public override void TouchBegan(CustomTouch touch)
    {
        pressed = true;
    }

    public override void TouchMoved(CustomTouch touch)
    {
        // Checked again on every move, so sliding off the button shows the up look and sliding
        // back on shows the down look, all within one touch.
        pressed = Contains(touch);
    }

    public override void TouchEnded(CustomTouch touch, bool cancelled)
    {
        pressed = false;
        // A touch that began here but ended outside, or was cancelled, only restores the up look
        // and raises nothing.
        if (!cancelled && Contains(touch) && onTouchEnded != null)
        {
            onTouchEnded(this, touch);
        }
    }

    protected override bool touchable
    {
        get
        {
            return true;
        }
    }

    protected bool pressed
    {
        set
        {
            m_Pressed = value;
            m_Dirty = true;
        }
        get
        {
            return m_Pressed;
        }
    }

    protected override TextureAtlas.SubTexture currentTexture
    {
        get
        {
            if (m_Locked)
            {
                // Locked wins over pressed, so a locked button never shows its down picture.
                return (m_LockedTexture != null) ? m_LockedTexture : m_Texture;
            }
            return m_Pressed ? m_DownTexture : m_Texture;
        }
    }

    protected override Color currentColour
    {
        get
        {
            if (m_Locked)
            {
                return m_LockedColour;
            }
            return m_Pressed ? m_DownColour : m_UpColour;
        }
    }

    protected TextureAtlas.SubTexture m_DownTexture;
    protected TextureAtlas.SubTexture m_LockedTexture;
    protected Color m_UpColour = Color.white;
    protected Color m_DownColour = Color.white;
    protected Color m_LockedColour = Color.white;
    protected Nui.TouchOffset m_UpTouchOffset;
    protected bool m_Pressed;
}
