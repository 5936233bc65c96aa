using UnityEngine;

/// <summary>
/// Groups controls; draws nothing and needs no renderer.
/// </summary>
public class NuiContainer : NuiControl
{
    public static NuiContainer Create(string name, Vector2 localPosition)
    {
        return Create<NuiContainer>(name, null, localPosition, 0.0f);
    }
}
