using UnityEngine;

/// <summary>
/// Scene-persistent singleton that hands ADBrix analytics events to the native side: MiOSManager on
/// iOS, MAndroidManager's Java bridge elsewhere. The method names are the native ones.
/// </summary>
public class ADBrixManager : MonoBehaviour
{
	public enum MethodName
	{
		retention,
		fristTimeExperience,
		buy,
		setUserID,
		setGender,
	}

	static ADBrixManager m_instance;

	public static ADBrixManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = GameObject.FindObjectOfType(typeof(ADBrixManager)) as ADBrixManager;

				if (m_instance == null)
				{
					m_instance = new GameObject("ADBrixManager", typeof(ADBrixManager)).GetComponent<ADBrixManager>();
				}
			}

			return m_instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void BrixEvent(MethodName method, string name, string param)
	{
#if UNITY_IPHONE
		MiOSManager.GetInstance().iOSCallMethod(method, name, param);
#else
		MAndroidManager.Instance.CallStatic(method.ToString(), name, param);
#endif
	}

	public void BrixStartSession()
	{
#if !UNITY_IPHONE
		MAndroidManager.Instance.StartSession();
#endif
	}

	public void BrixEndSession()
	{
#if !UNITY_IPHONE
		MAndroidManager.Instance.EndSession();
#endif
	}
}
