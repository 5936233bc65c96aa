using UnityEngine;

/// <summary>
/// Marks the orthographic camera that draws a control renderer's controls.
/// </summary>
[AddComponentMenu("Nui/Camera")]
[RequireComponent(typeof(Camera))]
public class NuiCamera : NuiMonoBehaviour
{
}
