/*
 * Loads scenes additively, one at a time, through a coroutine, reports progress, and raises a
 * static event naming each scene once it finishes. The most recently awakened loader is exposed as
 * the shared instance.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Shared/Scene Loader")]
public class SceneLoader : MonoBehaviour
{
    private void Awake()
    {
        m_Instance = this;
    }

    private void OnDestroy()
    {
        // Clears the instance only if no other loader has since replaced it.
        if (m_Instance == this)
            m_Instance = null;
    }

    public float progress
    {
        get 
        {
            if (m_AsyncOperation == null)
            {
                return 0.0f;
            }

            return m_AsyncOperation.progress;
        }
    }

    private void Start()
    {
    }

    private IEnumerator LoadCoroutine ( string scene )
    {
        // The operation is stored before the first yield, which runs inside StartCoroutine, so a
        // second LoadScene in the same frame already sees it and returns false.
        m_AsyncOperation = Application.LoadLevelAdditiveAsync(scene);
        yield return m_AsyncOperation;
        
        // Notify
        if (onSceneLoaded != null)
        {
            // Handlers run before the reset below, so a LoadScene call made from a handler returns
            // false.
            onSceneLoaded(scene);
        }
        
        // Reset
        m_AsyncOperation = null;
    }

    public bool LoadScene(string scene)
    {
        if (m_AsyncOperation == null)
        {
            // Stay around while performing the scene load
            StartCoroutine(LoadCoroutine(scene));

            return true;
        }

        return false;
    }

    public IEnumerator WaitForLoadToComplete()
    {
        while (m_AsyncOperation != null)
        {
            yield return null;
        }
    }

    // Event
    public static event Action<string> onSceneLoaded;

    // Singleton
    public static SceneLoader instance
    {
        get { return m_Instance; }
    }

    private static SceneLoader m_Instance;

    private AsyncOperation m_AsyncOperation;
}
