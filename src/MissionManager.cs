/*
 * Keeps one persistent scene object that reacts to mission progress. Cleared missions send
 * analytics events and then show a toast or a present dialog, depending on the loaded scene.
 * Stepped missions are recorded in a list. Instance finds an existing component or creates one,
 * and Awake keeps it across scene loads. Mission requests and completion checks are passed on to
 * the game network client.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class MissionManager : MonoBehaviour 
{
	/// <summary>
	/// Set lazily by Instance; Awake keeps the object alive across scene loads.
	/// </summary>
	private static MissionManager m_instance;
	
	/// <summary>
	/// Filled by SaveMission, which holds each mission at most once with the most recent last;
	/// emptied once Update runs in the Lobby.
	/// </summary>
	public List<MissionInfo> m_stepMissionInfoList = new List<MissionInfo>();
	public List<MissionInfo> m_resultMissionInfoList = new List<MissionInfo>();

	public static MissionManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;;
				if (m_instance == null)
				{
					m_instance = new GameObject("MissionManager", typeof(MissionManager)).GetComponent<MissionManager>();
				}
			}

			return m_instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		// Results queued here wait until the Lobby scene is loaded; then each one goes through
		// ClearMission in order and the list is emptied.
		if (0 < m_resultMissionInfoList.Count)
		{
			switch(Application.loadedLevelName)
			{
			case "Lobby":
				foreach(MissionInfo info in m_resultMissionInfoList)
				{
					ClearMission (info);
				}
				m_resultMissionInfoList.Clear();
				break;
			}
		}
		
		if (0 < m_stepMissionInfoList.Count)
		{			
			switch(Application.loadedLevelName)
			{
			case "Lobby":

				m_stepMissionInfoList.Clear();
				break;
			}
  		}
	}

	public void RequestMissionAction(MissionData.Condition contition)
	{
		ApplicationManager.Instance.m_gameNetClient.RequestMissionAction(contition);
	}
	
	public void ClearMission(MissionInfo info)
	{
		ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.fristTimeExperience, "mission_complete", info.m_missionData.m_name);
		ADBrixManager.Instance.BrixEvent(ADBrixManager.MethodName.retention, "mission_complete", info.m_missionData.m_name);
		
		Debug.Log("ClearMission : " + info.m_missionData.m_condition.ToString());
		switch(Application.loadedLevelName)
		{
		case "GamePlay":
			PanelManager.Instance.GetGameObjectInHierachy("ClearMissionToast")
				.GetComponent<ClearMissionToast>().SetMissinInfo(info);
			SaveMission(info);
			break;
		case "GameResult":
			
			PopupDialogManager.Instance.AddModalDialog(
				new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT,
				                    info.m_missionData.m_presentInfo,
				                    false,
				                    null, null, ModalDialogInfo.ButtonType.OK_ONLY, 0));
			break;
		case "Lobby":
			PanelManager.Instance.GetGameObjectInHierachy("ClearMissionToast")
				.GetComponent<ClearMissionToast>().SetMissinInfo(info);
			break;
			
		}

		// The lobby tutorial is notified only when its instance exists and is active.
		if (LobbyTutorial.Instance && LobbyTutorial.Instance.gameObject.activeInHierarchy)
		{
			LobbyTutorial.Instance.OnCompleteMission();
		}
	}

	public void StepMission(MissionInfo info)
	{
		SaveMission(info);
	}

	private void SaveMission(MissionInfo info)
	{
		// Removing first moves a repeated mission to the end of the list instead of adding it
		// twice.
		if(m_stepMissionInfoList.Contains(info))
		{
			m_stepMissionInfoList.Remove(info);
		}

		m_stepMissionInfoList.Add(info);
	}

	public bool IsCompleteMission(short id)
	{
				return ApplicationManager.Instance.m_gameNetClient.m_missions.IsCompleteMission (id);
	}
}
