// Stand-in for uSequencer's USSequencer (a timed cut-scene sequence).
using UnityEngine;

// Nothing is shown: a played sequence runs on game time until its Duration has passed (a
// sequence the scene gives no duration ends at its next Update).
public class USSequencer : MonoBehaviour
{
	public float Duration;
	public float RunningTime;
	bool m_playing;

	public bool IsPlaying { get { return m_playing; } }

	public void Play() { m_playing = true; }
	public void Pause() { m_playing = false; }
	public void Stop() { m_playing = false; RunningTime = 0f; }

	void Update()
	{
		if (!m_playing) return;
		RunningTime += Time.deltaTime;
		if (RunningTime >= Duration) Stop();
	}
}
