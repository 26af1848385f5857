/*
 * Feeds the client's mail list to a draggable panel, whose callback binds each list item to a mail
 * by index.
 */
using UnityEngine;

public class PostPanel : MonoBehaviour
{
    public UIDraggablePanel2 DragPanel = null;
    public UIGrid Grid = null;

    // Use this for initialization
    void Start()
    {
        RepaintList();
    }

    public void RepaintList()
    {
        // Copied into a List so the bind callback can index it, since LinkedList has no indexer.
        // The copy keeps the order at repaint time.
        System.Collections.Generic.List<Server.MailInfo> sortedMailList = new System.Collections.Generic.List<Server.MailInfo>();
        foreach (Server.MailInfo mailInfo in ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList)
        {
            sortedMailList.Add(mailInfo);
        }
        DragPanel.Init(sortedMailList.Count, delegate(UIListItem item, int index)
        {
            PostItem postItem = item.Target.GetComponent<PostItem>();
            postItem.SetMailInfo(sortedMailList[index], item);
        });

        // Lays out the grid before resetting the drag panel's position.
        Grid.Reposition();
        DragPanel.ResetPosition();
    }
}
