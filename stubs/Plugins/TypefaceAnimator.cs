// Stand-in for TypefaceAnimator (the per-character text animation effect): Play runs for duration simulated seconds; nothing is drawn.
using System;
using UnityEngine;

public class TypefaceAnimator : MonoBehaviour
{
	public float duration = 1f;

	[NonSerialized] float m_Elapsed;
	[NonSerialized] bool m_Playing;

	public bool isPlaying { get { return m_Playing; } }
	/// <summary>0 at the start of a play, 1 at its end.</summary>
	public float progress { get { return duration <= 0f ? (m_Playing ? 0f : 1f) : Mathf.Clamp01(m_Elapsed / duration); } }

	/// <summary>Plays the animation from the start.</summary>
	public void Play()
	{
		m_Elapsed = 0f;
		m_Playing = true;
	}

	void Update()
	{
		if (!m_Playing) return;
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed >= duration - 1e-4f) m_Playing = false;
	}
}
