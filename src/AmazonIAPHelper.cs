/*
 * An empty component type with no fields or methods of its own.
 */
using UnityEngine;
using Dravevia;

public class AmazonIAPHelper : MonoBehaviour
{
}
