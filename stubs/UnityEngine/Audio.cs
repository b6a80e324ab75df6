// Stand-in for the Unity engine: audio as plain state; a playing source's time runs with the frame loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Seconds; 0 when unknown (then a playing source never reaches the end).
		public float length { get; set; }
		public bool isReadyToPlay { get; set; } = true;
	}

	public sealed class AudioSource : Behaviour
	{
		private static readonly List<AudioSource> s_playing = new List<AudioSource>();

		private bool m_playing;
		private float m_time;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		public bool isPlaying
		{
			get { return m_playing; }
		}

		public float time
		{
			get { return m_time; }
			set { m_time = value; }
		}

		public void Play()
		{
			m_time = 0f;
			m_playing = clip != null;
			if (m_playing && !s_playing.Contains(this))
			{
				s_playing.Add(this);
			}
		}

		public void Stop()
		{
			m_playing = false;
			m_time = 0f;
			s_playing.Remove(this);
		}

		public void Pause()
		{
			m_playing = false;
			s_playing.Remove(this);
		}

		/// <summary>
		/// Both PlayOneShot forms are empty: nothing plays, and isPlaying and time stay as they
		/// were, where Unity plays the clip over whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		internal static void AdvanceAll(float deltaTime)
		{
			foreach (AudioSource source in s_playing.ToArray())
			{
				if (source.m_destroyed)
				{
					s_playing.Remove(source);
					continue;
				}
				if (!source.m_enabled || !source.gameObject.activeInHierarchy)
				{
					continue;
				}
				source.m_time += deltaTime * source.pitch;
				float length = source.clip != null ? source.clip.length : 0f;
				if (length > 0f && source.m_time >= length)
				{
					if (source.loop)
					{
						source.m_time %= length;
					}
					else
					{
						source.Stop();
					}
				}
			}
		}
	}
}
