/*
 * Plays background music from a named clip list and keeps it going: whenever the source stops by
 * itself, Update picks another random track. Stop and Pause set _halted to block that, and Play
 * and Resume clear it. SetVolume multiplies the scale by Example's music volume.
 */
using System;
using UnityEngine;



[RequireComponent(typeof(AudioSource))]



public class Music : MonoBehaviour
{
    private static Music _instance;

    public ObjectListAsset clips;


    AudioSource _audioSource;
    /// <summary>
    /// Index of the last randomly chosen clip. Start sets it to 2, so the first random pick moves
    /// off that index; playing by name does not update it.
    /// </summary>
    static int _currentClipNum;
    bool _halted;

    public static Music instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    // Use this for initialization
    private void Start()
    {
        _audioSource = GetComponent<AudioSource>();

		_currentClipNum = 2;
    }

    float _volumeScale = 1;
    /// <summary>
    /// The clip is reassigned only when it differs, but the source is played either way and
    /// auto-advance is re-enabled.
    /// </summary>
    public void Play(string clipName = null)
    {
        

        AudioClip chosenClip = clips.GetObject<AudioClip>(clipName);
        
        AudioClip sourceClip = _audioSource.clip;

        if(sourceClip != chosenClip)
        {
            _audioSource.clip = chosenClip;
        }
        
        SetVolume();
        
        _halted = false;
        _audioSource.Play();

        
    }

    private void PlayRandom()
    {
        // Any clip may be picked. A repeat of the current clip moves on one, wrapping to 0.
        int newClipNum = UnityEngine.Random.Range(0,clips.objects.Length);
        if (newClipNum == _currentClipNum)
        {
            newClipNum++;
            if (newClipNum >= clips.objects.Length)
            {
                newClipNum = 0;
            }
        }

        _currentClipNum = newClipNum;
        AudioClip chosenClip = (AudioClip)clips.objects[newClipNum];

        AudioClip sourceClip = _audioSource.clip;

        if (sourceClip != chosenClip)
        {
            _audioSource.clip = chosenClip;
        }
        SetVolume();
        _audioSource.Play();



    }

    /// <summary>
    /// Starts another random track whenever nothing is playing, except after Stop or Pause.
    /// </summary>
    void Update()
    {
        if (!_halted && !_audioSource.isPlaying)
        {
            PlayRandom();
            
        }
    }

    public void Stop()
    {
        _halted = true;
        _audioSource.Stop();
    }
    
    public void Pause()
    {
        _halted = true;
        _audioSource.Pause();
    }
    
    public void Resume()
    {
        SetVolume();
        _halted = false;
        _audioSource.Play();
    }
    public void SetVolume()
    {
        _audioSource.volume = _volumeScale * Example.comp.musicVolume;
    }
    /// <summary>
    /// Sets the volume to zero without halting, so the track keeps running and the next SetVolume,
    /// Play or Resume brings the sound back.
    /// </summary>
    public void MuteMainMusic()
    {
        _audioSource.volume = 0;



    }
}
