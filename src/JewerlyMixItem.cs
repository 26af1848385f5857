/*
 * One input slot of the combine screen. It holds a jewelry chosen by id, shows its icon and a
 * background picked by grade, and reports the coin and cash cost of mixing it. Reset hides the
 * sprites and clears the cached jewelry.
 */
using UnityEngine;
using Server;

public class JewerlyMixItem : MonoBehaviour
{
    Jewelry m_jewelry;
    JewelryInfo m_info;
    JewelryData m_data;

    public UISprite m_background;
    public UISprite m_icon;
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
        if (m_jewelry != null)
        {
            return true;
        }

        return false;
    }

    public Jewelry GetCurrent()
    {
        return m_jewelry;
    }

    /// <summary>
    /// Returns -1 when the slot is empty. GetCashCost follows the same rule.
    /// </summary>
    public int GetCoinCost()
    {
        if (m_info == null)
        {
            return -1;
        }
        return m_info.GetCoinForMix();
    }

    public int GetCashCost()
    {
        if (m_info == null)
        {
            return -1;
        }
        return m_info.GetCashForMix();
    }

    public void Reset()
    {
        m_background.gameObject.SetActive(false);
        m_icon.gameObject.SetActive(false);

        m_jewelry = null;
        m_info = null;
        m_data = null;
    }

    public void SetJewelry(short id)
    {
        m_jewelry = JewelryManager.Instance.GetJewelry(id);

        m_background.gameObject.SetActive(true);
        m_icon.gameObject.SetActive(true);

        m_info = m_jewelry.m_jewelryInfo;
        m_data = m_info.m_jewelryData;

        m_icon.spriteName = string.Format("Jew{0:00}", m_data.m_jewelry);
        m_icon.MakePixelPerfect();

        // Only activated jewelry gets a grade background, for example grade 3 gives
        // "pet_album_button3". Otherwise a log is written and the background keeps its previous
        // sprite.
        if (m_info.m_activate)
        {
            m_background.spriteName = string.Format("pet_album_button{0}", m_data.m_grade);
        }
        else
        {
            Debug.Log(" 없는게 들어갔어");
        }
    }
}
