/*
 * Component carrying one inspector-set flag, m_DrawGizmos, listed under the Nui menu.
 */
using UnityEngine;

[AddComponentMenu("Nui/Gizmos Camera")]
public class NuiGizmosCamera : NuiMonoBehaviour
{
    public bool m_DrawGizmos;
}
