/*
 * Each frame, shows the present-point count in thousands the same way LobbyPointBox does: 3999
 * points gives 3, while 999 gives 0, which hides the label and stops the animation. A red dot is
 * shown while either the normal or the premium present gamble is free.
 */
using UnityEngine;

public class LobbyPointButton : MonoBehaviour
{
    public GameObject m_background;
    public UILabel m_countLabel;
    public GameObject m_redDot;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int count = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_presentPoint / 1000;

        if( count > 0)
        {
            // Checking isPlaying first keeps Play from being called again every frame while the
            // animation runs.
            if( m_background.animation.isPlaying == false)
            {
                m_background.animation.Play();
            }
            if (m_countLabel.gameObject.activeInHierarchy == false)
            {
                m_countLabel.gameObject.SetActive(true);
            }
            m_countLabel.text = string.Format("{0}", count);
        }
        else
        {
            if (m_background.animation.isPlaying)
            {
                m_background.animation.Stop();
            }
            if (m_countLabel.gameObject.activeInHierarchy == true)
            {
                m_countLabel.gameObject.SetActive(false);
            }
        }

        // The red dot is turned on when at least one of the two gamble types is Free, and turned
        // off only when neither is. Each branch reads activeInHierarchy, so an inactive parent
        // makes the dot count as off, and the on check runs.
        if (m_redDot.activeInHierarchy == false)
        {
            if (ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(Server.GambleData.GambleType.PresentNormal) == Server.GambleData.GambleStatus.Free
                || ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(Server.GambleData.GambleType.PresentPremium) == Server.GambleData.GambleStatus.Free)
            {
                m_redDot.SetActive(true);
            }
        }
        else if(m_redDot.activeInHierarchy == true)
        {
            // Both statuses are read again here rather than cached, so the decision always uses
            // the current gamble data.
            if (ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(Server.GambleData.GambleType.PresentNormal) != Server.GambleData.GambleStatus.Free
                && ApplicationManager.Instance.m_gameNetClient.m_gamble.GetGambleStatus(Server.GambleData.GambleType.PresentPremium) != Server.GambleData.GambleStatus.Free)
            {
                m_redDot.SetActive(false);
            }
        }
    }
}
