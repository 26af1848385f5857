/*
 * Holds the slot that shows a mix result. SetCharacter loads a pet, turns on the collider,
 * background, icon, grade sprite and name, and fills them. Reset hides them all, turns off the
 * collider and clears the cached pet. PetMixDialog clears it, fills it after a mix, and reads
 * IsHave and GetCurrentId to open the detail popup.
 */
using UnityEngine;
using Server;

public class PetMixResultItem : MonoBehaviour {

    private PetCharacter m_character;
    private PetInfo m_info;
    private PetData m_data;

    public UISprite m_background;
    public UISprite m_icon;
    public UISprite m_gradeSprite;
    public UILabel m_nameLabel;
    /// <summary>
    /// Stores this object as the shared instance, so the most recent construction wins.
    /// </summary>
    public PetMixResultItem()
    {
        m_instance = this;
    }

    private static PetMixResultItem m_instance = null;
    public static PetMixResultItem Instance
    {
        get { return m_instance; }
    }

    public void Repaint()
    {
        if (m_character == null)
        {
            return;
        }

        // Looks the shown pet up again by id, so manager-side changes are redrawn.
        SetCharacter(m_data.m_pet);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool IsHave()
    {
        if (m_character != null)
        {
            return true;
        }

        return false;
    }

    public short GetCurrentId()
    {
        // Needs a pet to be set, because m_data is null after Reset.
        return m_data.m_pet;
    }

    public void Reset()
    {
        // With the collider off, the empty slot does not respond to clicks.
        GetComponent<BoxCollider>().enabled = false;
        m_background.gameObject.SetActive(false);
        m_icon.gameObject.SetActive(false);
        m_gradeSprite.gameObject.SetActive(false);
        m_nameLabel.gameObject.SetActive(false);

        m_character = null;
        m_info = null;
        m_data = null;
    }

    public void SetCharacter(short id)
    {
        m_character = PetCharacterManager.Instance.GetCharacter(id);

        GetComponent<BoxCollider>().enabled = true;
        m_background.gameObject.SetActive(true);
        m_icon.gameObject.SetActive(true);
        m_gradeSprite.gameObject.SetActive(true);
        m_nameLabel.gameObject.SetActive(true);

        m_info = m_character.m_petInfo;
        m_data = m_info.m_petData;

        m_icon.atlas = PetDialog.Instance.GetAtlas(m_character);
        m_icon.spriteName = string.Format("Pet{0}_0", m_data.m_pet);
        m_icon.MakePixelPerfect();

        m_nameLabel.text = LocalizationManager.Instance.GetPetName(m_character.m_type);

        if (m_info.m_activate == true)
        {
            m_background.spriteName = string.Format("pet_album_button{0}", m_data.m_grade);

            // Grades 1 to 5 map to the letter sprites c, b, a, s and ss. Any other grade is logged
            // and leaves the sprite name unchanged. PetInfoDialog and PetItem instead use "grade_"
            // plus the number.
            switch (m_data.m_grade)
            {
                case 1:
                    {
                        m_gradeSprite.spriteName = "grade_c";
                    }
                    break;
                case 2:
                    {
                        m_gradeSprite.spriteName = "grade_b";
                    }
                    break;
                case 3:
                    {
                        m_gradeSprite.spriteName = "grade_a";
                    }
                    break;
                case 4:
                    {
                        m_gradeSprite.spriteName = "grade_s";
                    }
                    break;
                case 5:
                    {
                        m_gradeSprite.spriteName = "grade_ss";
                    }
                    break;
                default:
                    {
                        Debug.Log(m_data.m_grade);
                    }
                    break;
            }
        }
        else
        {
            // For a pet that is not owned, only a log line is written, and the background and
            // grade sprites keep their previous names.
            Debug.Log(" 없는게 들어갔어");
        }
    }
}
