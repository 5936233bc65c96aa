/*
 * Handles the Android back key, which Unity reports as Escape. It closes titles and tutorials,
 * then either hands the press to an open popup or acts on Example.backStatus: it sends the app to
 * the background, starts a save fade, or opens the pause popup. It also removes the top banner
 * every frame once adverts are turned off, and dismisses a popup when focus returns after
 * morePressed was set.
 */
using UnityEngine; 


public class AndroidQuit : MonoBehaviour
{
	public static bool morePressed;

	public static bool mapMode = true;

	void Start()
	{
		Debug.Log("QUIT BUTTON START");
		morePressed = false;
	}
	
	// Update is called once per frame
	void Update ()
	{  
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("QUIT BUTTON SHOWN");
			Debug.Log("DBG Here1 MapMode = " + mapMode);
			Titles.comp.titleboxContainer.hiddenRecursive = true;
			Tutorials.comp.restoreDisabledButtons();
			Tutorials.comp.tutorialContainer.hiddenRecursive = true;
			FrontEnd.comp.fadebackground.hidden = true;
			
			Tutorials.comp.doingTutorial = false;
			Tutorials.comp.tutorialStatus = Tutorials.tutorialstatus.START;
			// The flag is copied before it is cleared; in the reverse order, updateTimeFlag would
			// always become false.
			Example.comp.updateTimeFlag = Tutorials.comp.restartTimerFlag;
			Tutorials.comp.restartTimerFlag = false;
			
			if (Popup.comp.doingPopup == true)
			{
			
				if (Popup.comp.backButton.hidden == false)
				{ 
					Popup.comp.processBackButtonPress();
				}
				else
				{
					Popup.comp.processXButtonPress();
				}
				// An open popup consumes the press, so none of the backStatus actions below run.
				return;
			}
		
			// These are separate checks, but backStatus holds a single value, so at most one of
			// them acts.
			if (Example.backStatus == (int)Example.backstatus.QUITGAME)
			{
				Quit();
			}
			
			if (Example.backStatus == (int)Example.backstatus.QUITGAMEANDSAVE)
			{
				// Only leaving the board hides its tiles (a popup or the pause menu over it keeps them).
				FrontEnd.comp.SwitchAllMahjongTilesOnOff(false);
				FrontEnd.comp.fadeDir = 1;
				FrontEnd.comp.fadeVal = 0;
				Example.newGameStatus = (int)Example.newgamestatus.SAVING;
			}
			
			if (Example.backStatus == (int)Example.backstatus.SHUTDOWNGAME)
			{
				PlayerProgress.Settouchedpausebutton();
				
				Popup.comp.doingPopup = true;
				Popup.comp.popupStatus = Popup.popupstatus.START;
				Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
				
				Example.comp.updateTimeFlag = false;
			}
		}
		
		if(PlayerProgress.GetNoAdverts() == 1)
		{
			FAAManager.system.RemoveAd(Example.topBannerAdSpace);
		}
	}
	
	void OnDestroy()
	{
		Debug.Log("QUIT BUTTON DESTROY");
	}
	
	void alertButtonClickedEvent(string positiveButton)
	{
		Debug.Log("alertButtonClickedEvent " + positiveButton);
		// The button label is compared with the localized okMess text, ignoring case, and
		// notifications are cancelled before the app goes to the background.
		if(string.Compare(positiveButton, Dravevia.TextHandler.GetString("okMess"), true) == 0)
		{
			LocalNotifications.instance.CancelAll();
			Quit();
		}
	}
	
    void OnApplicationQuit()
	{
		Debug.Log("QUIT OnApplicationQuit ");
    }
	
	void OnApplicationFocus(bool state)
	{
		if (state == true)
		{
			if (morePressed == true)
			{
				Popup.comp.restartTimerFlag = true;
				Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			}
			morePressed = false;
		}
	}
	
	void Quit()
	{
		AndroidJavaObject currActivity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
		currActivity.Call<bool>("moveTaskToBack", true);
	}
	
}
