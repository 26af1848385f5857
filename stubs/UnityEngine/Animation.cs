// Stand-in for the engine's Animation and Animator: they keep what they are told and animate nothing (UnityEngine).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
		public void Rewind() { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		public bool GetBool(string name) { bool v; m_bools.TryGetValue(name, out v); return v; }
		public void SetBool(string name, bool value) { m_bools[name] = value; }
	}
}
