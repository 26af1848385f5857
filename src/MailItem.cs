/*
 * Stores the mail record passed to SetMailInfo; it draws nothing itself.
 */
using UnityEngine;

public class MailItem : MonoBehaviour
{
    Server.MailInfo m_info;

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetMailInfo(Server.MailInfo info)
    {
        m_info = info;
    }
}
