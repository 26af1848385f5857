/*
 * Shows one character's details and its upgrade button. SetCharacter fetches the character from
 * PlayerCharacterManager by id, caches it with its info and data, and fills the labels, level bar
 * and animation. Repaint reruns SetCharacter for the cached id, so SetCharacter must have been
 * called first. The upgrade button sends a level-up request for that id, and the exit button
 * closes the dialog through UIEffectPop.
 */
using UnityEngine;
using Server;

public class CharacterInfoDialog : ButtonClickHandler
{
    PlayerCharacter m_character;
    Server.CharacterInfo m_info;

    CharacterData m_data;

    public GameObject m_exitButton;

    public GameObject m_upgradeButton;
    public UISprite m_buttonSprite;
    public UISprite m_costIcon;
    public GameObject m_buttonLabel;
    public GameObject m_buttonDeactiveLabel;

    public PointLabel m_levelLabel;
    public PointLabel m_staminaLabel;

    public UILabel m_nameLabel;

    public UILabel m_abilityLabel;    
    public LevelBar m_levelBar;

    public PointLabel m_costLabel;

    public PointLabel m_nextStaminaLabel;
    public UILabel m_nextAbilityLabel_0;
    public UILabel m_nextAbilityLabel_1;

    public MNGUISpriteAnimation m_characterAni;


    /// <summary>
    /// Holds the most recently constructed dialog, which Instance returns.
    /// </summary>
    private static CharacterInfoDialog s_instance;

    public CharacterInfoDialog()
    {
        s_instance = this;
    }

    public static CharacterInfoDialog Instance
    {
        get
        {
            return s_instance;
        }
    }

    void Start()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_upgradeButton, OnClickUpgradeButton);
    }

    void Update()
    {        
    }

    public void Repaint()
    {
        SetCharacter(m_data.m_character);
    }

    void OnClickExitButton()
    {        
        GetComponent<UIEffectPop>().OnCloseDialog();
    }

    void OnClickUpgradeButton()
    {
        PlayerCharacterManager.Instance.RequestCharacterLevelUp(m_data.m_character);
    }


    public void SetCharacter(short id)
    {
        m_character = PlayerCharacterManager.Instance.GetCharacter(id);
        m_info = m_character.m_characterInfo;
        m_data = m_info.m_characterData;
        
        // The atlas comes from CharacterDialog.Instance, so the character list dialog has to exist
        // when this runs.
        m_characterAni.SetAnimationData(m_character.m_aniData, CharacterDialog.Instance.GetAtlas(m_character));
        m_characterAni.StartAni();
        
        // Ability and stamina use the level-0 values before the activation check, so a
        // non-activated character still gets these two labels.
        m_abilityLabel.text = m_character.GetSkillInfo(0);
        m_staminaLabel.OnChangeValue(m_character.GetMaxStamina(0));

        if (m_info.m_activate)
        {
            m_levelLabel.OnChangeValue(m_info.m_level);
            
            m_levelBar.SetLevel(m_info.m_level);

            // An empty name shows a localized placeholder text instead.
            if (m_info.m_name.Length > 0)
            {
                m_nameLabel.text = m_info.m_name;
            }
            else
            {
                m_nameLabel.text = LocalizationManager.Instance.GetText("이름을 지어주세요");
            }

            m_abilityLabel.text = m_character.GetSkillInfo(0);
            m_staminaLabel.OnChangeValue(m_character.GetMaxStamina(0));
            
            // Below level 10 the upgrade button is live, shows the coin cost for the next level,
            // and previews stamina and ability at level + 1; for example, at level 4 it previews
            // level 5.
            if (m_info.m_level < 10)
            {
                m_buttonDeactiveLabel.SetActive(false);
                m_buttonLabel.SetActive(true);

                m_nextStaminaLabel.gameObject.SetActive(true);
                m_nextAbilityLabel_0.gameObject.SetActive(false);

                m_costIcon.gameObject.SetActive(true);
                
                m_buttonSprite.spriteName = "character_upgrade_button";
                m_upgradeButton.GetComponent<BoxCollider>().enabled = true;

                m_costLabel.gameObject.SetActive(true);
                m_costLabel.OnChangeValue(m_info.GetCoinForLevelUp());
                
                m_nextAbilityLabel_1.text = m_character.GetSkillInfo(m_info.m_level + 1);
                m_nextStaminaLabel.OnChangeValue(m_character.GetMaxStamina(m_info.m_level + 1));
            }
            else
            {
                // At level 10 or more the button switches to its deactivated sprite and loses its
                // collider, so it cannot be pressed, and the preview labels show two localized
                // max-level messages.
                m_buttonDeactiveLabel.SetActive(true);
                m_buttonLabel.SetActive(false);

                m_nextStaminaLabel.gameObject.SetActive(false);
                m_nextAbilityLabel_0.gameObject.SetActive(true);

                m_costIcon.gameObject.SetActive(false);

                m_buttonSprite.spriteName = "character_upgrade_button_deactivation";
                m_upgradeButton.GetComponent<BoxCollider>().enabled = false;

                m_costLabel.gameObject.SetActive(false);

                m_nextAbilityLabel_0.text = LocalizationManager.Instance.GetText("축하해요!");
                m_nextAbilityLabel_1.text = LocalizationManager.Instance.GetText("최고 레벨을 달성했어요!");
            }
        }
        else
        {
            // A non-activated character only logs a message; the level, name and upgrade widgets
            // keep whatever they showed before.
            Debug.Log("케릭터 정보가 이상해");
        }
    }
}
