/*
 * Asks the server for mail data once in Awake. Then, while enabled, it checks the client's mail
 * list every 0.5 seconds: with one or more mails the button background animates and the new label
 * shows, and with none both are turned off. The request callback does nothing, so the display
 * changes only through the polling loop.
 */
using UnityEngine;
using System.Collections;

public class LobbyPostButton : MonoBehaviour
{
    public GameObject m_buttonBack;     //실제 메일같은분위기의 버튼
    public GameObject m_newLabel;

    void Awake()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestMailInfo(new GameNetClient.RequestInfo(MailInfoRequestDelegate, true, true));
    }

    void MailInfoRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // The loop has no exit; it runs until the GameObject is deactivated, and each OnEnable
        // starts a new one.
        StartCoroutine(CheckMailBox());
    }

    IEnumerator CheckMailBox()
    {
        while (true)
        {
            if (ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList.Count > 0)
            {
                if (m_buttonBack.animation.isPlaying == false)
                {
                    m_buttonBack.animation.Play();
                }

                if (m_newLabel.activeInHierarchy == false)
                {
                    m_newLabel.SetActive(true);
                }
            }
            else
            {
                if (m_buttonBack.animation.isPlaying)
                {
                    m_buttonBack.animation.Stop();
                }

                if (m_newLabel.activeInHierarchy == true)
                {
                    m_newLabel.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
