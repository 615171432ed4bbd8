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

		/// <summary>A clip of lengthSamples samples at frequency Hz (its data is not kept).</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
		}

		/// <summary>The length of a WAV file's sound; 0 for other formats.</summary>
		internal static float WavLength(byte[] data)
		{
			if (data == null || data.Length < 12 || data[0] != 'R' || data[1] != 'I' || data[2] != 'F' || data[3] != 'F') return 0f;
			int byteRate = 0, i = 12;
			while (i + 8 <= data.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(data, i, 4);
				int size = BitConverter.ToInt32(data, i + 4);
				if (id == "fmt " && i + 16 <= data.Length) byteRate = BitConverter.ToInt32(data, i + 16);
				if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
				if (size < 0) break;
				i += 8 + size + (size & 1);
			}
			return 0f;
		}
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
