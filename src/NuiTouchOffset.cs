using UnityEngine;

namespace Nui
{
    /// <summary>
    /// Grows (positive) or shrinks (negative) a control's touch box by the same amount on every
    /// side.
    /// </summary>
    public struct TouchOffset
    {
        public TouchOffset(float all)
        {
            m_All = all;
        }

        public Rect Apply(Rect rect)
        {
            rect.xMin -= m_All;
            rect.yMin -= m_All;
            rect.xMax += m_All;
            rect.yMax += m_All;
            return rect;
        }

        float m_All;
    }
}
