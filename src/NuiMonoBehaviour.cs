/*
 * Empty virtual Awake and Start that derived components override and chain to through base.
 */
using UnityEngine;

[AddComponentMenu("Nui/MonoBehaviour")]
public class NuiMonoBehaviour : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }
}
