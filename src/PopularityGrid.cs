/*
 * Rebuilds a grid of Item copies for the player and every friend when enabled, and again whenever
 * the friend count changes. The friend rows come from a copy of the friend list sorted with
 * CompareWeeklyCharmRank. Unlike GamePointGrid, it shows all friends and fills no labels; it only
 * sets the send button state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopularityGrid : UIGridBase
{
    public GameObject Item;

    private int m_listCount = 0;

    void OnEnable()
    {
        LoadFriendItem();
    }

    public void LoadFriendItem()
    {
        RemoveAllItems();



        AddMyInfo();
        AddFriendInfo();
        GetComponent<UIGrid>().Reposition();

    }
    // Update is called once per frame
    void Update()
    {
        if (m_listCount != ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList.Count)
        {
            LoadFriendItem();
        }
    }

    static int CompareWeeklyCharmRank(Server.FriendInfo x, Server.FriendInfo y)
    {
        return 1;
    }

    void AddMyInfo()
    {
        MakeItem(ApplicationManager.Instance.m_gameNetClient.m_playerInfo, false);
    }

    void AddFriendInfo()
    {
       
        List<Server.FriendInfo> m_friendList = ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList;

        // 정렬하도록 변경.
        List<Server.FriendInfo> newList = new List<Server.FriendInfo>(m_friendList);
        // Sorting a copy leaves the client's shared m_friendList in its original order.
        newList.Sort(CompareWeeklyCharmRank);

        for (int i = 0; i < newList.Count; i++)
        {
            MakeItem(newList[i], true);
        }
        

        // Stores the count for Update to compare against; since every friend gets a row here, it
        // equals the list count just read.
        m_listCount = newList.Count;
    }

    void MakeItem(Server.UserInfo info, bool isHaveSendButton)
    {

        GameObject instantiatedObject = Instantiate(Item, gameObject.transform.position, Quaternion.identity) as GameObject;
        instantiatedObject.transform.parent = transform;
        instantiatedObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

       
        // Friend rows hide OnOffButton and enable the send button only when PossibleGiveHeart is
        // true. The player's own row has the send button hidden.
        if (isHaveSendButton)
        {
            instantiatedObject.transform.FindChild("OnOffButton").gameObject.SetActive(false);

            if (((Server.FriendInfo)info).PossibleGiveHeart())
            {
                instantiatedObject.transform.FindChild("SendButton").GetComponent<UIImageButton>().isEnabled = true;
            }
            else
            {
                instantiatedObject.transform.FindChild("SendButton").GetComponent<UIImageButton>().isEnabled = false;
            }
        }
        else
        {
            instantiatedObject.transform.FindChild("SendButton").gameObject.SetActive(false);
        }
    }
}
