using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top control, a component in the scene (Example holds it). Each frame it takes the
/// engine's touches and passes them to the controls below it that take touches: a touch that
/// begins on a control stays with that control until it ends.
/// </summary>
[AddComponentMenu("Nui/Root")]
public class NuiRoot : NuiContainer
{
    protected virtual void Update()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch t = Input.GetTouch(i);

            // Pixels with the origin bottom-left become -1..1 with the origin at the centre.
            Vector2 pos = new Vector2(t.position.x / Screen.width * 2.0f - 1.0f, t.position.y / Screen.height * 2.0f - 1.0f);

            if (t.phase == TouchPhase.Began)
            {
                CustomTouch touch = new CustomTouch();
                touch.position = pos;
                List<NuiControl> controls = new List<NuiControl>();
                CollectUnder(this, touch, controls);
                m_Touches[t.fingerId] = touch;
                m_TouchedControls[t.fingerId] = controls;
                foreach (NuiControl control in controls)
                {
                    control.TouchBegan(touch);
                }
            }
            else if (m_Touches.ContainsKey(t.fingerId))
            {
                CustomTouch touch = m_Touches[t.fingerId];
                touch.position = pos;
                List<NuiControl> controls = m_TouchedControls[t.fingerId];
                if (t.phase == TouchPhase.Moved)
                {
                    foreach (NuiControl control in controls)
                    {
                        if (control.acceptsTouches)
                        {
                            control.TouchMoved(touch);
                        }
                    }
                }
                else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    m_Touches.Remove(t.fingerId);
                    m_TouchedControls.Remove(t.fingerId);
                    foreach (NuiControl control in controls)
                    {
                        control.TouchEnded(touch, t.phase == TouchPhase.Canceled || !control.acceptsTouches);
                    }
                }
            }
        }
    }

    static void CollectUnder(NuiControl control, CustomTouch touch, List<NuiControl> controls)
    {
        foreach (NuiControl child in control.children)
        {
            if (child.acceptsTouches && child.Contains(touch))
            {
                controls.Add(child);
            }
            CollectUnder(child, touch, controls);
        }
    }

    protected Dictionary<int, CustomTouch> m_Touches = new Dictionary<int, CustomTouch>();
    protected Dictionary<int, List<NuiControl>> m_TouchedControls = new Dictionary<int, List<NuiControl>>();
}
