/*
 * Forwards each string passed to HandleMessage to all subscribers of the static onMessage event;
 * the empty default delegate lets the event fire even with no subscribers.
 */
using UnityEngine;
using System;

public class NativeMessageHandler : MonoBehaviour
{
	public static event Action<string> onMessage = delegate { };
	
	private static NativeMessageHandler m_Instance = null;
    public static NativeMessageHandler instance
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
	void Start () 
	{
	}

	private void HandleMessage(string message)
	{
		onMessage(message);
	}
	
}
