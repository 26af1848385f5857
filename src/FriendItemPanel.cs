/*
 * Fills one row of the friend list from a Server.UserInfo and drives the row's action button.
 * SetFriendInfo chooses which parts are shown, and the button style, from the runtime type of the
 * info (PlayerInfo or FriendInfo) and the friend's m_friendType. OnClickButton sends a heart or a
 * friend request for those same cases. The server callbacks call SetFriendInfo again with the
 * stored m_info so the row is redrawn after the reply. Tapping the face opens a FriendInfoBox for
 * this user through LobbyMain.
 */
using UnityEngine;

public class FriendItemPanel : ButtonClickHandler
{
    /// <summary>
    /// Button styles applied by SetButtonType; SetFriendInfo picks one from the kind of info.
    /// </summary>
    private enum Type
    {
        PLAYER,
        FRIEND,
        VIRTUAL,
        RECOMMAND,
        REQUESTING
    }

    public UISprite m_background;
    public GameObject m_button;
    public GameObject m_face;
    public UILabel m_nameLabel;
    public PointLabel m_scoreLabel;
    public PointLabel m_rankLabel;
    public DownloadImg m_faceTexture;
    public UISprite m_buttonBack;
    public UISprite m_rankIcon;
    public UISprite m_characterSprite;
    public UISprite m_petSprite;

    /// <summary>
    /// The user shown in this row. SetFriendInfo sets it, and every click handler and callback
    /// reads it, so it must be set before the row can be clicked.
    /// </summary>
    public Server.UserInfo m_info;

    bool m_currentButtonState = true;
    void Start()
    {
        // Both handlers are registered once here; later SetFriendInfo calls change only what they
        // act on, through m_info.
        RegisterButtonClickFuntion(m_button, OnClickButton);
        RegisterButtonClickFuntion(m_face, OnClickFaceTexture);
    }

    void Update()
    {
    }

    void SendHeart()
    {
        // The button style switches to FRIEND right after the request is sent, without waiting for
        // the reply; SendHeartRequestDelegate redraws the row from m_info when the reply arrives.
        ApplicationManager.Instance.m_gameNetClient.RequestGiveHeart(
                new GameNetClient.RequestInfo(SendHeartRequestDelegate, true, true), m_info.m_guid);
        SetButtonType(Type.FRIEND);
    }

    void OnClickButton()
    {
        // The player's own row has no action; SetButtonType(PLAYER) hides its button.
        if( m_info is  Server.PlayerInfo)       //본인이다.
        {
            // 아무것도 할 필요 없드아.
        }
        else if(m_info is Server.FriendInfo)
        {
            // Only Normal and Recommand friends act here. Virtual and Requesting rows have the
            // button collider disabled, and any other type falls through with no action.
            switch ( ((Server.FriendInfo)m_info).m_friendType )
            {
                case Server.FriendInfo.FriendType.Normal:
                    {
                        if (((Server.FriendInfo)m_info).PossibleGiveHeart())
                        {
                            SendHeart();
                        }
                        else        //이런 경우 비활성화니까 누를 일이 없음
                        {

                        }
                    }
                    break;
                case Server.FriendInfo.FriendType.Recommand:
                    {
                        // Sends a friend request; RecommandRequestDelegate shows a popup on
                        // success and then redraws the row.
                        ApplicationManager.Instance.m_gameNetClient.RequestFriendInsert(
                new GameNetClient.RequestInfo(RecommandRequestDelegate, true, true), m_info.m_guid);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Sets whether the button is visible, whether its BoxCollider takes clicks, and which
    /// background sprite it uses. FRIEND casts m_info to FriendInfo, so use it only when m_info is
    /// one.
    /// </summary>
    private void SetButtonType(Type userType)
    {
        switch (userType)
        {
            case Type.PLAYER:
                {
                    m_button.SetActive(false);
                }
                break;
            case Type.FRIEND:
                {
                    m_button.SetActive(true);
                    if (((Server.FriendInfo)m_info).PossibleGiveHeart())
                    {
                        m_button.GetComponent<BoxCollider>().enabled = true;
                        // MakePixelPerfect resizes the sprite to its new image; the RECOMMAND and
                        // REQUESTING cases don't call it and keep the current size.
                        m_buttonBack.spriteName = "main_friend_button_point_on";
                        m_buttonBack.MakePixelPerfect();
                    }
                    else
                    {
                        m_button.GetComponent<BoxCollider>().enabled = false;
                        m_buttonBack.spriteName = "main_friend_button_point_off";
                        m_buttonBack.MakePixelPerfect();
                    }

                }
                break;
            case Type.VIRTUAL:
                {
                    m_button.SetActive(true);
                    m_button.GetComponent<BoxCollider>().enabled = false;
                    m_buttonBack.spriteName = "main_friend_button_point_off";
                    m_buttonBack.MakePixelPerfect();
                }
                break;
            case Type.RECOMMAND:
                {
                    m_button.SetActive(true);
                    m_button.GetComponent<BoxCollider>().enabled = true;
                    m_buttonBack.spriteName = "Friend_invite";
                }
                break;
            case Type.REQUESTING:
                {
                    m_button.SetActive(true);
                    m_button.GetComponent<BoxCollider>().enabled = false;
                    m_buttonBack.spriteName = "Friend_invite_off";
                }
                break;
        }

    }
    void OnClickFaceTexture()
    {
        LobbyMain.Instance.OnOpenBox("FriendInfoBox").GetComponent<FriendInfoBox>().SetUserInfo(m_info);
    }

    /// <summary>
    /// Each Set* helper below shows or hides its widgets by the flag and fills them from m_info
    /// only when they are shown, so a hidden widget keeps its old content.
    /// </summary>
    void SetName(bool value)
    {
        m_nameLabel.gameObject.SetActive(value);
        if (!value)
        {
            return;
        }

        m_nameLabel.text = m_info.m_nickname;
    }

    void SetScore(bool value)
    {
        m_scoreLabel.gameObject.SetActive(value);
        if (!value)
        {
            return;
        }

        m_scoreLabel.OnForceValue(m_info.m_weekGamePoint);
    }

    void SetRank(bool value)
    {
        m_rankLabel.gameObject.SetActive(value);
        m_rankIcon.gameObject.SetActive(value);
        if (!value)
        {
            return;
        }

        m_rankLabel.OnForceValue(m_info.m_weeklyRank);        
        // Ranks 1, 2 and 3 get a gold, silver or copper medal sprite; any other rank hides the
        // icon while the rank number stays visible.
        if( m_info.m_weeklyRank == 1 )
        {
            m_rankIcon.spriteName = "main_gold_medal";
        }
        else if (m_info.m_weeklyRank == 2)
        {
            m_rankIcon.spriteName = "main_silver_medal";
        }
        else if (m_info.m_weeklyRank == 3)
        {
            m_rankIcon.spriteName = "main_copper_medal";
        }
        else
        {
            m_rankIcon.gameObject.SetActive(false);
        }
    }

    void SetFaceImage(bool value)
    {
        m_faceTexture.gameObject.SetActive(value);
        if (!value)
        {
            return;
        }
        // DownloadImg ignores a URL equal to its current one, so redrawing the same user does not
        // restart the picture load.
        m_faceTexture.SetUrl(m_info.m_pictureURL);
    }

    void SetLastPlaySetting( bool value)
    {
        m_characterSprite.gameObject.SetActive(value);
        m_petSprite.gameObject.SetActive(value);
        if( !value)
        {
            return;
        }

        // Sprite names are built from the stored type numbers; for example, character type 3 and
        // pet type 12 give R_Ch3 and R_Pet12.
        m_characterSprite.spriteName = string.Format("R_Ch{0}", m_info.m_lastPlayCharType);
        m_characterSprite.MakePixelPerfect();
        m_petSprite.spriteName = string.Format("R_Pet{0}", m_info.m_lastPlayPetType);
        m_petSprite.MakePixelPerfect();
    }

    /// <summary>
    /// The list calls this for each row: it stores info and configures every part of the row. A
    /// PlayerInfo gets a pale yellow background and a FriendInfo gets white; Recommand and
    /// Requesting friends hide the rank. An info of neither type, or a friend type not listed here,
    /// only updates m_info and leaves the widgets as they were.
    /// </summary>
    public void SetFriendInfo(Server.UserInfo info)
    {
        m_info = info;
        if (m_info is Server.PlayerInfo)
        {
            // Color takes components from 0 to 1, so 255/255, 253/255 and 179/255 give about (1,
            // 0.99, 0.70).
            m_background.color = new Color(255.0f / 255.0f, 253.0f / 255.0f, 179.0f / 255.0f);
            SetName(true);
            SetScore(true);
            SetRank(true);
            SetFaceImage(true);
            SetLastPlaySetting(true);
            SetButtonType(Type.PLAYER);

        }
        else if (m_info is Server.FriendInfo)
        {
            m_background.color = new Color(255.0f / 255.0f, 255.0f/ 255.0f, 255.0f / 255.0f);
            if (((Server.FriendInfo)m_info).m_friendType == Server.FriendInfo.FriendType.Normal)
            {
                SetName(true);
                SetScore(true);
                SetRank(true);
                SetFaceImage(true);
                SetLastPlaySetting(true);
                SetButtonType(Type.FRIEND);
            }
            else if (((Server.FriendInfo)m_info).m_friendType == Server.FriendInfo.FriendType.Virtual)
            {
                SetName(true);
                SetScore(true);
                SetRank(true);
                SetFaceImage(true);
                SetLastPlaySetting(true);
                SetButtonType(Type.VIRTUAL);
            }
            else if (((Server.FriendInfo)m_info).m_friendType == Server.FriendInfo.FriendType.Recommand)
            {
                SetName(true);
                SetScore(true);
                SetRank(false);
                SetFaceImage(true);
                SetLastPlaySetting(true);
                SetButtonType(Type.RECOMMAND);
            }
            else if (((Server.FriendInfo)m_info).m_friendType == Server.FriendInfo.FriendType.Requesting)
            {
                SetName(true);
                SetScore(true);
                SetRank(false);
                SetFaceImage(true);
                SetLastPlaySetting(true);
                SetButtonType(Type.REQUESTING);
            }
        }
    }

    /// <summary>
    /// The popup text is looked up through LocalizationManager with the template string as the key,
    /// then formatted with the nickname. The row is redrawn whether or not the request succeeded.
    /// </summary>
    void RecommandRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        if (netErrorDefine == Server.NetErrorDefine.Success)
            PopupDialogManager.Instance.Add(string.Format(LocalizationManager.Instance.GetText("{0}님 에게 친구요청 우편을 보냈습니다."),m_info.m_nickname));
        SetFriendInfo(m_info);
    }
    /// <summary>
    /// Ignores the error code and redraws from m_info, so the button shows whatever state m_info
    /// now holds.
    /// </summary>
    void SendHeartRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        SetFriendInfo(m_info);
    }

    /// <summary>
    /// Flips m_currentButtonState and hides the button through the PLAYER style.
    /// </summary>
    public void BlockMessage()
    {
        m_currentButtonState = !m_currentButtonState;
        SetButtonType(Type.PLAYER);
    }

    void onBlockMessageComplete()
    {
        SetButtonType(Type.PLAYER);
    }

    void onBlockMessageError(string status, string message)
    {

    }
}
