/*
 * Empty MonoBehaviour with no fields or methods; attaching it does nothing.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using Prime31;





public class WP8FacebookHelper : MonoBehaviour 
{

}
