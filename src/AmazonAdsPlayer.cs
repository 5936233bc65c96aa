/*
 * Exposes the last-awakened instance statically and clears any onAdPlayed callback each time an
 * instance wakes.
 */
using UnityEngine;
using Dravevia;

public class AmazonAdsPlayer : MonoBehaviour
{
	public static AmazonAdsPlayer instance
	{
		get
		{
			return _instance;
		}
	}
	
	static AmazonAdsPlayer _instance;
	
	public static System.Action onAdPlayed;

	void Awake()
	{	
		_instance = this;
		onAdPlayed = null;
	}
}
