using UnityEngine;

/// <summary>
/// A touch as the controls see it: position is -1..1 on each axis, origin at the screen centre,
/// y up.
/// </summary>
public class CustomTouch
{
    public Vector2 position;
}
