/*
 * Share dialog. SetType stores the boast kind and value, and the Wechat and Weibo buttons pass
 * both to their managers as strings.
 */
using UnityEngine;

public class SNSBoastDialog : ButtonClickHandler
{
	public enum Type
	{
		Result = 0,
		Rank = 1,
        LevelUp = 2,
	}

	public GameObject m_closeButton = null;
	public GameObject m_wechat = null;
	public GameObject m_weibo = null;

	Type m_currentType = Type.Result;
	int m_boastValue = 0;

	public void SetType(Type type, int value)
	{
		m_currentType = type;
		m_boastValue = value;
	}

	void Start ()
	{
		RegisterButtonClickFuntion (m_closeButton, OnClickClose);
		RegisterButtonClickFuntion (m_wechat, OnClickWechat);
		RegisterButtonClickFuntion (m_weibo, OnClickWeibo);
	}

	void OnClickClose()
	{
		// Close only deactivates the object, so SetType can be called again before it is
		// reactivated.
		gameObject.SetActive (false);
	}

    void OnClickWechat()
    {
        // The type is sent as its enum name, for example Rank, and the value as decimal text.
        WechatManager.Instance.Boast(m_currentType.ToString(), "" + m_boastValue);
    }

    void OnClickWeibo()
    {
        WeiboManager.Instance.Boast(m_currentType.ToString(), "" + m_boastValue);
    }

	void Update ()
	{
		
	}
}
