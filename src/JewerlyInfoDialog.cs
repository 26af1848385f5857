/*
 * Shows the detail popup for one jewelry. It covers the icon, grade, level, name, the two current
 * skill lines and an upgrade button. SetCharacter loads the jewelry from JewelryManager and caches
 * it, so Repaint can rebuild the view for the same id later. The upgrade button sends a level-up
 * request for the cached id. The exit button closes the popup through UIEffectPop.
 */
using UnityEngine;
using Server;

public class JewerlyInfoDialog : ButtonClickHandler
{
    #region property
    /// <summary>
    /// These three are filled by SetCharacter. m_character stays null until then, and Repaint uses
    /// that null to skip work.
    /// </summary>
    Jewelry m_character;
    JewelryInfo m_info;
    JewelryData m_data;

    public GameObject m_exitButton;
    public GameObject m_upgradeButton;

    public UISprite m_buttonSprite;
    public UISprite m_costIcon;
    public GameObject m_buttonLabel;
    public GameObject m_buttonDeactiveLabel;
    public PointLabel m_levelLabel;
    public UILabel m_nameLabel;
    public UILabel m_abilityLabel_0;
    public UILabel m_abilityLabel_1;
    public LevelBar m_levelBar;

    public PointLabel m_costLabel;

    public UISprite m_gradeSprite;
    public UILabel m_nextAbilityLabel_0;
    public UILabel m_nextAbilityLabel_1;

    public UISprite m_icon;
    #endregion

    #region singleton
    static JewerlyInfoDialog m_instance = null;
    public static JewerlyInfoDialog Instance
    {
        get { return m_instance; }
    }

    public JewerlyInfoDialog()
    {
        m_instance = this;
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_upgradeButton, OnClickUpgradeButton);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Repaint()
    {
        // m_character serves as the "has been set" flag. m_data would be null here too.
        if (m_character == null)
        {
            return;
        }

        SetCharacter(m_data.m_jewelry);
    }

    void OnClickExitButton()
    {
        GetComponent<UIEffectPop>().OnCloseDialog();
    }

    /// <summary>
    /// This only sends the request. The view changes when something later calls Repaint.
    /// </summary>
    void OnClickUpgradeButton()
    {
        JewelryManager.Instance.RequestLevelUp(m_data.m_jewelry);
    }

    /// <summary>
    /// Refreshes every widget for the given id and picks one of three button states: activated
    /// below level 10, activated at level 10 or above, or not activated.
    /// </summary>
    public void SetCharacter(short id)
    {
        m_character = JewelryManager.Instance.GetJewelry(id);
        m_info = m_character.m_jewelryInfo;
        m_data = m_info.m_jewelryData;

        // The id is padded to two digits, so id 7 gives the sprite name "Jew07".
        m_icon.spriteName = string.Format("Jew{0:00}", m_data.m_jewelry);
        m_icon.MakePixelPerfect();


        m_gradeSprite.spriteName = string.Format("grade_{0}", m_data.m_grade);

        m_gradeSprite.MakePixelPerfect();

        m_levelLabel.OnChangeValue(m_info.m_level);
        m_levelBar.SetLevel(m_info.m_level);
        m_nameLabel.text = LocalizationManager.Instance.GetJewerlyName(m_character.m_jewelryType);

        // Level 0 is passed to GetSkillInfo for the current-skill lines. The next-level lines
        // below pass m_level + 1.
        m_abilityLabel_0.text = m_character.GetSkillInfo(0, 0);
        m_abilityLabel_1.text = m_character.GetSkillInfo(1, 0);

        if (m_info.m_activate)
        {
            // At level 10 or above, the button is greyed out and the collider is disabled, so taps
            // are ignored.
            if (m_info.m_level < 10)
            {
                m_buttonDeactiveLabel.SetActive(false);
                m_buttonLabel.SetActive(true);
                m_costIcon.gameObject.SetActive(true);
                m_buttonSprite.spriteName = "character_upgrade_button";
                m_upgradeButton.GetComponent<BoxCollider>().enabled = true;
                m_costLabel.gameObject.SetActive(true);
                m_costLabel.OnChangeValue(m_info.GetCoinForLevelUp());

                m_nextAbilityLabel_0.text = m_character.GetSkillInfo(0, m_info.m_level + 1);
                m_nextAbilityLabel_1.text = m_character.GetSkillInfo(1, m_info.m_level + 1);
            }
            else
            {
                m_buttonDeactiveLabel.SetActive(true);
                m_buttonLabel.SetActive(false);
                m_buttonSprite.spriteName = "character_upgrade_button_deactivation";
                m_costIcon.gameObject.SetActive(false);
                m_upgradeButton.GetComponent<BoxCollider>().enabled = false;
                m_costLabel.gameObject.SetActive(false);

                // These are localization keys for a congratulation and a max-level message, shown
                // in place of next-level skills.
                m_nextAbilityLabel_0.text = LocalizationManager.Instance.GetText("축하해요!");
                m_nextAbilityLabel_1.text = LocalizationManager.Instance.GetText("최고 레벨을 달성했어요!");
            }
        }
        else
        {
            // For a jewelry that isn't activated, the cost and next-level skills still show, but
            // the button uses the deactivated sprite and its collider is off.
            m_buttonDeactiveLabel.SetActive(false);
            m_buttonLabel.SetActive(true);
            m_costIcon.gameObject.SetActive(true);
            m_buttonSprite.spriteName = "character_upgrade_button_deactivation";
            m_upgradeButton.GetComponent<BoxCollider>().enabled = false;
            m_costLabel.gameObject.SetActive(true);
            m_costLabel.OnChangeValue(m_info.GetCoinForLevelUp());

            m_nextAbilityLabel_0.text = m_character.GetSkillInfo(0, m_info.m_level + 1);
            m_nextAbilityLabel_1.text = m_character.GetSkillInfo(1, m_info.m_level + 1);
        }
    }
}
