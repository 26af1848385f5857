/*
 * Lazily found or created singleton that forwards WeChat invite and boast requests to the Android
 * side through MAndroidManager. It reports a successful boast to the mission system. OnBoast
 * reacts only to the exact string "success".
 */
using UnityEngine;

public class WechatManager : MonoBehaviour {
	private static WechatManager m_instance = null;
	/// <summary>
	/// Uses an existing component in the scene if there is one, and only creates a new GameObject
	/// when none is found.
	/// </summary>
	public static WechatManager Instance {
		get {
			if(m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(WechatManager)) as WechatManager;
				if (m_instance == null)
				{
					GameObject objMgr = new GameObject("WechatManager");
					m_instance = objMgr.AddComponent<WechatManager>();
				}
			}
			return m_instance;
		}
	}

	public void Inviate() {
		// The first argument selects WeChat for the shared native Invite and Boast calls, which
		// WeiboManager also uses.
		MAndroidManager.Instance.CallStatic("Invite", "Wechat", string.Empty, string.Empty);
	}
	
	public void Boast(string type, string value) {
		MAndroidManager.Instance.CallStatic("Boast", "Wechat", type, value);
	}
	
	public void OnBoast(string result)
	{
		if(result == "success")
			MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.BOAST_WECHAT);
	}
}
