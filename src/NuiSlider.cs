/*
 * A knob that slides along a straight track. TouchBegan and TouchEnded toggle m_Dragging to switch
 * between the up and down pictures. TouchMoved turns the touch into a value clamped to 0..1 and
 * raises onValueChanged only when it differs, and quadOffset moves the drawn knob to match that
 * value.
 */
using System;
using UnityEngine;

/// <summary>
/// A knob on a track of the given length centred on the slider's position. currentValue (0..1)
/// places the knob along the track; dragging the knob sets it and raises onValueChanged.
/// </summary>
public class NuiSlider : NuiPicture
{
    public static NuiSlider Create(string name, NuiControlRenderer renderer, Vector2 localPosition, Nui.Orientation orientation, float length, string upTexture, string downTexture, float depth)
    {
        NuiSlider slider = Create<NuiSlider>(name, renderer, localPosition, depth);
        slider.m_Orientation = orientation;
        slider.m_Length = length;
        slider.m_DownTexture = slider.GetSubTexture(downTexture);
        slider.m_Texture = slider.GetSubTexture(upTexture);
        return slider;
    }

    public event Action<NuiSlider> onValueChanged;

    public float currentValue
    {
        set
        {
            m_CurrentValue = value;
            m_Dirty = true;
        }
        get
        {
            return m_CurrentValue;
        }
    }

    public Nui.TouchOffset touchOffset
    {
        set
        {
            // Only touchBox reads this, so changing it does not set m_Dirty.
            m_TouchOffset = value;
        }
        get
        {
            return m_TouchOffset;
        }
    }

    public override Rect touchBox
    {
        get
        {
            return m_TouchOffset.Apply(base.touchBox);
        }
    }

    public override void TouchBegan(CustomTouch touch)
    {
        m_Dragging = true;
        m_Dirty = true;
    }

    public override void TouchMoved(CustomTouch touch)
    {
        // The touch in the slider's own space, along the track.
        Vector2 p = Rotate(TouchPosition(touch) - position, -rotation);
        float along = (m_Orientation == Nui.Orientation.Horizontal) ? p.x : p.y;
        // Maps -length/2..+length/2 onto 0..1 and clamps. For example, length 200 and along 50
        // give 0.25 + 0.5 = 0.75; along 150 gives 1.25, clamped to 1.
        float value = Mathf.Min(Mathf.Max(along / m_Length + 0.5f, 0.0f), 1.0f);
        // Exact comparison: dragging further past an end keeps the clamped value the same, so the
        // event does not fire again.
        if (value != m_CurrentValue)
        {
            currentValue = value;
            if (onValueChanged != null)
            {
                onValueChanged(this);
            }
        }
    }

    public override void TouchEnded(CustomTouch touch, bool cancelled)
    {
        m_Dragging = false;
        m_Dirty = true;
    }

    protected override bool touchable
    {
        get
        {
            return true;
        }
    }

    protected override TextureAtlas.SubTexture currentTexture
    {
        get
        {
            return m_Dragging ? m_DownTexture : m_Texture;
        }
    }

    protected override Vector2 quadOffset
    {
        get
        {
            // The inverse of TouchMoved: value 0.75 with length 200 gives along 50, so the knob is
            // drawn 50 units from the centre along the chosen axis.
            float along = (m_CurrentValue - 0.5f) * m_Length;
            return (m_Orientation == Nui.Orientation.Horizontal) ? new Vector2(along, 0.0f) : new Vector2(0.0f, along);
        }
    }

    protected Nui.Orientation m_Orientation;
    protected float m_Length;
    protected TextureAtlas.SubTexture m_DownTexture;
    protected float m_CurrentValue;
    protected Nui.TouchOffset m_TouchOffset;
    protected bool m_Dragging;
}
