/*
 * Builds the scrollable mission list for the tab chosen in MissionDialog. RepaintList goes through
 * the network client's mission map and keeps missions of the tab's type that report IsPossible.
 * Finished ones are counted but not listed. The unfinished ones are sorted, and DragPanel is given
 * a callback that fills each MissionItem by index. m_count is read by MissionDialog to decide
 * whether to show its empty label.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPanel : MonoBehaviour
{
    /// <summary>
    /// Number of unfinished missions listed by the last RepaintList.
    /// </summary>
    public int m_count { get; set; }

    public UILabel m_countLabel;

    public UIDraggablePanel2 DragPanel;
    public UIGrid Grid;

    // Use this for initialization
	void Start ()
    {
        RepaintList();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    //목록 다시 갱신
    public void RepaintList()
    {
        //실행중인 미션 가져오기
        int compCount = 0;
        int missionCount = 0;
        List<Server.MissionInfo> missionList = new List<Server.MissionInfo>();
        // All three cases use the same filter and differ only in the mission type they keep: Once,
        // Event or Daily.
        switch (MissionDialog.Instance.m_currentType)
        {
            case MissionDialog.TabType.MISSION:
                foreach (KeyValuePair<short, Server.MissionInfo> kvPair in ApplicationManager.Instance.m_gameNetClient.m_missions.m_missionMap)
                {
                    if (kvPair.Value.m_missionData.m_type == Server.MissionData.Type.Once &&
                        kvPair.Value.m_missionData.IsPossible())
                    {
                        missionCount++;
                        // Finished missions raise compCount and are left out of the list;
                        // unfinished ones are added.
                        if (kvPair.Value.IsComplete())
                        {
                            compCount++;
                            //미션완료
                        }
                        else
                        {
                            //실행중인 미션
                            missionList.Add(kvPair.Value);
                        }
                    }
                }
                break;

            case MissionDialog.TabType.EVENT:
                foreach (KeyValuePair<short, Server.MissionInfo> kvPair in ApplicationManager.Instance.m_gameNetClient.m_missions.m_missionMap)
                {
                    if (kvPair.Value.m_missionData.m_type == Server.MissionData.Type.Event &&
                        kvPair.Value.m_missionData.IsPossible())
                    {
                        missionCount++;
                        if (kvPair.Value.IsComplete())
                        {
                            compCount++;
                            //미션완료
                        }
                        else
                        {
                            //실행중인 미션
                            missionList.Add(kvPair.Value);
                        }
                    }
                }
                break;

            case MissionDialog.TabType.DAY:
                foreach (KeyValuePair<short, Server.MissionInfo> kvPair in ApplicationManager.Instance.m_gameNetClient.m_missions.m_missionMap)
                {
                    if (kvPair.Value.m_missionData.m_type == Server.MissionData.Type.Daily &&
                        kvPair.Value.m_missionData.IsPossible())
                    {
                        missionCount++;
                        if (kvPair.Value.IsComplete())
                        {
                            compCount++;
                            //미션완료
                        }
                        else
                        {
                            //실행중인 미션
                            missionList.Add(kvPair.Value);
                        }
                    }
                }
                break;
        }

        // Example: five possible missions with two finished show "2/5", and m_count becomes 3.
        m_countLabel.text = string.Format("{0}/{1}", compCount, missionCount);
        m_count = missionList.Count;

        //리스트 정렬
        missionList.Sort(SortMissionList);

        // The callback captures this call's local missionList, so each rebuild binds rows to its
        // own newly built list.
        DragPanel.Init(
            missionList.Count,
            (UIListItem item, int index) =>
            {
                MissionItem missionItem = item.Target.GetComponent<MissionItem>();
                missionItem.SetMissionInfo(missionList[index]);
            }
        );
        
        //리셋
        Grid.Reposition();
        // Reset after Init and Grid.Reposition so the rebuilt list starts from its initial scroll
        // position.
        DragPanel.ResetPosition();
	}

    //미션 목록 정렬
    int SortMissionList(Server.MissionInfo x, Server.MissionInfo y)
    {
        //달성률이 높은 순
        if (x.m_actionCount > 0 && y.m_actionCount > 0)
        {
            //남은 횟수가 적은 순
            if (GetRemindAcitonCount(x) < GetRemindAcitonCount(y))
            {
                // When both missions have progress, the one with fewer actions left comes first,
                // with the lower id breaking ties.
                return -1;
            }
            else if (GetRemindAcitonCount(x) > GetRemindAcitonCount(y))
            {
                return 1;
            }
            else if (x.m_missionData.m_id < y.m_missionData.m_id)
            {
                return -1;
            }
            else if (x.m_missionData.m_id > y.m_missionData.m_id)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else if (x.m_actionCount > 0)
        {
            // A mission with progress sorts ahead of one with none. Example: A at 3/5 (2 left), B
            // at 1/10 (9 left) and C at 0/2 sort as A, B, C.
            return -1;
        }
        else if (y.m_actionCount > 0)
        {
            return 1;
        }
        else
        {
            // Two missions with no progress are ordered by id alone.
            if (x.m_missionData.m_id < y.m_missionData.m_id)
            {
                return -1;
            }
            else if (x.m_missionData.m_id > y.m_missionData.m_id)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    private float GetActionPersent(Server.MissionInfo info)
    {
        // Both values are cast to float so the division is not done on integers. Example: 3 of 4
        // gives 0.75 rather than 0.
        return (float)info.m_actionCount / (float)info.m_missionData.m_conditionCount;
    }

    private int GetRemindAcitonCount(Server.MissionInfo info)
    {
        // Actions still needed. Example: m_conditionCount 10 with m_actionCount 3 gives 7.
        return info.m_missionData.m_conditionCount - info.m_actionCount;
    }

    private int GetPresentGrade(Server.MissionInfo info)
    {
        switch (info.m_missionData.m_presentInfo.m_type)
        {
            case Server.PresentInfo.Type.Cash:
                return 0;
            case Server.PresentInfo.Type.Coin:
                return 1;
            case Server.PresentInfo.Type.PresentPoint:
                return 2;
        }
        // Cash, Coin and PresentPoint map to 0, 1 and 2; any other type gets 10.
        return 10;
    }
}
