/*
 * One mail row: SetMailInfo fills the message text, reward icon and new marker, and the check
 * button reads the mail. For system mail with a pet or jewelry present whose tutorial mission is
 * incomplete, the button instead offers that tutorial panel. Other presents are remembered so the
 * read callback can show a present popup. Friend invites ask yes or no and send the answer with
 * the read. Each read disables the button's collider, and the callback repaints the PostPanel two
 * levels up.
 */
using UnityEngine;
using Server;

public class PostItem : ButtonClickHandler 
{
	MailInfo m_mailInfo;
    UIListItem m_item = null;
	public GameObject m_checkButton = null;
	public UILabel m_messageLabel = null;
	public UISprite m_buttonIcon = null;
    public GameObject m_newIcon = null;

    /// <summary>
    /// Present from the last system mail sent for reading, kept until the server reply decides
    /// whether to show a popup.
    /// </summary>
    PresentInfo m_lastPresentInfo = null;

	void Start () 
    {
        RegisterButtonClickFuntion(m_checkButton, OnClickCheckButton);
	}

    public void SetMailInfo(MailInfo info, UIListItem item)
    {
		m_mailInfo = info;
        m_item = item;

		switch (info.m_type) 
        {
		    case Server.MailInfo.Type.System:
			    // System mail messages are used directly as localization keys.
			    m_messageLabel.text = LocalizationManager.Instance.GetText(info.m_message);
			    break;
		    case Server.MailInfo.Type.User:
                // The localized template receives the sender nickname as {0}.
                m_messageLabel.text = string.Format(LocalizationManager.Instance.GetText("{0}님이 보낸 하트가 도착했습니다. 하트를 받고 신나는 키티세계로 고고씽!!"), info.m_senderNickname);
                break;
            case Server.MailInfo.Type.InviteFriend:
                m_messageLabel.text = string.Format(LocalizationManager.Instance.GetText("{0}님이 친구요청을 보내왔습니다."), info.m_senderNickname);
                break;
		}
		
        // Without a present, the icon keeps whatever sprite it already had, which matters when
        // list items are reused.
        if(info.m_presentInfo != null) 
        {
			switch(info.m_presentInfo.m_type) 
            {
			    case PresentInfo.Type.Heart:
                    m_buttonIcon.spriteName = "main_popup_mailbox_heart";
				    break;
			    case PresentInfo.Type.Cash:
                    m_buttonIcon.spriteName = "main_popup_mailbox_gem";
				    break;
			    case PresentInfo.Type.Coin:
                    m_buttonIcon.spriteName = "main_popup_mailbox_coin";
				    break;
			    default:
                    m_buttonIcon.spriteName = "main_popup_mailbox_mail";
				    break;
			}
		}
        
        // The new icon shows while delivery time plus three days is after today's midnight. Mail
        // delivered at 10:00 keeps it through the third following day; mail stamped exactly at
        // midnight loses it on that day.
        if (info.m_deliveryDate.AddDays(3) > System.DateTime.Today)
            m_newIcon.SetActive(true);
        else
            m_newIcon.SetActive(false);
    }
	
    void OnClickCheckButton()
    {
        if (m_mailInfo.m_type == Server.MailInfo.Type.System)
        {
            if (m_mailInfo.m_presentInfo != null)
            {
                // Missions 146 and 147 gate the pet and jewelry presents. If the mission is
                // incomplete, a confirm dialog opens and the method returns without reading the
                // mail.
                if (m_mailInfo.m_presentInfo.m_type == Server.PresentInfo.Type.Pet && ApplicationManager.Instance.m_gameNetClient.m_missions.IsCompleteMission(146) == false)
                {
                    ModalDialog.OnYesFunction onYes =
                        delegate()
                        {
                            PanelManager.Instance.ChangePanel("PetDialog");
                        };
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("펫 튜토리얼을 진행하시겠습니까?"), onYes, null, ModalDialogInfo.ButtonType.NORMAL));
                    return;
                }
                else if (m_mailInfo.m_presentInfo.m_type == Server.PresentInfo.Type.Jewelry && ApplicationManager.Instance.m_gameNetClient.m_missions.IsCompleteMission(147) == false)
                {
                    ModalDialog.OnYesFunction onYes =
                        delegate()
                        {
                            PanelManager.Instance.ChangePanel("JewerlyDialog");
                        };
                    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(LocalizationManager.Instance.GetText("쥬얼리 튜토리얼을 진행하시겠습니까?"), onYes, null, ModalDialogInfo.ButtonType.NORMAL));
                    return;
                }
                else
                {
                    m_lastPresentInfo = m_mailInfo.m_presentInfo;
                }
            }
            
            // A system mail without a present is read with m_lastPresentInfo untouched.
            ApplicationManager.Instance.m_gameNetClient.RequestReadMail(new GameNetClient.RequestInfo(RequestDelegate, true, true), m_mailInfo.m_guid);

            // Disabling the collider blocks repeat requests for this mail.
            m_checkButton.GetComponent<BoxCollider>().enabled = false;
        }
        else if (m_mailInfo.m_type == Server.MailInfo.Type.User)
        {
            ApplicationManager.Instance.m_gameNetClient.RequestReadMail(new GameNetClient.RequestInfo(RequestDelegate, true, true), m_mailInfo.m_guid);

            m_checkButton.GetComponent<BoxCollider>().enabled = false;
        }
        else if (m_mailInfo.m_type == Server.MailInfo.Type.InviteFriend)
        {
            // Either answer reads the mail, passing true for yes and false for no.
            ModalDialog.OnYesFunction onYes = InviteFriendYes;
            ModalDialog.OnNoFunction onNo = InviteFriendNo;
            PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(string.Format(LocalizationManager.Instance.GetText("{0}님의 친구요청을 수락하시겠습니까?"), m_mailInfo.m_senderNickname), onYes, onNo, ModalDialogInfo.ButtonType.NORMAL));
        }
    }
    
    void InviteFriendYes()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestReadMail(new GameNetClient.RequestInfo(RequestDelegate, true, true), m_mailInfo.m_guid, true);

        m_checkButton.GetComponent<BoxCollider>().enabled = false;
    }

    void InviteFriendNo()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestReadMail(new GameNetClient.RequestInfo(RequestDelegate, true, true), m_mailInfo.m_guid, false);

        m_checkButton.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// On success, pet, jewelry and character presents are cleared without a popup, and any other
    /// type shows a present popup. Other results leave m_lastPresentInfo set.
    /// </summary>
    void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        switch (netErrorDefine)
        {
            case Server.NetErrorDefine.Success:
                if (m_lastPresentInfo != null)
                {
                    switch (m_lastPresentInfo.m_type)
                    {
                        case PresentInfo.Type.Pet:
                            m_lastPresentInfo = null;
                            break;
                        case PresentInfo.Type.Jewelry:
                            m_lastPresentInfo = null;
                            break;
                        case PresentInfo.Type.Character:
                            m_lastPresentInfo = null;
                            break;
                        default:
                            PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_lastPresentInfo));
                            m_lastPresentInfo = null;
                            break;
                    }
                }
                break;
            case Server.NetErrorDefine.InvalidMail:
                break;
        }

        // Expects the item to sit two levels under a PostPanel; the repaint runs whatever the
        // result.
        transform.parent.parent.GetComponent<PostPanel>().RepaintList();
    }
}
