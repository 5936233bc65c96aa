using UnityEngine;

/// <summary>
/// Pairs each achievement alias the game reports with its Google Play id. AddGoogleItems fills
/// the table right after adding this component.
/// </summary>
public class GoogleSocialGamingLookUpData : MonoBehaviour
{
	public class LookupMap
	{
		public string dravevia_alias;
		public string google_id;
		public int currentValue;
	}

	public static GoogleSocialGamingLookUpData instance;

	public LookupMap[] achievements;

	// Set in Awake, because AddGoogleItems uses the instance on the line after AddComponent.
	void Awake()
	{
		instance = this;
	}
}
