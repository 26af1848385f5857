/*
 * Mailbox box that polls the client's mail list every frame. When the count changes, it repaints
 * the list panel, the count label, the empty sprite and the receive-all button. The receive-all
 * button shows only if at least one mail is user mail. Its click sends a bulk read request whose
 * callback repaints the panel.
 */
using UnityEngine;

public class PostBox : ButtonClickHandler 
{
	public GameObject m_closeButton = null;
    public GameObject m_allButton = null;
    public UILabel m_countLabel = null;
    public GameObject m_postEmptySprite = null;

	public PostPanel m_postPanel = null;

	int m_count = 0;

	void Start () 
    {
        RegisterButtonClickFuntion(m_closeButton, OnClickClose);
        RegisterButtonClickFuntion(m_allButton, OnClickAll);
    }

    void OnEnable()
    {
        // -1 never equals a list count, so the first Update after enabling always refreshes.
        m_count = -1;
    }

	void Update () 
    {
		// Changes are detected by count alone, so a list whose contents change but whose count
		// stays the same is not repainted.
		if (m_count != ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList.Count)
		{
            m_count = ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList.Count;
            m_postPanel.RepaintList();

            // Shows, for example, 12/200; the 200 is fixed text.
            m_countLabel.text = string.Format("{0}/{1}", m_count, 200);
            
            if(m_count == 0) 
                m_postEmptySprite.SetActive(true);
            else
                m_postEmptySprite.SetActive(false);

            bool hasUserMail = false;
            foreach (Server.MailInfo mailInfo in ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList)
            {
                if (mailInfo.m_type == Server.MailInfo.Type.User)
                {
                    hasUserMail = true;
                    break;
                }
            }

            if (hasUserMail)
                m_allButton.SetActive(true);
            else
                m_allButton.SetActive(false);
		}
	}

    void OnClickClose()
    {
        LobbyMain.Instance.OnCloseBox(gameObject);
    }
    
    void OnClickAll()
    {
        // An empty list sends no request.
        if (ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList.Count > 0)
        {
            ApplicationManager.Instance.m_gameNetClient.RequestReadMail(new GameNetClient.RequestInfo(RequestDelegate, true, true));
        }
    }

    void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        // Both listed cases do nothing, so every result falls through to the repaint.
        switch (netErrorDefine)
        {
            case Server.NetErrorDefine.Success:
                break;
            case Server.NetErrorDefine.InvalidMail:
                break;
        }

        m_postPanel.RepaintList();
    }
}
