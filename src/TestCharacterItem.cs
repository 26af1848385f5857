/*
 * Fills a character preview card from PlayerCharacterManager with the animation and its atlas, the
 * localized name, and the level, stamina and skill text. All of these use a fixed level of 10, not
 * the player's level.
 */
using UnityEngine;

public class TestCharacterItem : MonoBehaviour {

    PlayerCharacter m_character;
    Server.CharacterInfo m_info;
    Server.CharacterData m_data;

    public UILabel m_nameLabel;
    public MNGUISpriteAnimation m_characterAni;
    public UILabel m_skillLabel;
    public UILabel m_staminaLabel;
    public LevelBar m_levelBar;
    public UILabel m_levelLabel;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetCharacter(short id)
    {
        // The id must resolve to a character, since its info and data are read right away.
        m_character = PlayerCharacterManager.Instance.GetCharacter(id);
        m_info = m_character.m_characterInfo;
        m_data = m_info.m_characterData;

        m_characterAni.SetAnimationData(m_character.m_aniData, CharacterDialog.Instance.GetAtlas(m_character));
        m_characterAni.StartAni();

        m_nameLabel.text = LocalizationManager.Instance.GetCharacterName(m_character.m_characterType);

        // The single level value drives the bar, the label, the stamina and the skill text
        // together.
        int level = 10;
        m_levelBar.SetLevel(level);
        m_levelLabel.text = string.Format("{0}", level);
        m_staminaLabel.text = string.Format("{0}", m_character.GetMaxStamina(level));
        m_skillLabel.text = m_character.GetSkillInfo(level);
    }
}
