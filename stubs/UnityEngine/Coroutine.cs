// Stand-in for the engine's Coroutine, YieldInstruction, WaitForSeconds and WaitForEndOfFrame (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly string m_name;
		internal bool m_done;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		object m_wait;
		int m_frame;
		float m_until;

		internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine) { m_owner = owner; m_name = name; m_stack.Push(routine); }

		internal bool AtEndOfFrame { get { return m_wait is WaitForEndOfFrame; } }

		// What it waits on: null and anything else = the next frame; seconds of game time; another
		// coroutine, a download or a scene load until done.
		internal bool Ready
		{
			get
			{
				if (Time.frameCount <= m_frame) return false;
				if (m_wait is WaitForSeconds) return Time.time >= m_until;
				if (m_wait is Coroutine) return ((Coroutine)m_wait).m_done;
				if (m_wait is WWW) return ((WWW)m_wait).isDone;
				if (m_wait is AsyncOperation) return ((AsyncOperation)m_wait).isDone;
				return true;
			}
		}

		// Runs until the next yield; a yielded IEnumerator runs to its end first.
		internal void Advance()
		{
			try
			{
				while (!m_done)
				{
					IEnumerator top = m_stack.Peek();
					if (!top.MoveNext())
					{
						m_stack.Pop();
						if (m_stack.Count == 0) m_done = true;
						continue;
					}
					if (top.Current is IEnumerator) { m_stack.Push((IEnumerator)top.Current); continue; }
					m_wait = top.Current;
					m_frame = Time.frameCount;
					if (m_wait is WaitForSeconds) m_until = Time.time + ((WaitForSeconds)m_wait).m_seconds;
					return;
				}
			}
			catch (Exception e)
			{
				m_done = true;
				Debug.LogException(e);
			}
		}
	}
}
