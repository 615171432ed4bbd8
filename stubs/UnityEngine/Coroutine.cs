// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, CustomYieldInstruction.
// A coroutine resumes in EngineLoop's frame, after Update, when what it yielded is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		internal readonly string m_MethodName;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Waiting;
		float m_ResumeTime;
		int m_YieldFrame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Root = routine;
			m_MethodName = methodName;
			m_Stack.Push(routine);
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
		}

		/// <summary>True when what the coroutine waits on is over.</summary>
		internal bool Ready()
		{
			if (m_Waiting is WaitForSeconds) return Time.time >= m_ResumeTime - 1e-4f;
			if (m_Waiting is CustomYieldInstruction) return !((CustomYieldInstruction)m_Waiting).keepWaiting;
			if (m_Waiting is Coroutine) return ((Coroutine)m_Waiting).m_Done;
			return Time.frameCount > m_YieldFrame;
		}

		/// <summary>Runs the coroutine to its next yield.</summary>
		internal void Step()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction))
				{
					m_Stack.Push((IEnumerator)y);
					continue;
				}
				m_Waiting = y;
				m_YieldFrame = Time.frameCount;
				if (y is WaitForSeconds) m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}
	}
}
