/*
 * Shows one jewelry slot as a sprite and records its state in m_state: 1 for a jewel, 0 for empty,
 * -1 for locked.
 */
using UnityEngine;

public class MainJewelryBox : MonoBehaviour
{
    public UISprite m_sprite;

    public int m_state { get; set; }

    public Jewelry m_jewelry;
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetJewelry(Jewelry jewelry)
    {
        m_state = 1;

        if (m_jewelry == jewelry)
        {
            return;
        }

        // The jewelry number is padded to two digits; for example, 7 gives a_S_Jew07. The early
        // return above compares with the public m_jewelry field, and m_state is set before it
        // either way.
        m_sprite.spriteName = string.Format("a_S_Jew{0:00}", jewelry.m_jewelryInfo.m_jewelryData.m_jewelry);
    }

    public void SetEmpty()
    {
        m_state = 0;

        m_sprite.spriteName = string.Format("jewelry_card_space_main_unlock");
    }

    public void SetLock()
    {
        m_state = -1;

        m_sprite.spriteName = string.Format("jewelry_card_space_main_lock");
    }

    
}
