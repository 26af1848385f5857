/*
 * Runs the options screen. Start wires the buttons, and init reads the sound flags from
 * SoundManager and the low-quality flag from PlayerPrefs into OptionToggle widgets, then sets the
 * labels and button visibility. Each toggle click flips its OptionToggle and passes the new value
 * to SoundManager or PlayerPrefs. The quality click also applies the matching QualitySettings
 * level right away. Other buttons restart the tutorial, open the recommend dialog or ask for Weibo
 * login or logout.
 */
using UnityEngine;

public class OptionPanel : ButtonClickHandler
{
    public GameObject m_BGM;
    public OptionToggle m_BGM_toggle;
    public GameObject m_sound;
    public OptionToggle m_sound_toggle;
    public GameObject m_push;
    public OptionToggle m_push_toggle;

    public GameObject m_quality;
    public OptionToggle m_quality_toggle;

    //label
    public UILabel m_versionLabel;
    public UILabel m_idLabel;

    //button
    public GameObject m_tutorialButton;
    public GameObject m_couponRegistButton;
    public GameObject m_helpButton;
    public GameObject m_logout;

    public UILabel m_weiboLabel;
    public GameObject m_recommandButton;

    public string m_version;
    bool m_isChangeScene = false;

    void Start()
    {
        //토글 버튼 리스너 등록
        RegisterButtonClickFuntion(m_BGM, OnClickBGM);
        RegisterButtonClickFuntion(m_sound, OnClickSound);
        RegisterButtonClickFuntion(m_quality, OnClickQuality);

        //클릭버튼 등록
        RegisterButtonClickFuntion(m_tutorialButton, OnClickTutorialButton);
        RegisterButtonClickFuntion(m_couponRegistButton, OnClickCouponRegistButton);
        RegisterButtonClickFuntion(m_helpButton, OnClickHelpButton);
        // The m_logout button runs the Weibo handler, which asks for login or logout depending on
        // the current state.
        RegisterButtonClickFuntion(m_logout, OnClickWeiboButton);
        RegisterButtonClickFuntion(m_recommandButton, OnClickRecommandButton);

        // init runs after the handlers are registered, so the toggles first show stored values,
        // and clicks then flip from those values.
        init();
    }

    //초기화
    private void init()
    {
        m_BGM_toggle.SetValue(SoundManager.Instance.m_isOnBGM);
        m_sound_toggle.SetValue(SoundManager.Instance.m_isOnSound);

        // The SETTING_LOW value drives both the toggle and the quality level, so a stored 1 shows
        // as on and selects the lowest quality level.
        m_quality_toggle.SetValue(GetBoolFromInt(PlayerPrefs.GetInt("SETTING_LOW", 0)));
        // Any other stored value (such as -1, written when the toggle is turned off) selects
        // quality level 1, the high one.
        QualitySettings.SetQualityLevel(GetBoolFromInt(PlayerPrefs.GetInt("SETTING_LOW", 0)) ? 0 : 1);

        CheckRecommandFriendButton();
        // The coupon and help buttons are hidden every time init runs.
        m_couponRegistButton.SetActive(false);
        m_helpButton.SetActive(false);

        CheckWeiboLoginButton();

        m_idLabel.text = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_id;
        m_versionLabel.text = m_version;
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void CheckWeiboLoginButton()
    {
        // The label reads as logout only when the player is logged in and also has Weibo user
        // data; otherwise it reads as login.
        if (WeiboManager.Instance.isLogin && 
            WeiboManager.Instance.isHaveWeiboUserData)
        {
            m_weiboLabel.text = LocalizationManager.Instance.GetText("WeiboLogout");
        }
        else
        {
            m_weiboLabel.text = LocalizationManager.Instance.GetText("WeiboLogin");
        }
    }

    public void CheckRecommandFriendButton()
    {
        // The recommend button is shown only while the player info's m_friendRecommand flag is
        // set.
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_friendRecommand)
        {
            m_recommandButton.SetActive(true);
        }
        else
        {
            m_recommandButton.SetActive(false);
        }
    }

    //#oldVer 탈당하기 버튼
    void OnClickBreakAwayButton()
    {
    }

    void Unregiste()
    {
        //회원탈퇴처리
        ApplicationManager.Instance.m_gameNetClient.RequestWithDraw(
        new GameNetClient.RequestInfo(UnregisteRequestDelegate, true, true));
    }

    void UnregisteRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
    }

    //튜토리얼 버튼
    void OnClickTutorialButton()
    {
        // TUTORIAL is set to 2 before the switch to the GameLoading scene.
        PlayerPrefs.SetInt("TUTORIAL", 2);

        //씬전환
        ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.GameLoading);
    }

    //쿠폰 등록 버튼
    void OnClickCouponRegistButton()
    {
    }

    //내진행상황보기 버튼
    void OnClickHelpButton()
    {
    }

    //친구추천 버튼
    void OnClickRecommandButton()
    {
        // If the flag has been cleared since the panel opened, this call just hides the button
        // rather than opening the dialog.
        if (!ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_friendRecommand)
        {
            CheckRecommandFriendButton();
        }
        else // 맞으면
        {
            GameObject dialog = PanelManager.Instance.GetGameObjectInHierachy("RecommandDialog");
            dialog.SetActive(true);
        }
    }

    //웨이보 로그인
    void OnClickWeiboButton()
    {
        if (WeiboManager.Instance.isLogin)
        {
            // The confirm dialog receives only the Weibo action, Logout here and LoginLobby below.
            PopupDialogManager.Instance.AddModalDialog(
                new ModalDialogInfo(
                LocalizationManager.Instance.GetText("웨이보 로그아웃 하시겠습니까?"),
                WeiboManager.Instance.Logout));
        }
        else
        {
            PopupDialogManager.Instance.AddModalDialog(
                new ModalDialogInfo(
                LocalizationManager.Instance.GetText("웨이보 로그인 하시겠습니까?"),
                WeiboManager.Instance.LoginLobby));
        }
    }

    void LogOut()
    {
        ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.Login);
    }

    /// <summary>
    /// 버튼 클릭
    /// </summary>
    ///
    void OnClickBGM()
    {
        SoundManager.Instance.OnOffBGM(m_BGM_toggle.ChangeValue());
    }

    void OnClickSound()
    {
        SoundManager.Instance.OnOffSound(m_sound_toggle.ChangeValue());
    }

    void OnClickPush()
    {
        // Stored as 1 for on and -1 for off.
        PlayerPrefs.SetInt("SETTING_PUSH", GetIntFromBool(m_push_toggle.ChangeValue()));
    }

    void OnClickQuality()
    {
        // The toggle flips first, its new value is stored as 1 or -1, and the stored value is read
        // back to choose the level. Example: turning it on stores 1 and selects level 0; turning
        // it off stores -1 and selects level 1.
        PlayerPrefs.SetInt("SETTING_LOW", GetIntFromBool(m_quality_toggle.ChangeValue()));
        QualitySettings.SetQualityLevel(GetBoolFromInt(PlayerPrefs.GetInt("SETTING_LOW", 0)) ? 0 : 1);
    }

    //============================
    // 보조 함수
    //============================
    private bool GetBoolFromInt(int value)
    {
        // Only 1 counts as true, so the default 0 and the stored -1 both read as false.
        if (value == 1)
        {
            return true;
        }
        return false;
    }
    private int GetIntFromBool(bool value)
    {
        if (value)
        {
            return 1;
        }
        return -1;
    }

    //============================
    //저장소
    //============================

    private static OptionPanel m_instance;
    public static OptionPanel Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Assigned in the constructor, so Instance points to the most recently constructed
    /// OptionPanel.
    /// </summary>
    public OptionPanel()
    {
        m_instance = this;
    }
}
