/*
 * Empty MonoBehaviour with no fields or methods; attaching it does nothing.
 */
using UnityEngine;
using System.Runtime.CompilerServices;





public class WP8IAPHelper : MonoBehaviour 
{
	
}
