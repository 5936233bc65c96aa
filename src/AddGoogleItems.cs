/*
 * On non-Amazon builds, creates the Google Play helpers at start-up as children of this object.
 * The first is a lookup component whose table pairs ten achievement aliases with Google
 * achievement ids; the second is an in-app purchase helper. On Amazon builds Awake does nothing,
 * so neither object exists.
 */
using UnityEngine;
using Dravevia;
using Prime31;

public class AddGoogleItems : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Awake () 
	{	
		// isAmazonBuild must already be set when this Awake runs, because it is read only once,
		// here.
		if (AndroidUtils.isAmazonBuild == false)
		{
			GameObject google = new GameObject("GooglePlay");
			google.transform.parent = transform;
			google.AddComponent<GoogleSocialGamingLookUpData>();
			// The table is reached through the static instance right after AddComponent, so this
			// relies on that instance being set as soon as the component is added. The ten slots
			// match the ten entries that the Achievements passes walk.
			GoogleSocialGamingLookUpData.instance.achievements = new GoogleSocialGamingLookUpData.LookupMap[10];
			for (int cnt = 0; cnt < 10; cnt++)
			{
				GoogleSocialGamingLookUpData.instance.achievements[cnt] = new GoogleSocialGamingLookUpData.LookupMap();
				GoogleSocialGamingLookUpData.instance.achievements[cnt].currentValue = 0;
			}
			
			// Each slot pairs one alias with one Google id, so the two lines of a pair must keep
			// the same slot number.
			GoogleSocialGamingLookUpData.instance.achievements[0].dravevia_alias = "wbmj_ach_upandrunning";
			GoogleSocialGamingLookUpData.instance.achievements[0].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_0";
			
			GoogleSocialGamingLookUpData.instance.achievements[1].dravevia_alias = "wbmj_ach_easyexpert";
			GoogleSocialGamingLookUpData.instance.achievements[1].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_1";
			
			GoogleSocialGamingLookUpData.instance.achievements[2].dravevia_alias = "wbmj_ach_squareeyes";
			GoogleSocialGamingLookUpData.instance.achievements[2].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_2";
			
			GoogleSocialGamingLookUpData.instance.achievements[3].dravevia_alias = "wbmj_ach_quizexplorer";
			GoogleSocialGamingLookUpData.instance.achievements[3].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_3";
			
			GoogleSocialGamingLookUpData.instance.achievements[4].dravevia_alias = "wbmj_ach_mediummaster";
			GoogleSocialGamingLookUpData.instance.achievements[4].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_4";
			
			GoogleSocialGamingLookUpData.instance.achievements[5].dravevia_alias = "wbmj_ach_sectionmaster";
			GoogleSocialGamingLookUpData.instance.achievements[5].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_5";
			
			GoogleSocialGamingLookUpData.instance.achievements[6].dravevia_alias = "wbmj_ach_chargingahead";
			GoogleSocialGamingLookUpData.instance.achievements[6].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_6";
			
			GoogleSocialGamingLookUpData.instance.achievements[7].dravevia_alias = "wbmj_ach_headofhard";
			GoogleSocialGamingLookUpData.instance.achievements[7].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_7";
			
			GoogleSocialGamingLookUpData.instance.achievements[8].dravevia_alias = "wbmj_ach_surprise";
			GoogleSocialGamingLookUpData.instance.achievements[8].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_8";
			
			GoogleSocialGamingLookUpData.instance.achievements[9].dravevia_alias = "wbmj_ach_sectionexpert";
			GoogleSocialGamingLookUpData.instance.achievements[9].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_9";
			
			// Parented like the lookup object, so both are destroyed together with this
			// GameObject.
			GameObject googleIAP = new GameObject("GoogleIAPHelper");
			googleIAP.transform.parent = transform;
			googleIAP.AddComponent<GoogleIAPHelper>();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
