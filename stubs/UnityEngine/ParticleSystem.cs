// Stand-in for UnityEngine.ParticleSystem, Renderer and ParticleSystemRenderer: nothing is emitted or drawn;
// a particle system knows whether it was told to play, and has no live particles.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
	}

	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public float remainingLifetime;
		}

		[NonSerialized] bool m_Playing;

		/// <summary>Between Play and Stop (the object's activity aside).</summary>
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }

		/// <summary>Copies the live particles into particles: none are ever alive here.</summary>
		public int GetParticles(ParticleSystem.Particle[] particles) { return 0; }
	}
}
