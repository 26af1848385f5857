/*
 * Drives the pre-game ready screen. Start wires every button, and the upgrade and boost buttons
 * only change which item the shared InfoBox shows. Each time the panel is enabled it redraws level
 * and boost-count labels from the network client's player info and starts polling the coin and
 * experience event flags. The start button passes three guards, then sends a game-start request.
 * The callback clears the click flag on failure, shows an error dialog, or plays a heart effect
 * before loading the GameLoading scene.
 */
using System.Collections;
using System.Collections.Generic;
using Server;
using UnityEngine;

public class GameReady : ButtonClickHandler
{
    /// <summary>
    /// Last non-null player info taken from the network client; Reset reads the three upgrade
    /// levels from it.
    /// </summary>
    PlayerInfo m_playerInfo;

    public GameObject m_closeButton;

    public GameObject m_gameStartButton;

    public GameObject m_staminaUpgradeButton;

    public GameObject m_foodUpgradeButton;

    public GameObject m_feverUpgradeButton;

    public PointLabel m_levelLabelStamina;
    public PointLabel m_levelLabelFood;
    public PointLabel m_levelLabelFever;

    /// <summary>
    /// Six boost buttons that select InfoBox boost values 0 to 5 in order; the fourth one can also
    /// open the map dialog.
    /// </summary>
    public GameObject m_boost1;
    public GameObject m_boost2;
    public GameObject m_boost3;
    public GameObject m_boost4;
    public GameObject m_boost5;
    public GameObject m_boost6;

    /// <summary>
    /// Label i shows the count of BoostManager boost list entry i, so that list needs at least as
    /// many entries as there are labels.
    /// </summary>
    public List<PointLabel> m_boostLabelList;

    public InfoBox m_infoBox;

    /// <summary>
    /// Set by EnterGame and cleared only when the start request fails, so further start clicks are
    /// ignored while a request is pending and after it succeeds.
    /// </summary>
    bool m_isClickStart = false;
    
    // Use this for initialization
    void Start()
    {
        RegisterButtonClickFuntion(m_closeButton, OnClickCloseButton);
        RegisterButtonClickFuntion(m_gameStartButton, OnClickGameStartButton);

        
        RegisterButtonClickFuntion(m_staminaUpgradeButton, OnClickStaminaUpgradeButton);
        RegisterButtonClickFuntion(m_foodUpgradeButton, OnClickFoodUpgradeButton);
        RegisterButtonClickFuntion(m_feverUpgradeButton, OnClickFeverUpgradeButton);
        RegisterButtonClickFuntion(m_boost1, OnClickBoost1Button);
        RegisterButtonClickFuntion(m_boost2, OnClickBoost2Button);
        RegisterButtonClickFuntion(m_boost3, OnClickBoost3Button);
        RegisterButtonClickFuntion(m_boost4, OnClickBoost4Button);
        RegisterButtonClickFuntion(m_boost5, OnClickBoost5Button);
        RegisterButtonClickFuntion(m_boost6, OnClickBoost6Button);

       


    }

    /// <summary>
    /// Event badges that CheckEventTag switches on and off every half second.
    /// </summary>
    public GameObject m_xpx2;
    public GameObject m_coinx2;

    void OnEnable()
    {
        // Redraws on every enable so levels and boost counts reflect purchases made while the
        // panel was hidden.
        Repaint();


		// The coroutine has no exit of its own, and each enable starts a new one.
		StartCoroutine(CheckEventTag());

    }

	/// <summary>
	/// 이벤트 캔디 태그관련
	/// </summary>
	/// <returns>The event tag.</returns>
	IEnumerator CheckEventTag() {
		// Polls instead of reacting to events: both badges are rechecked every 0.5 seconds for as
		// long as the coroutine runs.
		while (true) {
			// CoinX2이벤트인지 검사한다.
			m_coinx2.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(EventData.Index.Coin));
			
			// XpX2이벤트인지 검사한다.
			m_xpx2.SetActive(ApplicationManager.Instance.m_gameNetClient.m_eventInfos.IsEventPerformable(EventData.Index.Experience));
			yield return new WaitForSeconds(.5f);
		}
	}


    // Update is called once per frame
    void Update()
    {

    }
    void SetBoostItem()
    {

    }
    /// <summary>
    /// Re-reads player info from the network client; when it is null, the labels keep their
    /// previous values.
    /// </summary>
    public void Repaint()
    {
        SetPlayerInfo(ApplicationManager.Instance.m_gameNetClient.m_playerInfo);
    }
    private void SetPlayerInfo(PlayerInfo info)
    {
        if (info == null)
        {
            return;
        }

        m_playerInfo = info;

        // Only reached with a non-null info, so Reset can read m_playerInfo without a check.
        Reset();
    }

    void Reset()
    {

        m_levelLabelStamina.OnChangeValue(m_playerInfo.m_staminaLevel);
        m_levelLabelFood.OnChangeValue(m_playerInfo.m_foodLevel);
        m_levelLabelFever.OnChangeValue(m_playerInfo.m_feverLevel);

        // Pairs labels and boosts by index, so boost list entry 0 fills label 0, and so on.
        for (int i = 0; i < m_boostLabelList.Count; i++)
        {
            m_boostLabelList[i].OnChangeValue(BoostManager.Instance.m_boostList[i].m_boostInfo.m_boostCount);
        }

        // Refreshes the InfoBox as well, because its cost and text depend on the levels just
        // shown.
        m_infoBox.Repaint();
    }

    void OnClickCloseButton()
    {
        PanelManager.Instance.backPanel();


    }

    void OnClickBoost1Button()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.BOOST_Bacchus);

    }
    void OnClickBoost2Button()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.BOOST_SpringWatch);

    }

    void OnClickBoost3Button()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.BOOST_Milk200ml);

    }

    void OnClickBoost4Button()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.BOOST_TreasureMap);

        // Index 3 matches BOOST_TreasureMap, so the map picker opens only while at least one
        // treasure map is owned. The saved BOOST_MAP choice, or 0 if none is stored, is passed in
        // as the preselected map.
        if (BoostManager.Instance.m_boostList[3].m_boostInfo.m_boostCount > 0)
        {
            PanelManager.Instance.ShowDialog("MapDialog").GetComponent<MapDialog>().SetSelectMap(PlayerPrefs.GetInt("BOOST_MAP"));
        }


    }

    void OnClickBoost5Button()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.BOOST_StandardOfPoint);

    }

    void OnClickBoost6Button()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.BOOST_StandardOfCoin);

    }
    /// <summary>
    /// Public so other code can start the game. It stops if a start is already underway, if a scene
    /// change is in progress, or if the heart check fails for one heart.
    /// </summary>
    public void OnClickGameStartButton()
    {
        if (m_isClickStart)
        {
            return;
        }

        if (ApplicationManager.Instance.IsChangeScene())
        {
            return;
        }

        if (PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.heart, 1) == false)
        {
            return;
        }

        EnterGame();

    }

    void OnClickStaminaUpgradeButton()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.UPGRADE_STAMINA);

    }
    void OnClickFoodUpgradeButton()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.UPGRADE_FOOD);


    }
    void OnClickFeverUpgradeButton()
    {
        m_infoBox.OnChangeItem(InfoBox.BoostItemType.UPGRADE_FEVER);

    }



    /// <summary>
    /// The flag is set before the request goes out, so a second click arriving before the reply is
    /// dropped. The selected player character type and pet type are sent as shorts, and
    /// EnterGameRequest receives the result.
    /// </summary>
    void EnterGame()
    {
        m_isClickStart = true;

        ApplicationManager.Instance.m_gameNetClient.RequestGameStart(new GameNetClient.RequestInfo(EnterGameRequest, true, true), (short)PlayerCharacterManager.Instance.m_selectCharacter.m_characterType, (short)PetCharacterManager.Instance.m_selectCharacter.m_type);
    }

    /// <summary>
    /// 게임시작 요청 결과
    /// </summary>
    /// <param name="result"></param>
    void EnterGameRequest(NetErrorDefine result)
    {
        // The start sound plays for every result, failures included.
        SoundManager.Instance.PlaySound("ui_game_start");

        // Only failures reset the flag, so the player can try again; after success the screen
        // stays locked until the scene changes.
        if (result != NetErrorDefine.Success)
        {
            m_isClickStart = false;
        }

        switch (result)
        {
            case NetErrorDefine.Success:
                // A coroutine can only run on an active object, so an inactive panel skips the
                // heart effect and changes scene at once.
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(GameLoading());
                }
                else
                {
                    ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.GameLoading);
                }
         
                break;
            // Adventure and guardian-angel errors show no dialog; the only effect is the flag
            // reset above.
            case NetErrorDefine.InvalidAdventure:
                break;
            case NetErrorDefine.NotEnoughHeart:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("[하트]가 부족합니다."), ModalDialogInfo.ButtonType.OK_ONLY));
                break;
            case NetErrorDefine.InvalidGuardianAngel:
                break;
            default:
                PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("일시적 장애입니다."), ModalDialogInfo.ButtonType.OK_ONLY));
                break;
        }
    }

    /// <summary>
    /// Spawns the heart-break particle shifted right by 36 units per remaining heart, so 3 hearts
    /// move it 108 units. It then waits half a second before loading GameLoading.
    /// </summary>
    IEnumerator GameLoading()
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load("Effect/HeartBreakParticle"));
        obj.transform.Translate(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart*36,0,0);

        yield return new WaitForSeconds(0.5f);
        ApplicationManager.Instance.ChangeScene(ApplicationManager.SceneType.GameLoading);
    }
}
