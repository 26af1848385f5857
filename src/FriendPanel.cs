/*
 * Builds the scrolling friend ranking from the network client's data. The player's own entry is
 * inserted among the friends at its weekly rank, and up to two recommended friends are added at
 * the end. UIDraggablePanel2 then creates the rows and fills each one through
 * FriendItemPanel.SetFriendInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendPanel : MonoBehaviour
{
    public GameObject m_gamePointGrid;
    public UIDraggablePanel2 DragPanel;
    public UIGrid Grid;

    private float m_myPosition = 0;

    #region  (MonoBehaviour)
    void OnEnable()
    {
    }
    #endregion



    #region publc interface
    // 1회 초기화 동작.
    void Start()        //처음 OnEnable 이 안불려서 넣음
    {
        RepaintList();
    }

      

    public void RepaintList()
    {
        if (DragPanel == null)
        {
            return;
        }

        Server.UserInfo me = ApplicationManager.Instance.m_gameNetClient.m_playerInfo;

        List<Server.FriendInfo> friend =
            ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList;

        // The player is inserted at index m_weeklyRank - 1. For example, rank 3 with five friends
        // goes to index 2, between the second and third friend. The rank must be between 1 and the
        // friend count + 1.
        List<Server.UserInfo> m_friendInfoList = new List<Server.UserInfo>();

        foreach (Server.FriendInfo data in friend)
        {
            m_friendInfoList.Add(data);
        }

        // 나를 순위에 맞게 넣도록함.
        m_friendInfoList.Insert(me.m_weeklyRank - 1, me);

        // 추천친구 몇명 보여줄것인가.

        int MAX_VISIBLE_RECOMMAND_COUNT = 2;
        List<Server.FriendInfo> recommand = ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendRecommand;
        for (int i = 0; i < MAX_VISIBLE_RECOMMAND_COUNT; ++i)       // 개수 제한있음...
        {
            if (i >= recommand.Count)
            {
                break;
            }

            m_friendInfoList.Add(recommand[i]);
        }


        // The callback captures this local list, so each row reads from the list built in this
        // call.
        DragPanel.Init(m_friendInfoList.Count, delegate(UIListItem item, int index)
        {
            FriendItemPanel itemScript = item.Target.GetComponent<FriendItemPanel>();
            itemScript.SetFriendInfo(m_friendInfoList[index]);
        });





        // This is the player's relative place in the list; for example, rank 3 among 7 entries
        // gives 2/7, about 0.29.
        m_myPosition = (me.m_weeklyRank - 1) / (float)m_friendInfoList.Count;

        Grid.Reposition();

        DragPanel.ResetPosition();

    }

    #endregion

}
