using UnityEngine;

/// <summary>
/// Plays the sound effects by name from its clip list, at Example's sfx volume. One-shots share
/// the first AudioSource; PlayLoop uses a second one that keeps looping while loopSFXflag is set.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Sfx : MonoBehaviour
{
	private static Sfx _instance;

	public ObjectListAsset clips;

	public int loopSFXflag;

	AudioSource _audioSource;
	AudioSource _loopSource;

	public static Sfx instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		_audioSource = GetComponent<AudioSource>();
		_loopSource = gameObject.AddComponent<AudioSource>();
		_loopSource.loop = true;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	/// <summary>
	/// Ends the loop once loopSFXflag has been cleared.
	/// </summary>
	void Update()
	{
		if (loopSFXflag == 0 && _loopSource.isPlaying)
		{
			_loopSource.Stop();
		}
	}

	public void Play(string clipName)
	{
		PlayWithPitchAndVolume(clipName, 1f, 1f);
	}

	public void PlayWithPitchAndVolume(string clipName, float pitch, float volume)
	{
		_audioSource.pitch = pitch;
		_audioSource.PlayOneShot(clips.GetObject<AudioClip>(clipName), volume * Example.comp.sfxVolume);
	}

	public void PlayLoop(string clipName)
	{
		loopSFXflag = 1;
		_loopSource.clip = clips.GetObject<AudioClip>(clipName);
		_loopSource.volume = Example.comp.sfxVolume;
		_loopSource.Play();
	}

	/// <summary>
	/// Stops every sound playing, one-shots and the loop alike.
	/// </summary>
	public void StopSFXs()
	{
		_audioSource.Stop();
		_loopSource.Stop();
	}
}
