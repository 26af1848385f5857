// Stand-in for the engine's MonoBehaviour: coroutines and timed invokes run by the player loop (UnityEngine).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		// Runs at once up to its first yield, then once a frame as its yield allows.
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		// By name: the method of that name (with one argument or none) on this script.
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineHost.Call(this, methodName, value) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, name, routine);
			EngineHost.s_coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineHost.s_coroutines) if (c.m_owner == this && c.m_name == methodName) c.m_done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.s_coroutines) if (c.m_owner == this) c.m_done = true;
		}

		// Called by name after the delay (game time), then every repeatRate seconds.
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.s_invokes.Add(new EngineHost.Invocation { m_owner = this, m_name = methodName, m_at = Time.time + time, m_repeat = repeatRate });
		}
	}
}
