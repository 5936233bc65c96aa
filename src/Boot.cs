/*
 * Start-up controller: shows a localized welcome toast, downloads data unless devSkipDownload is
 * set, waits for the download to finish, then loads the Main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dravevia;
using Prime31;

public class Boot : MonoBehaviour
{
	public static Boot instance
	{
		get
		{
			return _instance;
		}
	}
	
	public bool devSkipDownload;
	
	static Boot _instance;
	
	void Awake()
	{	
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	IEnumerator Start()
	{
        ShowWelcomeToast(); // display new toast
		if (devSkipDownload == false)
		{
			bool isLive = false;
			
			string bundleId = AndroidUtils.bundleid;
			// isLive is true when the bundle id contains the live prefix, and it is passed on to
			// the download.
			isLive = (bundleId.Contains("com.valterix"));
			
			DataDownload.instance.BeginDownload(isLive);
				
			yield return StartCoroutine(DataDownload.instance.WaitUntilCompleted());
			
			// One more frame passes after the download completes before the scene changes.
			yield return null;
		}
		
		Application.LoadLevel ("Main");
	}
	
	void ShowWelcomeToast()
	{
		// English is used for any language not listed below.
		string txt = "Welcome";

        switch (Example.GetLanguageEnum())
        {
            case Example.lang.FRENCH:
                txt = "Bienvenue";
                break;
            case Example.lang.GERMAN:
                txt = "Willkommen";
                break;
            case Example.lang.ITALIAN:
                txt = "Benvenuto";
                break;
            case Example.lang.PORTUGUESE:
                txt = "Bem vindo";
                break;
            case Example.lang.RUSSIAN:
                txt = "Добро пожаловать";
                break;
            case Example.lang.SPANISH:
                txt = "Bienvenido";
                break;
        }

        EtceteraAndroid.showToast(txt, false);
	}
	
}
