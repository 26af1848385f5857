/*
 * Dialog where the player spends present points on a normal or luxury gamble, or uses a free one.
 * A click checks the free status, then the point balance if needed, records which button was used
 * and sends a present gamble request. The callback repaints the point and cost labels.
 * GetLastGambleType lets other code map the recorded button to a result type.
 */
using UnityEngine;

public class PointChangeDialog : ButtonClickHandler 
{
  	public GameObject m_exitButton = null;
    public GameObject m_luxuryButton = null;
    public GameObject m_normalButton = null;

    public PointLabel m_luxuryCostLabel = null;
    public PointLabel m_normalCostLabel = null;
    public PointLabel m_pointLabel = null;

    /// <summary>
    /// Point costs shown on the labels and checked against the balance before a paid gamble.
    /// </summary>
    int m_luxuryCost = 2000;
    int m_normalCost = 1000;

    /// <summary>
    /// Set by the constructor, so Instance returns the most recently constructed dialog, or null
    /// before any exists.
    /// </summary>
    static PointChangeDialog m_instance = null;
    public static PointChangeDialog Instance
    {
		get
		{
			return m_instance;
		}
    }

	public PointChangeDialog()
	{
        m_instance = this;
	}
	
	void Start () 
    {
        RegisterButtonClickFuntion(m_luxuryButton, OnClickLuxuryButton);
        RegisterButtonClickFuntion(m_normalButton, OnClickNormalButton);
  	    RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);

        Repaint();
	}

	void Update () 
    {

    }

    public void Repaint()
    {
        // The balance goes through OnChangeValue, while the fixed costs use OnForceValue.
        m_pointLabel.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_presentPoint);
        m_luxuryCostLabel.OnForceValue(m_luxuryCost);
        m_normalCostLabel.OnForceValue(m_normalCost);
    }

    void OnClickExitButton()
    {
        PanelManager.Instance.backPanel();
    }

    void OnClickLuxuryButton()
    {
        // A free luxury gamble skips the balance check and sends request code 3; a paid one sends
        // 1.
        if (ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(Server.GambleData.GambleType.PresentPremium) == Server.GambleData.GambleStatus.Free)
        {
            m_lastGambleType = 1;
            ApplicationManager.Instance.m_gameNetClient.RequestPresentGamble(new GameNetClient.RequestInfo(RequestDelegate, true, true), 3);
        }
        else
        {
            // When CheckEnoughProperty returns false, no request is sent and m_lastGambleType is
            // left unchanged.
            if (PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.POINT, m_luxuryCost) == false)
                return;

            m_lastGambleType = 1;
            ApplicationManager.Instance.m_gameNetClient.RequestPresentGamble(new GameNetClient.RequestInfo(RequestDelegate, true, true), 1);
        }
    }

    void OnClickNormalButton()
    {
        // Mirrors the luxury path, with code 2 for a free gamble and 0 for a paid one.
        if (ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(Server.GambleData.GambleType.PresentNormal) == Server.GambleData.GambleStatus.Free)
        {
            m_lastGambleType = 0;
            ApplicationManager.Instance.m_gameNetClient.RequestPresentGamble(new GameNetClient.RequestInfo(RequestDelegate, true, true), 2);
        }
        else
        {
            if (PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.POINT, m_normalCost) == false)
                return;

            m_lastGambleType = 0;
            ApplicationManager.Instance.m_gameNetClient.RequestPresentGamble(new GameNetClient.RequestInfo(RequestDelegate, true, true), 0);
        }
   }

    /// <summary>
    /// Repaints whatever the error code, so the labels pick up the refreshed balance.
    /// </summary>
    void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        Repaint();
    }

    /// <summary>
    /// Set to 0 on a normal gamble click and 1 on a luxury one; it defaults to 0.
    /// </summary>
    public byte m_lastGambleType
    {
        set;
        get;
    }

    /// <summary>
    /// Any value other than 1, including the default 0, maps to Present0.
    /// </summary>
    public GambleResultDialog.GambleType GetLastGambleType()
    {
        switch (m_lastGambleType)
        {
            case 0:
                return GambleResultDialog.GambleType.Present0;
            case 1:
                return GambleResultDialog.GambleType.Present1;
        }

        return GambleResultDialog.GambleType.Present0;
    }
}
