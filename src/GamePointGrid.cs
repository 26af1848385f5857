/*
 * Lists the player and up to 50 friends as copies of Item under this grid. Each row shows rank,
 * nickname and weekly game point, and a friend row's send button is enabled when that friend can
 * receive a heart. LoadFriendItem clears and rebuilds the grid on enable, and again in Update
 * whenever the friend count differs from the count stored at the last build.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePointGrid : UIGridBase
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
	void Update () 
    {
        // Only the count is compared, so changes that keep the same number of friends do not
        // trigger a rebuild.
        if (m_listCount != ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList.Count)
        {
            LoadFriendItem();
        }
	}

    void AddMyInfo()
    {
        MakeItem(ApplicationManager.Instance.m_gameNetClient.m_playerInfo, false);
    }

    void AddFriendInfo()
    {
        
        List<Server.FriendInfo> m_friendList = ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList;

        // At most 50 rows are made, but m_listCount stores the full count. With 60 friends, 50
        // rows are built and 60 is recorded, so Update still sees a match and does not rebuild
        // every frame.
        int visibleCount = Mathf.Min(m_friendList.Count, 50);
        for (int i = 0; i < visibleCount; i++)
        {
            MakeItem(m_friendList[i], true);
        }
        m_listCount = m_friendList.Count;
    }

    void MakeItem(Server.UserInfo info, bool isHaveSendButton)
    {

        // Fields are found by child name below, so the Item prefab needs Ranking/RankingLabel,
        // NameLabel, ScoreLabel, OnOffButton and SendButton children.
        GameObject instantiatedObject = Instantiate(Item, gameObject.transform.position, Quaternion.identity) as GameObject;
        instantiatedObject.transform.parent = transform;
        instantiatedObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        instantiatedObject.transform.FindChild("Ranking").FindChild("RankingLabel").GetComponent<UILabel>().text = info.m_weeklyRank.ToString();
        instantiatedObject.transform.FindChild("NameLabel").GetComponent<UILabel>().text = info.m_nickname.ToString();
        instantiatedObject.transform.FindChild("ScoreLabel").GetComponent<FriendPointLabel>().OnChangeValue(info.m_weekGamePoint);


        if (isHaveSendButton)
        {
            instantiatedObject.transform.FindChild("OnOffButton").gameObject.SetActive(false);

            // The cast holds because only AddFriendInfo passes true, and it passes FriendInfo
            // entries.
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
