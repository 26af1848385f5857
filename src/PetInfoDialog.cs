/*
 * Shows a popup with one pet's details. SetCharacter loads the pet's character, info and data from
 * PetCharacterManager and fills the animation, grade, level, name, skill texts and upgrade button.
 * Repaint redraws the same pet, and the upgrade button sends a level-up request for it, so
 * SetCharacter must run first. The button has three states: owned and below level 10, owned at
 * level 10 or above, and not owned.
 */
using UnityEngine;
using Server;

public class PetInfoDialog : ButtonClickHandler
{
    /// <summary>
    /// These three fields are cached by SetCharacter and stay null until its first call. Repaint
    /// uses a null m_character to skip drawing.
    /// </summary>
    private PetCharacter m_character;
    private PetInfo m_info;
    private PetData m_data;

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

    public MNGUISpriteAnimation m_characterAni;


    /// <summary>
    /// Stores this object as the shared instance, so the most recent construction wins.
    /// </summary>
    public PetInfoDialog()
    {
        m_instance = this;
    }

    private static PetInfoDialog m_instance = null;
    public static PetInfoDialog Instance
    {
        get { return m_instance; }
    }

    // Use this for initialization
    void Start()
    {
        // 버튼 이벤트 등록
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);
        RegisterButtonClickFuntion(m_upgradeButton, OnClickUpgradeButton);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Looks the pet up again by its id, so changes held by the manager, such as a new level after
    /// an upgrade, are redrawn.
    /// </summary>
    public void Repaint()
    {
        if (m_character == null)
        {
            return;
        }

        SetCharacter(m_data.m_pet);
    }

    void OnClickExitButton()
    {
        // Closing goes through the UIEffectPop component on the same object.
        GetComponent<UIEffectPop>().OnCloseDialog();
    }

    void OnClickUpgradeButton()
    {
        // Uses the pet from the last SetCharacter call, so it needs that call to have run.
        PetCharacterManager.Instance.RequestPetLevelUp(m_data.m_pet);
    }


    public void SetCharacter(short id)
    {
        m_character = PetCharacterManager.Instance.GetCharacter(id);
        m_info = m_character.m_petInfo;
        m_data = m_info.m_petData;

        // The atlas comes from PetDialog.Instance, so a PetDialog must exist when this runs.
        m_characterAni.SetAnimationData(m_character.m_aniData, PetDialog.Instance.GetAtlas(m_character));
        m_characterAni.StartAni();

        // The sprite name is built from the grade number, so grade 3 gives "grade_3".
        m_gradeSprite.spriteName = string.Format("grade_{0}", m_data.m_grade);
        m_gradeSprite.MakePixelPerfect();

        m_levelLabel.OnChangeValue(m_info.m_level);
        m_levelBar.SetLevel(m_info.m_level);

        m_nameLabel.text = LocalizationManager.Instance.GetPetName(m_character.m_type);
        // Level 0 is passed for the current skill text, while the next-level texts below pass
        // m_level + 1.
        m_abilityLabel_0.text = m_character.GetSkillInfo(0, 0);
        m_abilityLabel_1.text = m_character.GetSkillInfo(1, 0);

        if (m_info.m_activate == true)
        {
            // Level 10 is where upgrading stops. At level 9 the button is live and shows level-10
            // skills, while at level 10 the button is disabled and congratulation texts are shown.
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
            // For a pet that is not owned, the button looks deactivated and its collider is off.
            // The label, cost icon, cost and next-level skills are still shown, unlike the
            // max-level case.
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
