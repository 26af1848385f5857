/*
 * The result slot of the combine screen. SetJewelry loads a jewelry by id, shows its icon, name,
 * grade background and grade badge, and enables its collider so taps reach it. Reset hides all of
 * these and disables the collider. Repaint redraws the cached id. The static Instance refers to
 * the last one constructed.
 */
using UnityEngine;
using Server;

public class JewerlyMixResultItem : MonoBehaviour
{
    Jewelry m_jewelry;
    JewelryInfo m_info;
    JewelryData m_data;

    public UISprite m_background;
    public UISprite m_icon;
    public UISprite m_gradeSprite;
    public UILabel m_nameLabel;

    static JewerlyMixResultItem m_instance = null;
    public static JewerlyMixResultItem Instance { get { return m_instance; } }

    public JewerlyMixResultItem()
    {
        m_instance = this;
    }

    /// <summary>
    /// Does nothing after Reset or before the first SetJewelry.
    /// </summary>
    public void Repaint()
    {
        if(m_jewelry == null)
        {
            return ;
        }

        SetJewelry(m_data.m_jewelry);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public bool IsHaveJewerly()
    {
        if (m_jewelry != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// m_data is null after Reset, so callers check IsHaveJewerly first, as OnClickResultBox does.
    /// </summary>
    public short GetCurrentId()
    {
        return m_data.m_jewelry;
    }

    public void Reset()
    {
        // Disabling the collider makes an empty result box ignore taps.
        GetComponent<BoxCollider>().enabled = false;
        m_background.gameObject.SetActive(false);
        m_icon.gameObject.SetActive(false);
        m_gradeSprite.gameObject.SetActive(false);
        m_nameLabel.gameObject.SetActive(false);

        m_jewelry = null;
        m_info = null;
        m_data = null;
    }

    public void SetJewelry(short id)
    {
        m_jewelry = JewelryManager.Instance.GetJewelry(id);
        GetComponent<BoxCollider>().enabled = true;
        m_background.gameObject.SetActive(true);
        m_icon.gameObject.SetActive(true);
        m_gradeSprite.gameObject.SetActive(true);
        m_nameLabel.gameObject.SetActive(true);
        m_info = m_jewelry.m_jewelryInfo;
        m_data = m_info.m_jewelryData;

        m_icon.spriteName = string.Format("Jew{0:00}", m_data.m_jewelry);
        m_icon.MakePixelPerfect();

        m_nameLabel.text = LocalizationManager.Instance.GetJewerlyName(m_jewelry.m_jewelryType);

        if (m_info.m_activate)
        {
            m_background.spriteName = string.Format("pet_album_button{0}", m_data.m_grade);
            // Grades 1 to 5 map to the c, b, a, s and ss badges. Any other grade is logged, and
            // the badge keeps its previous sprite.
            switch (m_data.m_grade)
            {
                default:
                    Debug.Log(m_data.m_grade);
                    break;
                case 1:
                    m_gradeSprite.spriteName = "grade_c";
                    break;
                case 2:
                    m_gradeSprite.spriteName = "grade_b";
                    break;
                case 3:
                    m_gradeSprite.spriteName = "grade_a";
                    break;
                case 4:
                    m_gradeSprite.spriteName = "grade_s";
                    break;
                case 5:
                    m_gradeSprite.spriteName = "grade_ss";
                    break;
            }
        }
        else
        {
            // An inactive jewelry gets only a log line, and the background and badge keep their
            // old sprites.
            Debug.Log(" 없는게 들어갔어");
        }
    }
}
