/*
 * Bridges the game to a Java class on Android through a singleton component that survives scene
 * loads. Awake binds the Java class and calls its Init. Later calls go through CallStatic, which
 * picks an overload by how many leading string arguments are non-empty. Setters called from
 * outside store download and review URLs, link ID and GUID, and the pay type for later use. The
 * URL actions do nothing until a URL is set, and a friend link needs both link values. Push delays
 * for hearts and a daily reminder are computed here and passed on as milliseconds.
 */
using UnityEngine;

public class MAndroidManager : MonoBehaviour {
    public enum PayType { UNKNOW, CHINAMOBILE, YOUMI };

    private string m_deviceID = string.Empty;
    
    private string downloadURL = string.Empty;
    private string reviewURL = string.Empty;


    private static MAndroidManager m_instance;

    public static MAndroidManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                // An existing component in the scene is reused before a new GameObject is created,
                // and creating one runs its Awake.
                m_instance = FindObjectOfType(typeof(MAndroidManager)) as MAndroidManager;

                if (m_instance == null)
                {
                    m_instance = new GameObject("MAndroidManager", typeof(MAndroidManager)).GetComponent<MAndroidManager>();
                }
            }

            return m_instance;
        }
    }

    public PayType m_currentPaytype { get; set; }

    private bool tokenSent;

    private AndroidJavaClass jc;


    void Awake()
    {
		DontDestroyOnLoad(gameObject);

		// jc must exist before any other method here calls into Java, which is why it is bound
		// first in Awake.
		jc = new AndroidJavaClass("cn.zenreza.kittyrush.AndroidManager");
        
        // With all three strings empty, CallStatic invokes Init with no arguments.
        CallStatic("Init", string.Empty, string.Empty, string.Empty);
    }

	void Update () 
	{
        if (tokenSent == false)
        {

        }
	}

    public string GetPushID()
    {
        // Until tokenSent is true, callers get an empty string rather than the stored device ID.
        if(tokenSent == true)
        {
            return m_deviceID;
        }
        else
        {
            return string.Empty;
        }
    }

    public void AndroidGoDownLoad()
    {
        if (downloadURL == null || downloadURL.Length <= 0)
            return;

        jc.CallStatic("DownLoadNewApk", downloadURL);
    }

    public void AndroidGoReview()
    {
        if (reviewURL == null || reviewURL.Length <= 0)
            return;

        jc.CallStatic("GoReview", reviewURL);
    }

    public void StartSession()
    {
        jc.CallStatic("StartSession");
    }

    public void EndSession()
    {
        jc.CallStatic("EndSession");
    }

    public void CallStatic(string mathodName, string name = "", string param = "", string param2 = "")
    {
        // setGender is the only method whose argument is passed as an int, so name must parse as
        // an integer or int.Parse throws.
        if(mathodName == ADBrixManager.MethodName.setGender.ToString())
        {
            jc.CallStatic(mathodName, int.Parse(name));
            return;
        }

        // Arguments are checked left to right and the first empty one ends the list, so ("M", "a",
        // "", "c") calls M("a") and drops "c".
        if (name == string.Empty)
        {
            jc.CallStatic(mathodName);
        }
        else if(param == string.Empty)
        {
            jc.CallStatic(mathodName, name);
        }
        else if(param2 == string.Empty)
        {
            jc.CallStatic(mathodName, name, param);
        }
        else
        {
            jc.CallStatic(mathodName, name, param, param2);
        }
    }

    public void OnSetHeart()
    {
        // No heart push is scheduled at five or more hearts.
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart >= 5)
            return;

        int lastlook = 5 - ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart;

        // Each missing heart beyond the first adds 15 minutes on top of the time left for the next
        // heart; with 2 hearts, lastlook is 3, giving 30 minutes plus that remaining time.
        System.TimeSpan ts = new System.TimeSpan(0, 15 * (lastlook - 1), 0);
        ts = ts + ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetRemainReceiveHeart();

        CallStatic("SetPushTimeHeart", "" + ts.TotalMilliseconds);
    }

    public void OnSetOverTime()
    {
        // The target is 20:00 on the server's current date; once that hour has passed, the delay
        // sent is negative.
        System.DateTime dt = Server.ServerData.GetTime().Date + System.TimeSpan.FromHours(20);

        CallStatic("SetPushTimeDay", "" + (dt - Server.ServerData.GetTime()).TotalMilliseconds);
    }

    private string m_linkID = string.Empty;
    private string m_linkGUID = string.Empty;

    public void SetLinkID(string id)
    {
        m_linkID = id;
    }

    public void SetLinkGUID(string guid)
    {
        m_linkGUID = guid;
    }

    public void RequestLinkFriend()
    {
        if (m_linkID == string.Empty || m_linkGUID == string.Empty)
            return;

        // The flag decides between recommending by ID and sending a friend request by GUID; new
        // Guid throws if m_linkGUID is not in GUID format.
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_friendRecommand)
        {
            ApplicationManager.Instance.m_gameNetClient.RequestFriedRecommand(new GameNetClient.RequestInfo(LinkRecommandReqeustDelegate, false, false), m_linkID);
        }
        else
        {
            ApplicationManager.Instance.m_gameNetClient.RequestFriendInsert(new GameNetClient.RequestInfo(LinkFriendInsertReqeustDelegate, false, false), new System.Guid(m_linkGUID));
        }
    }

    private void LinkRecommandReqeustDelegate(Server.NetErrorDefine netErrorDefine)
    {
        switch (netErrorDefine)
        {
            case Server.NetErrorDefine.Success:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("추천 성공!! 게임이 시작됩니다."), null, null, ModalDialogInfo.ButtonType.OK_ONLY));
                break;
            case Server.NetErrorDefine.RecommandFriendNotFound:
                PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText("아이디가 잘못되었습니다.\n다시 입력하여 주세요"));
                break;
            case Server.NetErrorDefine.AlreadyRecommand:
                break;
        }

        // Clearing both values after every response means RequestLinkFriend does nothing again
        // until new values are set.
        m_linkID = string.Empty;
        m_linkGUID = string.Empty;
    }

    private void LinkFriendInsertReqeustDelegate(Server.NetErrorDefine netErrorDefine)
    {
        if (netErrorDefine == Server.NetErrorDefine.Success)
            PopupDialogManager.Instance.Add(string.Format(LocalizationManager.Instance.GetText("{0}님 에게 친구요청 우편을 보냈습니다."), m_linkID));

        m_linkID = string.Empty;
        m_linkGUID = string.Empty;
    }

    public void OnInvite(string result)
    {
        Debug.Log("OnInvite : " + result);
    }
	
	public void ShowPopupDialog(string text)
	{
		PopupDialogManager.Instance.Add(LocalizationManager.Instance.GetText(text));
	}

    public void SetDowndLoadURL(string url)
    {
        downloadURL = url;
    }
    
    public void SetReviewURL(string url)
    {
        reviewURL = url;
    }

    public void SetEnablePayType(string type)
    {
        // Matching is exact and case-sensitive; any other string, including null, yields UNKNOW.
        if (type == "CHINAMOBILE")
        {
            m_currentPaytype = PayType.CHINAMOBILE;
        }
        else if (type == "YOUMI")
        {
            m_currentPaytype = PayType.YOUMI;
        }
        else
        {
            m_currentPaytype = PayType.UNKNOW;
        }
	}
}
