// Stand-in for the Unity engine (nothing is drawn, nothing is played): an AudioSource stays playing for its clip's length in game time.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_End, m_OneShotEnd;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public float pitch { get; set; } = 1;
		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time < m_End) || Time.time < m_OneShotEnd; } }

		public void Play() { m_Playing = true; m_End = Time.time + (clip != null ? clip.length : 0); }
		public void Stop() { m_Playing = false; m_OneShotEnd = 0; }
		public void Pause() { m_Playing = false; m_OneShotEnd = 0; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		/// <summary>
		/// volumeScale is ignored, and pitch never changes how long a clip counts as playing,
		/// unlike Unity, where pitch changes playback speed.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) m_OneShotEnd = System.Math.Max(m_OneShotEnd, Time.time + clip.length); }
	}
}
