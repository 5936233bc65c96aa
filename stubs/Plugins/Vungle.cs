// Stand-in for the Vungle wrapper: an ad is always ready and a shown ad is watched to the end on a later frame.
using System;
using UnityEngine;

public static class VGL
{
	public enum Gender { Unknown, Male, Female }
	public enum AdType { Incentivised }
}

public class VGLManager : MonoBehaviour
{
	public static VGLSystem system { get; private set; }

	void Awake()
	{
		system = gameObject.AddComponent<VGLSystem>();
	}
}

public class VGLSystem : MonoBehaviour
{
	// The percentage of the ad that was watched.
	public static event Action<int> onAdPlayed;

	public void Init(string userId, VGL.Gender gender)
	{
		Debug.Log("Vungle: init " + userId + " " + gender);
	}

	public void Init(string userId, VGL.Gender gender, int age)
	{
		Debug.Log("Vungle: init " + userId + " " + gender + " " + age);
	}

	public bool IsAdAvailable()
	{
		return true;
	}

	public void ShowAd(VGL.AdType type)
	{
		Later.Run(() =>
		{
			if (onAdPlayed != null)
				onAdPlayed(100);
		});
	}
}
