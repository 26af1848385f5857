/*
 * Shows mission-clear toasts one at a time. SetMissinInfo reports any reward to TalkingDataManager
 * and appends the mission to a queue. Update takes the head of the queue whenever nothing is on
 * screen, then fills the labels and icon and plays the animation. EndShowAni clears the current
 * entry so the next queued one can show, and hides the toast once the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearMissionToast : MonoBehaviour
{
    /// <summary>
    /// Mission currently on screen; null means the toast is free to take the next queued entry.
    /// </summary>
    Server.MissionInfo m_currentInfo = null;
    public UILabel m_title;
    public UILabel m_infoLabel;
    public UISprite m_iconSprite;
    public UILabel m_countLabel;

    public LinkedList<Server.MissionInfo> m_infoList = new LinkedList<Server.MissionInfo>();
    void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_currentInfo == null && m_infoList.Count > 0)
        {
            m_currentInfo = m_infoList.First.Value;
            m_infoList.RemoveFirst();
            DisplayMission();
        }
	}

    public void SetMissinInfo(Server.MissionInfo info)
    {
        gameObject.SetActive(true);
        if (info == null)
        {
            // A null info plays the animation without queuing anything or changing the labels.
            animation.Play();
        }
        else
        {
            // Rewards with a zero count are still queued but are not reported.
            if (info.m_missionData.m_presentInfo.m_count > 0)
            {
                switch (info.m_missionData.m_presentInfo.m_type)
                {
                    case Server.PresentInfo.Type.Cash:
                        TalkingDataManager.Instance.OnReward("MissionClear_" + info.m_missionData.m_id, info.m_missionData.m_presentInfo.m_count);
                        break;
                    case Server.PresentInfo.Type.Coin:
                        TalkingDataManager.Instance.OnEventGetCoin("MissionClear_" + info.m_missionData.m_id, info.m_missionData.m_presentInfo.m_count);
                        break;
                    case Server.PresentInfo.Type.PresentPoint:
                        TalkingDataManager.Instance.OnEventGetPoint("MissionClear_" +  info.m_missionData.m_id, info.m_missionData.m_presentInfo.m_count);
                        break;
                }
            }
            m_infoList.AddLast(info);
        }
    }

    private void DisplayMission()
    {
        m_title.text = LocalizationManager.Instance.GetMissionTitle(m_currentInfo.m_missionData.m_id);
        m_infoLabel.text = LocalizationManager.Instance.GetMissionInfo(m_currentInfo.m_missionData.m_id);
        if (m_currentInfo.m_missionData.m_presentInfo.m_count == 0)
        {
            m_iconSprite.gameObject.SetActive(false);
            m_countLabel.gameObject.SetActive(false);
        }
        else
        {
            m_iconSprite.gameObject.SetActive(true);
            m_countLabel.gameObject.SetActive(true);
            // The icon name ends with the reward type's numeric value, so a type whose value is 2
            // selects inform_popup_2.
            m_iconSprite.spriteName = string.Format("inform_popup_{0}", (int)m_currentInfo.m_missionData.m_presentInfo.m_type);
            m_iconSprite.MakePixelPerfect();
            m_countLabel.text = string.Format("{0}", m_currentInfo.m_missionData.m_presentInfo.m_count);
        }
        animation.Play();
    }

    public void EndShowAni()
    {
        m_currentInfo = null;

        // Only hides when nothing is waiting; otherwise the object stays active so Update can show
        // the next entry.
        if (m_infoList.Count <= 0)
            gameObject.SetActive(false);
    }
}
