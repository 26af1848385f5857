using System.Runtime.InteropServices;
using UnityEngine;


public class MiOSManager
	: MonoBehaviour
{
	private static MiOSManager _instance;

#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void WeiboLogin();

    [DllImport("__Internal")]
	private static extern void GoReview();

    [DllImport("__Internal")]
    private static extern void firstTimeExperience(string name);

    [DllImport("__Internal")]
    private static extern void firstTimeExperienceParam(string name, string param);

    [DllImport("__Internal")]
    private static extern void retention(string name);

    [DllImport("__Internal")]
    private static extern void retentionParam(string name, string param);

    [DllImport("__Internal")]
    private static extern void buy(string name);

    [DllImport("__Internal")]
    private static extern void buyParam(string name, string param);

    [DllImport("__Internal")]
    private static extern void setGender(int gender);
#endif

    public static string strLog = "MiOSManager";

	public static MiOSManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("MiOSManager").AddComponent<MiOSManager>();
		}
		return _instance;
	}

	private void Awake()
	{

	}

	public void iOSWeiboLogin()
	{
		Debug.Log("WeiboLogin1");
#if UNITY_IPHONE && !UNITY_EDITOR
		WeiboLogin();
#endif
		Debug.Log("WeiboLogin2");
	}

    public void iOSGoReview()
    {
        Debug.Log("UnityLog1");
#if UNITY_IPHONE && !UNITY_EDITOR
		GoReview();
#endif
        Debug.Log("UnityLog2");
    }

	public void SetLog(string _strLog)
	{
        Debug.Log("Set UnityLog");
    	strLog = _strLog;
	}

    public void iOSCallMethod(ADBrixManager.MethodName methodname, string name, string param = "")
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        switch (methodname)
        {
            case ADBrixManager.MethodName.setGender:
                setGender(int.Parse(name));
                break;
            case ADBrixManager.MethodName.fristTimeExperience:
                iOSfirstTimeExperience(name, param);
                break;
            case ADBrixManager.MethodName.retention:
                iOSretention(name, param);
                break;
            case ADBrixManager.MethodName.buy:
                iOSbuy(name, param);
                break;
        }
#endif
    }

    public void iOSfirstTimeExperience(string name, string param = "")
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        if (param == string.Empty)
        {
            firstTimeExperience(name);
        }
        else
        {
            firstTimeExperienceParam(name, param);
        }
#endif
    }
    public void iOSretention(string name, string param = "")
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        if (param == string.Empty)
        {
            retention(name);
        }
        else
        {
            retentionParam(name, param);
        }
#endif
    }
    public void iOSbuy(string name, string param = "")
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        if (param == string.Empty)
        {
            buy(name);
        }
        else
        {
            buyParam(name, param);
        }
#endif
    }
}
