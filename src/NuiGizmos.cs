/*
 * Empty component whose only effect is a Nui Gizmos entry in the component menu.
 */
using UnityEngine;

[AddComponentMenu("Nui/Gizmos")]
public class NuiGizmos : NuiMonoBehaviour
{
}
