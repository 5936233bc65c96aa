/*
 * Keeps at most one local notification scheduled. CreateNew cancels the pending one before
 * scheduling another and stores the returned id in a static field; CancelAll cancels that id and
 * resets it to 0, meaning none pending.
 */
using UnityEngine;

public class LocalNotifications : MonoBehaviour 
{

    private static LocalNotifications m_Instance = null;
    public static LocalNotifications instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
    }


    // Use this for initialization
    void Start()
    {

    }

    static int notificationID;

    public void RegisterForNotifications()
    {
    }
   
    public void CreateNew(int secondsFromNow, string alertText)
    {
        CancelAll();

        notificationID = Prime31.EtceteraAndroid.scheduleNotification(secondsFromNow, "WBPC", alertText, alertText, "extradata", -1);
    }




    public void CancelAll()
    {

        if (notificationID!=0)
        {
            Prime31.EtceteraAndroid.cancelNotification(notificationID);
            notificationID = 0;
        }
    }
}
