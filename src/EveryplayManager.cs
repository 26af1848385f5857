using UnityEngine;

/// <summary>
/// Scene-persistent singleton over the Everyplay run recorder: the REC button starts a recording, the
/// pause dialog pauses it, the end of the run stops it, and the result scene offers to share it.
/// </summary>
public class EveryplayManager : MonoBehaviour
{
	static EveryplayManager m_instance;

	// A recording of this run was stopped and can be played back.
	bool m_isCompleteRecording;

	public static EveryplayManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = GameObject.FindObjectOfType(typeof(EveryplayManager)) as EveryplayManager;

				if (m_instance == null)
				{
					m_instance = new GameObject("EveryplayManager", typeof(EveryplayManager)).GetComponent<EveryplayManager>();
				}
			}

			return m_instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public bool IsSupport()
	{
		return Everyplay.IsSupported();
	}

	public void ResetData()
	{
		m_isCompleteRecording = false;
	}

	public void StartRecording()
	{
		Everyplay.StartRecording();
	}

	public void StopRecording()
	{
		if (!Everyplay.IsRecording())
		{
			return;
		}

		Everyplay.StopRecording();
		m_isCompleteRecording = true;
	}

	public void PauseRecording()
	{
		Everyplay.PauseRecording();
	}

	public void ResumeRecording()
	{
		Everyplay.ResumeRecording();
	}

	public bool isCompleteRecording()
	{
		return m_isCompleteRecording;
	}

	public void PlayLastRecording()
	{
		Everyplay.PlayLastRecording();
	}
}
