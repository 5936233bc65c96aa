/*
 * Empty virtual OnEnable, OnDisable and OnDestroy that derived assets override and chain to
 * through base.
 */
using UnityEngine;

public class NuiScriptableObject : ScriptableObject
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
