// Stand-in for the social gaming (achievements) wrapper: the local player is signed in, reports are only logged.
using UnityEngine;

public class SocialGamingManager : MonoBehaviour
{
	public static SocialGamingManager system { get; private set; }

	void Awake()
	{
		system = this;
	}

	public void Init()
	{
		Debug.Log("Social gaming: init");
	}

	public bool IsAvailable()
	{
		return true;
	}

	public void ReportAchievement(string id, int percent)
	{
		Debug.Log("Social gaming: achievement " + id + " " + percent + "%");
	}

	public void ShowAchievements()
	{
		Debug.Log("Social gaming: achievements shown");
	}
}
