/*
 * Offers a one-tap super-speed-run boost at the start of a run. Start hides the button below level
 * 5, during the tutorial, or when the player owns none and cannot afford one; otherwise it shows
 * either the owned count or the coin cost. The button also hides during events and after a short
 * frame-counted timer. A click uses an owned boost or buys one, then hides the button.
 */
using UnityEngine;

public class SuperRunButton : ButtonClickHandler {

    public GameObject m_boostfast;
    public GameObject m_coinCost;
    public PointLabel m_coinCostLabel;

    public UILabel m_countLabel;

    private Boost m_boost = null;

    private Server.BoostInfo m_info = null;
    private Server.BoostData m_data = null;

    /// <summary>
    /// Counted down by a fixed step per frame rather than by elapsed time, so 3.0 / 0.014 means
    /// about 215 frames.
    /// </summary>
    private float m_showTime = 3.0f;

    void Awake()
    {
        RegisterButtonClickFuntion(m_boostfast, new ButtonClickListener.OnClickFunction(OnClickBoostFastrun));
    }

	// Use this for initialization
	void Start () {
        // The level check runs only when player info exists.
        if (GameManager.Instance.m_playerInfo != null && GameManager.Instance.m_playerInfo.m_level < 5)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (GameManager.Instance.m_isTutorial)
        {
            this.gameObject.SetActive(false);
        }

        // Offline, the boost fields stay null and the button shows without a count or cost; the
        // click handler checks the same condition first, so those fields are not read then.
        if (!ApplicationManager.Instance.m_gameNetClient.IsActive())
        {
            return;
        }
        
        m_boost = BoostManager.Instance.GetBoost((int)Server.BoostData.Type.SuperSpeedRun);
        m_info = m_boost.m_boostInfo;
        m_data = m_info.m_boostData;
        
        if (GameManager.Instance.m_isTutorial)
        {
            this.gameObject.SetActive(false);
        }
        else if (m_info.m_boostCount > 0)
        {
            m_coinCost.SetActive(false);
            m_countLabel.gameObject.SetActive(true);

            m_countLabel.text = string.Format("{0}", ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo((int)Server.BoostData.Type.SuperSpeedRun).m_boostCount);
        }
        else if (GameManager.Instance.m_playerInfo.m_coin >= m_info.m_boostData.m_coinCost)
        {
            m_coinCost.SetActive(true);
            m_countLabel.gameObject.SetActive(false);

            m_coinCostLabel.OnForceValue(m_info.m_boostData.m_coinCost);
        }
        else
        {
            // Hidden when the player owns none and has fewer coins than the cost.
            this.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(GameManager.Instance.m_isEvent)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (m_showTime > 0.0f)
        {
            m_showTime -= 0.014f;
            if (m_showTime <= 0.0f)
            {
                this.gameObject.SetActive(false);
            }
        }
	}

    void OnClickBoostFastrun()
    {
        SoundManager.Instance.PlaySound("take_item_fastrun");
        if(!ApplicationManager.Instance.m_gameNetClient.IsActive())
        {
            // Offline, the boost at index 7 is used directly, with no count check and no purchase.
            BoostManager.Instance.GetBoost(7).OnUse();
        }
        else if (m_info.m_boostCount > 0)
        {
            BoostManager.Instance.UseBoost((Server.BoostData.Type)Server.BoostData.Type.SuperSpeedRun);
        }
        else
        {
            BoostManager.Instance.RequestBoostBuy(Server.BoostData.Type.SuperSpeedRun);
        }

        // The button is single-use: it hides after any click, whichever path was taken.
        this.gameObject.SetActive(false);        
    }
}
