/*
 * Builds one PostItem per mail under a UIGrid. It rebuilds on enable and whenever the client's
 * m_receivedMails flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class PostGrid : UIGridBase
{
    public GameObject Item = null;

	private void OnEnable () 
	{
        LoadMailItem();
	}

    private void LoadMailItem()
    {
        // Clearing first keeps the grid from holding duplicates of earlier mails.
        RemoveAllItems();
        AddMails();
        GetComponent<UIGrid>().Reposition();
    }

	private void Update () 
	{
        if (ApplicationManager.Instance.m_gameNetClient.m_receivedMails)
        {
            // The flag is cleared before the rebuild, so one notification causes one reload.
            ApplicationManager.Instance.m_gameNetClient.m_receivedMails = false;
            LoadMailItem();
        }
	}
	
	void AddMails()
	{
		LinkedList<MailInfo> mailList = ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList;
		foreach(MailInfo mailInfo in mailList)
		{
			MakeItem(mailInfo);
		}
	}
	
	void MakeItem(MailInfo info)
	{
		GameObject item = Instantiate(Item, gameObject.transform.position, Quaternion.identity) as GameObject;
		item.transform.parent = transform;
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		// No UIListItem is passed, so the item's m_item stays null.
		item.GetComponent<PostItem>().SetMailInfo(info, null);
	}
}
