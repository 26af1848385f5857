/*
 * Lets the player switch between mission, daily and event tabs. The current tab lives in
 * m_currentType, and MissionPanel reads it through Instance when it rebuilds its list. Tab clicks
 * change the type and call RepaintList. Every frame, Update shows the empty label whenever the
 * panel's last rebuild left no missions to list.
 */
using UnityEngine;

public class MissionDialog : ButtonClickHandler
{
    private static MissionDialog m_instance;
    public static MissionDialog Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// The singleton is set in Awake; MissionPanel reads the current tab through it.
    /// </summary>
    public MissionDialog()
    {
    }

    void Awake()
    {
        // Assigned in Awake so that Instance is ready before MissionPanel's Start calls
        // RepaintList.
        m_instance = this;
    }

    public GameObject m_emptyLabel;

	// Use this for initialization
	void Start ()
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickButtonExit);
        RegisterButtonClickFuntion(m_missionTab, OnClickMissionTab);
        RegisterButtonClickFuntion(m_eventTab, OnClickEventTab);
        RegisterButtonClickFuntion(m_dayTab, OnClickDayTab);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // m_count holds the number of unfinished missions from the last RepaintList, so the empty
        // label shows even when finished missions exist.
        if (m_missionPanel.m_count == 0)
        {
            m_emptyLabel.SetActive(true);
        }
        else
        {
            m_emptyLabel.SetActive(false);
        }
	}

    void OnEnable()
    {
    }

    public enum TabType
    {
        MISSION,
        DAY,
        EVENT,
    }

    /// <summary>
    /// Until a tab is clicked this stays at the enum default, MISSION.
    /// </summary>
    public TabType m_currentType
    {
        get;
        set;
    }

    public GameObject m_missionTab;
    public GameObject m_eventTab;
    public GameObject m_dayTab;

    //탭
    void OnClickButtonExit()
    {
        PanelManager.Instance.backPanel();
    }
    void OnClickMissionTab()
    {
        // Clicking the tab that is already open is ignored, so the list is not rebuilt for
        // nothing.
        if (m_currentType == TabType.MISSION)
        {
            return;
        } 

        m_currentType = TabType.MISSION;

        m_missionPanel.RepaintList();
    }

    void OnClickEventTab()
    {
        if (m_currentType == TabType.EVENT)
        {
            return;
        }

        m_currentType = TabType.EVENT;
        m_missionPanel.RepaintList();
    }

    void OnClickDayTab()
    {
        if (m_currentType == TabType.DAY)
        {
            return;
        }

        m_currentType = TabType.DAY;

        m_missionPanel.RepaintList();
    }

    public MissionPanel m_missionPanel;
    public GameObject m_exitButton;
}
