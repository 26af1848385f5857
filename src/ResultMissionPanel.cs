/*
 * Shows one mission at a time from a list given by SetMissionList, which must run before
 * OnChangeMission. Each call advances to the next entry and fills its progress count, localized
 * title and text, and a check mark when the mission is complete.
 */
using UnityEngine;
using Server;
using System.Collections.Generic;

public class ResultMissionPanel : MonoBehaviour {

    public UILabel m_countLabel;
    public UILabel m_titleLabel;
    public UILabel m_infoLabel;

    public GameObject m_checkMark;
    public GameObject m_checkBack;
    public UISprite m_back;

    private List<MissionInfo> m_infoList;

    private int m_index = 0;
    private int m_maxCount = 0;

	void Start () {
	
	}

    void Update()
    {
    }

    public void SetMissionList(List<MissionInfo> infoList , int count)
    {
        m_infoList = infoList;
        m_maxCount = count;
    }

    public void OnChangeMission()
    {
        // The index wraps at the count passed in, not at the list size.
        if (m_index >= m_maxCount)
        {
            m_index = 0;
        }

        MissionInfo info = null;

        if (m_index < m_infoList.Count)
        {
            info = m_infoList[m_index++];
        }
       

        // When there is no mission at this index, every widget is hidden and the index restarts
        // from 0; with count 3 and two missions, successive calls show mission 0, then mission 1,
        // then a blank panel, then mission 0 again.
        if (info == null)
        {
            m_index = 0;
            m_countLabel.gameObject.SetActive(false);
            m_titleLabel.gameObject.SetActive(false);
            m_infoLabel.gameObject.SetActive(false);
            m_checkMark.SetActive(false);
            m_checkBack.SetActive(false);
            m_back.gameObject.SetActive(false);
        }
        else
        {
            m_countLabel.gameObject.SetActive(true);
            m_titleLabel.gameObject.SetActive(true);
            m_infoLabel.gameObject.SetActive(true);
            m_checkMark.SetActive(true);
            m_checkBack.SetActive(true);
            m_back.gameObject.SetActive(true);

            MissionData data = info.m_missionData;

            m_countLabel.text = string.Format("{0}/{1}", info.m_actionCount, data.m_conditionCount);
            m_titleLabel.text = LocalizationManager.Instance.GetMissionTitle(data.m_id);
            m_infoLabel.text = LocalizationManager.Instance.GetMissionInfo(data.m_id);

            // A mission is complete once its action count reaches the required count.
            if (info.m_actionCount >= data.m_conditionCount)
            {
                m_checkMark.SetActive(true);
            }
            else
            {
                m_checkMark.SetActive(false);
            }
        }

        
    }

}
