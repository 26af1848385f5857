/*
 * One card in the character list. SetCharcterInfo loads a character by id from
 * PlayerCharacterManager, caches its info and data, and fills the name, level, stamina, skill,
 * shop tag and animation. It then chooses the bottom button mode from ownership, selection, remine
 * status and purchase currency. Clicks read the cached info: the bottom button names, selects,
 * remines or buys the character, and both the level-up button and the character animation open
 * CharacterInfoDialog. An owned character that has no name is sent to the naming dialog first by
 * both click handlers.
 */
using UnityEngine;
using Server;

public class CharacterItem : ButtonClickHandler
{
    PlayerCharacter m_character;
    Server.CharacterInfo m_info;

    /// <summary>
    /// Holds the character data for the last id passed to SetCharcterInfo; CharacterDialog matches
    /// cards by its m_character field.
    /// </summary>
    public CharacterData m_data { get; set; }

    public UILabel m_nameLabel;

    public GameObject m_bottomButton;
    public CharacterBottomButton m_characterBottomButton;
    public GameObject m_levelUpButton;
    public GameObject m_max;
    public MNGUISpriteAnimation m_characterAni;

    public UILabel m_skillLabel;

    public LevelBar m_levelBar;
    public UILabel m_levelLabel;

    public UISprite m_backSprite;

    public UILabel m_staminaLabel;
    public UILabel m_openLabel;

    public GameObject m_levelObject;
    public GameObject m_redDot;

    public ShopTag m_shopTag;

    // Use this for initialization
    void Start()
    {
        RegisterButtonClickFuntion(m_bottomButton, OnClickBottomButton);
        RegisterButtonClickFuntion(m_levelUpButton, OnClickLevelUpButton);
        // Tapping the character animation behaves the same as tapping the level-up button.
        RegisterButtonClickFuntion(m_characterAni.gameObject, OnClickLevelUpButton);
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public void SetCharcterInfo(short id)
    {        
        m_character = PlayerCharacterManager.Instance.GetCharacter(id);
        m_info = m_character.m_characterInfo;
        m_data = m_info.m_characterData;


        m_characterAni.SetAnimationData(m_character.m_aniData, CharacterDialog.Instance.GetAtlas(m_character));
        m_characterAni.StartAni();

        // The red dot starts hidden on every refresh and is shown only for an owned character that
        // still has no name.
        m_redDot.SetActive(false);

        m_shopTag.SetType(m_data.GetDisplayType());

        if (m_info.m_activate)
        {
            m_levelObject.SetActive(true);
            m_openLabel.gameObject.SetActive(false);

            if (m_info.m_name.Length > 0)
            {
                m_nameLabel.text = m_info.m_name;
            }
            else
            {
                m_redDot.SetActive(true);
                m_nameLabel.text = LocalizationManager.Instance.GetCharacterName(m_character.m_characterType);
            }

            m_backSprite.spriteName = "character_purchase_card";

            if (m_info.m_level < 10)
            {
                m_levelUpButton.gameObject.SetActive(true);
                m_max.SetActive(false);
            }
            else
            {
                m_levelUpButton.gameObject.SetActive(false);
                m_max.SetActive(true);
            }

            m_levelBar.SetLevel(m_info.m_level);
            m_levelLabel.text = string.Format("{0}", m_info.m_level);
            m_staminaLabel.text = string.Format("{0}", m_character.GetMaxStamina(0));
            m_skillLabel.text = m_character.GetSkillInfo(0);

            // The currently selected character hides its shop tag and gets a SELECT button, which
            // takes no clicks.
            if (PlayerCharacterManager.Instance.isSelected(m_character))
            {
                m_shopTag.gameObject.SetActive(false);
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.SELECT);
            }
            else
            {
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.HAVE);
            }
        }
        else
        {
            m_nameLabel.text = LocalizationManager.Instance.GetCharacterName(m_character.m_characterType);
            m_backSprite.spriteName = "character_card";

            // A character not yet owned shows level-1 stats and the text from its unlock mission
            // description.
            int level = 1;

            m_levelUpButton.gameObject.SetActive(false);
            m_max.SetActive(false);

            m_levelBar.SetLevel(level);
            m_levelLabel.text = string.Format("{0}", level);
            m_staminaLabel.text = string.Format("{0}", m_character.GetMaxStamina(level));
            m_skillLabel.text = m_character.GetSkillInfo(level);
            m_openLabel.text = LocalizationManager.Instance.GetText(m_data.m_missionDescription.Trim());

            // The branches are checked in order: remine first, then characters not sold in the
            // shop, then by the currency the info reports.
            if (BillingManager.Instance.IsRemineCharacter(m_data.m_character))
            {
                m_levelObject.SetActive(false);
                m_openLabel.gameObject.SetActive(true);
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.REMINE);
            }
            else if (!m_data.m_shop)
            {
                m_levelObject.SetActive(false);
                m_openLabel.gameObject.SetActive(true);
                m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.SHOP);
            }
            else if (m_info.GetPossiblePointType() == PointType.Cash)
            {
                // A negative cash cost makes the button fall back to the unpressable SHOP mode
                // instead of showing a price.
                if (m_info.m_characterData.m_cashCost < 0)
                {
                    m_levelObject.SetActive(false);
                    m_openLabel.gameObject.SetActive(true);
                    m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.SHOP);
                }
                else
                {
                    m_levelObject.SetActive(false);
                    m_openLabel.gameObject.SetActive(true);
                    // The price shown is the discounted cash cost from the character data.
                    m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.GEM, m_data.GetCashCostApplyDiscount());
                }

                
            }
            else if (m_info.GetPossiblePointType() == PointType.Coin)
            {
                

                if (m_info.m_characterData.m_coinCost < 0)
                {
                    m_levelObject.SetActive(false);
                    m_openLabel.gameObject.SetActive(true);
                    m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.SHOP);
                }
                else
                {
                    // Unlike the other locked cases, a coin-priced character keeps its level
                    // section visible and hides the mission text.
                    m_levelObject.SetActive(true);
                    m_openLabel.gameObject.SetActive(false);
                    // The discounted coin cost is cast to int before it reaches the cost label.
                    m_characterBottomButton.SetType(CharacterBottomButton.ButtonType.COIN, (int)m_data.GetCoinCostApplyDiscount());
                }
                
            }
            else
            {
                // Any other currency only logs a message; the bottom button keeps its previous
                // mode.
                Debug.Log("알수없는 케릭터");
            }
        }
    }

    /// <summary>
    /// This depends on SetCharcterInfo having run, since it reads the cached info and data.
    /// </summary>
    void OnClickBottomButton()
    {
        if (m_info.m_activate)
        {
            // An owned character without a name is sent to the naming dialog instead of being
            // selected.
            if (m_info.m_name.Length == 0)
            {
                PanelManager.Instance.ShowCharacterNameDialog(m_data.m_character);
                return;
            }

            PlayerCharacterManager.Instance.RequestSelectCharacter(m_data.m_character);
        }
        else
        {
            if (BillingManager.Instance.IsRemineCharacter(m_data.m_character))
            {
                PlayerCharacterManager.Instance.RequestCharacterRemine(m_data.m_character);
            }
            else
            {
                PlayerCharacterManager.Instance.RequestCharacterBuy(m_data.m_character);
            }
        }
    }

    void StartEventGame()
    {
        if (ApplicationManager.Instance.IsChangeScene())
            return;

        
        // The request is skipped while a scene change is in progress; on success the callback
        // marks this character as the event character.
        ApplicationManager.Instance.m_gameNetClient.RequestUseEventCharacterGameStart(new GameNetClient.RequestInfo(EventRequestDelegate, true, true), m_data.m_character);
    }

    void OnClickLevelUpButton()
    {
        // Locked characters open nothing, and owned but unnamed ones open the naming dialog
        // instead of the info dialog.
        if (!m_info.m_activate)
            return;

        if (m_info.m_name.Length == 0)
        {
            PanelManager.Instance.ShowCharacterNameDialog(m_data.m_character);
            return;
        }

        PanelManager.Instance.ShowDialog("CharacterInfoDialog").GetComponent<CharacterInfoDialog>().SetCharacter(m_data.m_character);
    }

    void EventRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        if (netErrorDefine == Server.NetErrorDefine.Success)
        {
            PlayerCharacterManager.Instance.SelectEventCharacter(m_data.m_character);
        }
    }

    
}
