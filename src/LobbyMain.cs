/*
 * Runs the lobby screen. It registers click handlers on its buttons, keeps the red-dot and
 * event-tag indicators current by polling shared game state every half second, and manages one
 * popup box at a time. Most buttons switch the whole panel through PanelManager.ChangePanel. The
 * post and option buttons open a box through OnOpenBox, which hides the previous box and the
 * friend list; OnCloseBox shows the friend list again. The most recently constructed instance is
 * reachable through Instance, which friend rows use to open FriendInfoBox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyMain : ButtonClickHandler
{
    private static LobbyMain m_instance; // 싱글턴 객체를 저장하는 변수 .
    public GameObject m_ktplayBUtton;
    public GameObject m_characterButton;
    public GameObject m_characterAni;
    public GameObject m_friendPointButton;
    public GameObject m_gameReadyButton;
    public GameObject m_petButton;
    public GameObject m_petAni;
    public GameObject m_friendInvitationButton;
    public GameObject m_friendAddButton;
    public GameObject m_eventButton;
    public GameObject m_postButton;
    public GameObject m_settingButton;
    public GameObject m_jewelryButton;
    public GameObject m_missionButton;

    public GameObject m_redDotCharacter;
    public GameObject m_redDotPet;
    public GameObject m_redDotJewelry;

    //FriendList//
    public GameObject m_friendListBox;
    ///////////////

    //현재 뭔가 팝업나온 상태면 그것보다 앞에 나와야한다...
    GameObject m_currentBox;

    public GameObject m_coinx2;
    public GameObject m_xpx2;
    public GameObject m_petGamblex2;
    public GameObject m_JwelryGamblex2;
    public GameObject m_cashEventTag;
    /// <summary>
    /// The constructor stores this object as the singleton, so Instance points at the most recently
    /// created LobbyMain.
    /// </summary>
    public LobbyMain()
    {
        m_instance = this;
    }
    public static LobbyMain Instance
    {
        get { return m_instance; }
    }//싱글턴 패턴 사용시 필요

    #region publc interface
    // 1회 초기화 동작.
    void Start()
    {
        RegisterButtonClickFuntion(m_eventButton, OnClickEventButton);
        RegisterButtonClickFuntion(m_ktplayBUtton, OnClickKTPlayButton);
        
        // Character and pet each have a button and an animated object, and both are wired to the
        // same handler.
        RegisterButtonClickFuntion(m_characterButton, OnClickCharacterButton);
        RegisterButtonClickFuntion(m_characterAni, OnClickCharacterButton);
        
        RegisterButtonClickFuntion(m_friendPointButton, OnClickFriendPointButton);
        RegisterButtonClickFuntion(m_gameReadyButton, OnClickGameReadyButton);
        
        RegisterButtonClickFuntion(m_petButton, OnClickPetButton);
        RegisterButtonClickFuntion(m_petAni, OnClickPetButton);
        
        RegisterButtonClickFuntion(m_friendAddButton, OnClickFriendAddButton);
        RegisterButtonClickFuntion(m_friendInvitationButton, OnClickFriendInvitationButton);
        RegisterButtonClickFuntion(m_postButton, OnClickPostButton);
        RegisterButtonClickFuntion(m_settingButton, OnClickSettingButton);
        RegisterButtonClickFuntion(m_jewelryButton, OnClickJewelryButton);
        RegisterButtonClickFuntion(m_missionButton, OnClickButtonMission);
    }
    void OnEnable()
    {
        // Both coroutines loop forever. Unity stops them when the GameObject is deactivated, and
        // reactivating it calls OnEnable, which starts new ones.
        StartCoroutine( CheckReddot());

        StartCoroutine( CheckEventTag());
    }

    IEnumerator CheckEventTag()
    {
        while(true)
        {
            // Each tag is shown while its matching event is performable, rechecked every 0.5
            // seconds rather than every frame.
            m_coinx2.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.Coin));
            m_xpx2.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.Experience));
            m_petGamblex2.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.GamblePet));
            m_JwelryGamblex2.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.GambleJewelry));
            m_cashEventTag.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(Server.EventData.Index.Sapphire));

            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator CheckReddot()
    {
        while(true)
        {
            UpdateReddotCharacter();
            UpdateReddotPet();
            UpdateReddotJewelry();

            yield return new WaitForSeconds(0.5f);
        }
    }

    void UpdateReddotPet()
    {
        // The pet red dot shows if any pet gamble count is 1 or more; an empty collection hides
        // it.
        foreach (int gambleCount in ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_petGambleCount)
        {
            if (gambleCount >= 1)
            {
                m_redDotPet.SetActive(true);
                return;
            }
        }

        m_redDotPet.SetActive(false);
    }
    void UpdateReddotJewelry()
    {
        // Same rule as the pet dot, applied to the jewelry gamble counts.
        foreach (int gambleCount in ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_jewelryGambleCount)
        {
            if (gambleCount >= 1)
            {
                m_redDotJewelry.SetActive(true);
                return;
            }
        }
        m_redDotJewelry.SetActive(false);
    }
    /// <summary>
    /// Turns the character red dot on or off depending on whether any owned character, or the
    /// selected one, has an empty m_name. While the dot is active, it is cleared only when every
    /// owned character and the selected one have a name. While it is inactive, it is turned on at
    /// the first empty name found. The check uses activeInHierarchy, so the dot counts as off when
    /// a parent is inactive.
    /// </summary>
    void UpdateReddotCharacter()
    {
        if (m_redDotCharacter.activeInHierarchy)//off면 다 가지고 있는지 체크
        {
            foreach (PlayerCharacter temp in PlayerCharacterManager.Instance.m_haveCharacterList)
            {
                if (temp.m_characterInfo.m_name.Length == 0)
                {
                    return;
                }
            }
            if (PlayerCharacterManager.Instance.m_selectCharacter.m_characterInfo.m_name.Length == 0)
            {
                    return;
            } 
            m_redDotCharacter.SetActive(false);
            return;
        }
        else        //on이면 하나라도 늦었는지 체크
        {
            foreach (PlayerCharacter temp in PlayerCharacterManager.Instance.m_haveCharacterList)
            {
                if (temp.m_characterInfo.m_name.Length == 0)
                {
                    m_redDotCharacter.SetActive(true);
                    return;
                }
            }

            if (PlayerCharacterManager.Instance.m_selectCharacter.m_characterInfo.m_name.Length == 0)
            {
                m_redDotCharacter.SetActive(true);
                return;
            }
        }
    }
    #endregion

    void Update()
    {
        
    }

    /// <summary>
    /// Hides the previous box and the friend list, finds the named object in the hierarchy through
    /// PanelManager, and activates it. The name must resolve to an object, because the result is
    /// activated directly. The caller gets the box back to configure it, as FriendItemPanel does
    /// with FriendInfoBox.
    /// </summary>
    public GameObject OnOpenBox(string name)
    {
        if( m_currentBox != null)
        {
            m_currentBox.SetActive(false);
        }

        m_friendListBox.SetActive(false);

        m_currentBox = PanelManager.Instance.GetGameObjectInHierachy(name);
        m_currentBox.SetActive(true);
        
        return m_currentBox;
    }

    /// <summary>
    /// Hides the given box and shows the friend list; m_currentBox is not cleared here.
    /// </summary>
    public void OnCloseBox(GameObject obj)
    {
        obj.SetActive(false);
        m_friendListBox.SetActive(true);
    }
    
    /////////////////////////  ButtonClick ///////////////////////
    #region ButtonClick handle
    ///////////////////////// 로비 ///////////////
    void OnClickButtonMission()
    {
        // These handlers switch to another dialog by name through ChangePanel; the post and
        // setting handlers open a box with OnOpenBox instead.
        PanelManager.Instance.ChangePanel("MissionDialog");
    }
    void OnClickCharacterButton()
    {
        PanelManager.Instance.ChangePanel("CharacterDialog");
    }
    void OnClickEventButton()
    {
        // Passes a fixed web address to PopupDialogManager.AddURL.
        PopupDialogManager.Instance.AddURL("http://game.example/activity/");
    }

    void OnClickKTPlayButton()
    {
        KTPlayManager.Instance.Show();
    }
    void OnClickFriendAddButton()
    {
        PanelManager.Instance.ChangePanel("FriendAddDialog");
    }

    void OnClickFriendInvitationButton()
    {
        PanelManager.Instance.ChangePanel("SNSInviteDialog");
    }

    void OnClickGameReadyButton()
    {
        PanelManager.Instance.ChangePanel("GameReady");
    }

    void OnClickPetButton()
    {
        PanelManager.Instance.ChangePanel("PetDialog");
    }

    void OnClickFriendPointButton()
    {
        PanelManager.Instance.ChangePanel("PointChangeDialog");
    }

    void OnClickPostButton()
    {
        OnOpenBox("PostBox");
    }

    void OnClickSettingButton()
    {
        OnOpenBox("OptionBox");
    }
    void OnClickJewelryButton()
    {
        PanelManager.Instance.ChangePanel("JewerlyDialog");
    }
    #endregion
}
