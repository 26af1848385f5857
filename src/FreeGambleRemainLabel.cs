/*
 * Every frame, writes the remaining draw count for one gamble type into the UILabel on the same
 * object, reading the status, count and wait time from the gamble state on the network client.
 * Only PresentNormal and PresentPremium are handled, and any other type leaves the label text
 * unchanged. Start caches the label, and Unity runs Start before the first Update.
 */
using UnityEngine;
using Server;

public class FreeGambleRemainLabel : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in Update, and values other than PresentNormal and PresentPremium never
    /// touch the label.
    /// </summary>
    public GambleData.GambleType type;
    UILabel m_label;

    // Use this for initialization
    void Start()
    {
        m_label = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (type == GambleData.GambleType.PresentNormal)
        {
            GambleData.GambleStatus status = ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(type);
            // Free and Normal give the same text, the count over 3, and Wait adds the remaining
            // time. A status outside these three cases keeps the previous text.
            switch (status)
            {
                case GambleData.GambleStatus.Free:
                    m_label.text = string.Format("{0}/3", ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type));
                    break;
                case GambleData.GambleStatus.Normal:
                    m_label.text = string.Format("{0}/3", ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type));
                    break;
                case GambleData.GambleStatus.Wait:
                    System.TimeSpan time = ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainTime(type);
                    // Only the Minutes and Seconds components of the TimeSpan are printed, so a
                    // span of 1:05:30 shows as "05:30".
                    m_label.text = string.Format("{0}/3 {1}", ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type), string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds));
                    break;
            }
        }
        else if(type == GambleData.GambleType.PresentPremium)
        {
            GambleData.GambleStatus status = ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(type);
            switch (status)
            {
                case GambleData.GambleStatus.Free:
                    // In Free status the premium count is shown with no denominator, while Normal
                    // and Wait show it over 1.
                    m_label.text = string.Format("{0}", ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type));
                    break;
                case GambleData.GambleStatus.Normal:
                    m_label.text = string.Format("{0}/1", ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type));
                    break;
                case GambleData.GambleStatus.Wait:
                    System.TimeSpan time = ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainTime(type);
                    m_label.text = string.Format("{0}/1 {1}", ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleRemainCount(type), string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds));
                    break;
            }
        }
    }
}
