/*
 * Shows the free/cost state and countdown of one gamble type on a button. OnEnable forces a full
 * refresh from the shared gamble data. Each Update first rewrites the time label from the cached
 * status, then rechecks the status and toggles child objects only when it changed. PresentNormal
 * keeps the time backing visible in every status and shows a remaining count out of m_totalCount.
 * Other types show time text only while waiting.
 */
using UnityEngine;
using Server;

public class PointChangeBox : MonoBehaviour 
{
    /// <summary>
    /// Gamble type whose status, remaining count and remaining time are read from the client's
    /// gamble data.
    /// </summary>
    public GambleData.GambleType type;
    public UILabel m_timeLabel;
	public GameObject m_freeLabel;
	public UILabel m_costLabel;
	public GameObject m_costIcon;
    public GameObject m_timeLabelBack;
    /// <summary>
    /// Denominator shown after the remaining count for PresentNormal, set in the inspector; it is 0
    /// by default.
    /// </summary>
    public int m_totalCount = 0;
    public GameObject m_redDot;

    /// <summary>
    /// Status last applied to the child objects; ChangeStatus compares against it to skip redundant
    /// toggling.
    /// </summary>
    GambleData.GambleStatus m_currentStatus;
    
	void Start () 
    {
        
    }

    void OnEnable()
    {
        // Forced so the objects match the current status even when it equals the one cached before
        // the box was disabled.
        ChangeStatus(ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(type), true);
    }

	/// <summary>
	/// Sets the visibility of the time backing, cost icon, cost label, free label and red dot for
	/// the status. Unless isForce is true, it returns early when the status is unchanged. A status
	/// other than Free, Normal or Wait only updates the cache.
	/// </summary>
	void ChangeStatus(GambleData.GambleStatus status, bool isForce = false)
	{
		if(isForce == false && m_currentStatus == status)
            return;

		m_currentStatus = status;

        // For PresentNormal, Normal and Wait give identical visibility, and the time backing stays
        // on in all three cases.
        if (type == GambleData.GambleType.PresentNormal)
        {
            switch (m_currentStatus)
            {
                case GambleData.GambleStatus.Free:
                    m_timeLabelBack.SetActive(true);
                    m_costIcon.SetActive(false);
                    m_costLabel.gameObject.SetActive(false);
                    m_freeLabel.SetActive(true);
                    m_redDot.SetActive(true);
                    break;
                case GambleData.GambleStatus.Normal:
                    m_timeLabelBack.SetActive(true);
                    m_costIcon.SetActive(true);
                    m_costLabel.gameObject.SetActive(true);
                    m_freeLabel.SetActive(false);
                    m_redDot.SetActive(false);
                    break;
                case GambleData.GambleStatus.Wait:
                    m_timeLabelBack.SetActive(true);
                    m_costIcon.SetActive(true);
                    m_costLabel.gameObject.SetActive(true);
                    m_freeLabel.SetActive(false);
                    m_redDot.SetActive(false);
                    break;
            }
        }
        else
        {
            // Other types show the time backing only while waiting, and hide it when the gamble is
            // free or normal.
            switch (m_currentStatus)
            {
                case GambleData.GambleStatus.Free:
                    m_timeLabelBack.SetActive(false);
                    m_costIcon.SetActive(false);
                    m_costLabel.gameObject.SetActive(false);
                    m_freeLabel.SetActive(true);
                    m_redDot.SetActive(true);
                    break;
                case GambleData.GambleStatus.Normal:
                    m_timeLabelBack.SetActive(false);
                    m_costIcon.SetActive(true);
                    m_costLabel.gameObject.SetActive(true);
                    m_freeLabel.SetActive(false);
                    m_redDot.SetActive(false);
                    break;
                case GambleData.GambleStatus.Wait:
                    m_timeLabelBack.SetActive(true);
                    m_costIcon.SetActive(true);
                    m_costLabel.gameObject.SetActive(true);
                    m_freeLabel.SetActive(false);
                    m_redDot.SetActive(false);
                    break;
            }
        }
	}

    /// <summary>
    /// Builds the label from m_currentStatus, which Update refreshes only afterwards, so a status
    /// change reaches the label one frame late.
    /// </summary>
    void timeLabelUpdate()
    {
        if (type == GambleData.GambleType.PresentNormal)
        {
            switch (m_currentStatus)
            {
                case GambleData.GambleStatus.Free:
                    m_timeLabel.text = string.Format("{0} {1}/{2}", LocalizationManager.Instance.GetText("무료"), ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type), m_totalCount);
                    break;
                case GambleData.GambleStatus.Normal:
                    m_timeLabel.text = string.Format("{0} {1}/{2}", LocalizationManager.Instance.GetText("무료"), ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type), m_totalCount);
                    break;
                case GambleData.GambleStatus.Wait:
                    {
                        System.TimeSpan time = ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainTime(type);
                        // Hours include whole days so countdowns longer than a day don't wrap: 1
                        // day 2 h 3 min 4 s formats as 26:03:04.
                        m_timeLabel.text = string.Format("{0} {1}/{2} {3}", LocalizationManager.Instance.GetText("무료"), ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type), m_totalCount, string.Format("{0:00}:{1:00}:{2:00}", (time.Hours + 24 * time.Days), time.Minutes, time.Seconds));
                    }
                    break;
            }
        }
        else
        {
            switch (m_currentStatus)
            {
                case GambleData.GambleStatus.Free:
                    // Types other than PresentNormal clear the label outside Wait.
                    m_timeLabel.text = string.Empty;
                    break;
                case GambleData.GambleStatus.Normal:
                    m_timeLabel.text = string.Empty;
                    break;
                case GambleData.GambleStatus.Wait:
                    {
                        System.TimeSpan time = ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainTime(type);
                        m_timeLabel.text = string.Format("{0} {1}", LocalizationManager.Instance.GetText("무료"), string.Format("{0:00}:{1:00}:{2:00}", (time.Hours + 24 * time.Days), time.Minutes, time.Seconds));
                    }
                    break;
            }
        }
    }
    
    void Update()
    {
        timeLabelUpdate();
        ChangeStatus(ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(type));
    }
}
