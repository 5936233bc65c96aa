using System;
using UnityEngine;

/// <summary>
/// An unseen box of the given size centred on its position that takes touches: it raises
/// onTouchBegan for a touch that begins in it, then onTouchMoved and onTouchEnded for that touch
/// wherever it goes.
/// </summary>
public class NuiTouchArea : NuiControl
{
    public static NuiTouchArea Create(string name, NuiControlRenderer renderer, Vector2 localPosition, Vector2 size)
    {
        NuiTouchArea area = Create<NuiTouchArea>(name, renderer, localPosition, 0.0f);
        area.m_Size = size;
        return area;
    }

    public event Action<NuiTouchArea, CustomTouch> onTouchBegan;
    public event Action<NuiTouchArea, CustomTouch> onTouchMoved;
    public event Action<NuiTouchArea, CustomTouch> onTouchEnded;

    public override Rect bounds
    {
        get
        {
            Vector2 p = position;
            return new Rect(p.x - m_Size.x * 0.5f, p.y - m_Size.y * 0.5f, m_Size.x, m_Size.y);
        }
    }

    public override void TouchBegan(CustomTouch touch)
    {
        if (onTouchBegan != null)
        {
            onTouchBegan(this, touch);
        }
    }

    public override void TouchMoved(CustomTouch touch)
    {
        if (onTouchMoved != null)
        {
            onTouchMoved(this, touch);
        }
    }

    public override void TouchEnded(CustomTouch touch, bool cancelled)
    {
        if (!cancelled && onTouchEnded != null)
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

    protected Vector2 m_Size;
}
