/*
 * Drives the bottom button of a character card. SetType records the chosen mode, hides all five
 * icon objects, then turns one back on and picks the collider state and background sprite for that
 * mode. COIN and GEM also push a cost into their labels, and the other modes ignore the cost
 * argument.
 */
using UnityEngine;

public class CharacterBottomButton : MonoBehaviour
{
    public enum ButtonType
    {
        TEST,
        COIN,
        GEM,
        HAVE,
        SELECT,
        SHOP,
        REMINE
    }

    public GameObject m_test;
    public GameObject m_coin;
    public GameObject m_gem;
    public GameObject m_have;
    public GameObject m_select;
    
    public PointLabel m_coinCostLabel;
    public PointLabel m_gemCostLabel;

    public BoxCollider m_collider;

    public UISprite m_background;

    /// <summary>
    /// Holds the last mode passed to SetType; other scripts can read it, but only SetType changes
    /// it.
    /// </summary>
    public ButtonType m_buttonType { get; private set; }

    // Use this for initialization
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetType(ButtonType type, int cost = 0)
    {
        m_buttonType = type;
        
        // Every icon is hidden first, so switching modes never leaves an icon from the previous
        // mode visible.
        m_test.SetActive(false);
        m_coin.SetActive(false);
        m_gem.SetActive(false);
        m_have.SetActive(false);
        m_select.SetActive(false);

        switch (m_buttonType)
        {
            case ButtonType.COIN:
                {
                    m_collider.enabled = true;

                    m_coin.SetActive(true);
                    m_coinCostLabel.OnForceValue(cost);

                    m_background.spriteName = "character_orange_button";
                }
                break;
            case ButtonType.GEM:
                {
                    m_collider.enabled = true;

                    m_gem.SetActive(true);
                    m_gemCostLabel.OnForceValue(cost);

                    m_background.spriteName = "character_orange_button";
                }
                break;
            case ButtonType.TEST:
                {
                    m_collider.enabled = true;

                    m_test.SetActive(true);

                    m_background.spriteName = "character_green_button";
                }
                break;
            case ButtonType.HAVE:
                {
                    m_collider.enabled = true;

                    m_have.SetActive(true);

                    m_background.spriteName = "character_pink_button";
                }
                break;
            case ButtonType.SELECT:
                {
                    // The selected character's button has its collider turned off, so it cannot be
                    // clicked.
                    m_collider.enabled = false;

                    m_select.SetActive(true);

                    m_background.spriteName = "character_selected_button";
                }
                break;
            case ButtonType.SHOP:
                {
                    // SHOP reuses the m_have icon with a deactivated background and no collider,
                    // so the card shows an owned-style button that cannot be pressed.
                    m_collider.enabled = false;

                    m_have.SetActive(true);

                    m_background.spriteName = "character_pink_button_deactivation";
                }
                break;
            case ButtonType.REMINE:
                {
                    // REMINE reuses the m_test icon on the shop_button background and stays
                    // clickable.
                    m_collider.enabled = true;

                    m_test.SetActive(true);

                    m_background.spriteName = "shop_button";
                }
                break;
        }
    }    
}
