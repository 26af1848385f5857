/*
 * Holds one mix ingredient slot. SetPet loads a pet by id and shows its icon and background, while
 * Reset hides both and clears the cached pet. PetMixDialog reads IsHave, GetCurrent and the cost
 * getters to check and price a mix.
 */
using UnityEngine;
using Server;

public class PetMixItem : MonoBehaviour {

    private PetCharacter m_pet;
    private PetInfo m_info;
    private PetData m_data;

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
        if (m_pet != null)
        {
            return true;
        }

        return false;
    }

    public PetCharacter GetCurrent()
    {
        return m_pet;
    }

    /// <summary>
    /// Returns -1 while the slot is empty. PetMixDialog.RepaintCost only calls this on a filled
    /// box, so the -1 is not shown there.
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

        m_pet = null;
        m_info = null;
        m_data = null;
    }

    public void SetPet(short id)
    {
        m_pet = PetCharacterManager.Instance.GetCharacter(id);

        m_background.gameObject.SetActive(true);
        m_icon.gameObject.SetActive(true);

        m_info = m_pet.m_petInfo;
        m_data = m_info.m_petData;

        m_icon.atlas = PetDialog.Instance.GetAtlas(m_pet);
        // The icon name is built from the pet id, so pet 12 gives "Pet12_0".
        m_icon.spriteName = string.Format("Pet{0}_0", m_data.m_pet);
        m_icon.MakePixelPerfect();

        // The background is set only for an owned pet. Otherwise only a log line is written, and
        // the background keeps whatever sprite name it had.
        if (m_info.m_activate == true)
        {
            m_background.spriteName = string.Format("pet_album_button{0}", m_data.m_grade);
        }
        else
        {
            Debug.Log(" 없는게 들어갔어");
        }
    }
}
