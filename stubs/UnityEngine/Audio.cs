// Stand-in for UnityEngine.AudioClip and AudioSource: no sound is made; a source plays its clip on the simulated
// clock (isPlaying from Play until Stop, or until a non-looping clip's length has passed).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		[SerializeField] float m_Length;

		AudioClip() { }
		internal AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		/// <summary>Seconds; 0 when unknown (a source then plays it until stopped).</summary>
		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_StartTime;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				if (m_Destroyed || !enabled || !gameObject.activeInHierarchy) return false;
				if (loop || clip.length <= 0f) return true;
				return Time.time - m_StartTime < clip.length;
			}
		}

		public void Play()
		{
			m_Playing = clip != null;
			m_StartTime = Time.time;
		}
		public void Stop() { m_Playing = false; }
	}
}
