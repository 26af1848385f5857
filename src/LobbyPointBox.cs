/*
 * Each frame, shows how many whole thousands of present points the player has. With 2500 points
 * the label reads 2 and the background animation plays. Below 1000 the count is 0, so the
 * animation stops and the label is hidden.
 */
using UnityEngine;

public class LobbyPointBox : MonoBehaviour
{

    public GameObject m_background;
    public UILabel m_countLabel;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int count = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_presentPoint / 1000;

        // Play and SetActive are guarded by state checks, so they are not called again every
        // frame.
        if (count > 0)
        {
            if (m_background.animation.isPlaying == false)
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
    }
}
