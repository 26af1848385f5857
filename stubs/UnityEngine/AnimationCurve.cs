// Stand-in for the engine's AnimationCurve and Keyframe: keys joined by straight lines (UnityEngine).
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public class AnimationCurve
	{
		readonly Keyframe[] m_keys;

		public AnimationCurve(params Keyframe[] keys) { m_keys = keys; }

		public float Evaluate(float time)
		{
			if (m_keys.Length == 0) return 0;
			if (time <= m_keys[0].time) return m_keys[0].value;
			for (int i = 1; i < m_keys.Length; i++)
			{
				Keyframe a = m_keys[i - 1], b = m_keys[i];
				// Keys are joined linearly with tangents ignored; Unity bends the curve by
				// inTangent and outTangent.
				if (time <= b.time) return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
			}
			return m_keys[m_keys.Length - 1].value;
		}
	}
}
