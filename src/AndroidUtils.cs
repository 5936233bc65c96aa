/*
 * Static Android helpers: build flags, fixed identifiers, and a lookup of the folder on external
 * storage where expansion (OBB) files are kept.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;


public static class AndroidUtils
{
	public static bool isAmazonBuild;
	public static bool fromLBorAchievements;
	public static bool fbInitForLowSpecKindle;

	public static bool getLowSpecKindle()
	{	
		// Always returns false, whatever the device.
		return false;
	}
	
	static AndroidJavaClass Environment = new AndroidJavaClass("android.os.Environment");
	const string Environment_MEDIA_MOUNTED = "mounted";
	public static string bundleid = "com.valterix.wbmj";
	public static string licenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	public static bool fromBoot = true;
	
	/// <summary>
	/// Returns null when external storage is not mounted; otherwise it appends /Android/obb to the
	/// storage root, so /sdcard becomes /sdcard/Android/obb.
	/// </summary>
	public static string GetExpansionFilePath()
	{
		// for OBB files
		// http://developer.android.com/reference/android/os/Environment.html#getExternalStorageState()
		// check if there is a media and it can read from it
		if( Environment.CallStatic<string>( "getExternalStorageState" ) != Environment_MEDIA_MOUNTED )
		{
			return null;
		}
		
		// Get external storage file Directory
		// http://developer.android.com/reference/android/os/Environment.html#getExternalStorageDirectory()
		using( AndroidJavaObject externalStorageDirectory = Environment.CallStatic<AndroidJavaObject>( "getExternalStorageDirectory" ) )
		{		
			string pathToObbFile = externalStorageDirectory.Call<string>( "getPath" );
			
			string extraPath = string.Empty + pathToObbFile + "/Android/obb";
			
			return extraPath;
		}
	}
}
