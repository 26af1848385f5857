/*
 * Draws a progress bar for the current normal stage. The character marker moves along a 131-unit
 * track by position over stage length, and a stamina marker shows the next stamina pickup still
 * ahead. When the stage info changes, the pickup list is reloaded and the index is reset. Once the
 * stage offset reaches 5, only the boss marker is hidden and nothing else updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistancePanel : MonoBehaviour 
{
	public GameObject m_neviCharacter;
	public GameObject m_neviStamina;
	public GameObject m_neviBoss;
	public GameObject m_neviDistance;

	List<float> m_staminaPositionList;
	int m_staminaIndex = 0;

	int distanceCount = 0;

	StageObjectsInfo m_currentStage = null;

	float m_currentStaminaPosition = -1.0f;

	void Start () 
	{
	}

	void Update () 
	{
		if(MapManager.Instance.m_stageOffset >= 5)
		{
			m_neviBoss.SetActive(false);
			return;
		}

		Stage stage = MapManager.Instance.m_normalStage;
		if(stage != null)
		{
			if(m_currentStage != MapManager.Instance.m_normalStage.m_stageObjectsInfo)
			{
				m_currentStage  = MapManager.Instance.m_normalStage.m_stageObjectsInfo;
				m_staminaIndex = 0;
				m_currentStaminaPosition = -1.0f;

				m_staminaPositionList = m_currentStage.GetStageStaminaPosition();
			}

			SetNaviPosition(stage.GetStagePos(), stage.GetStageLength());
			DistanceUpdate();
		}
	}

	public void SetNaviPosition(float position, float maxPosition)
	{
		if(maxPosition != 0.0f)
		{
			m_neviCharacter.transform.localPosition = new Vector3((position/maxPosition) * 131.0f, 0.0f, 0.0f);
			if(m_staminaPositionList != null && m_staminaPositionList.Count > m_staminaIndex)
			{
				m_neviStamina.SetActive(true);

				m_currentStaminaPosition = m_staminaPositionList[m_staminaIndex];
				m_neviStamina.transform.localPosition = new Vector3((m_currentStaminaPosition/maxPosition) * 131.0f + 10.0f, 0.0f, 0.0f);

				// Passing a pickup moves to the next one, so the marker jumps ahead on the
				// following frame.
				if(position > m_currentStaminaPosition){
					m_staminaIndex++;
				}
			}
			else
			{
				m_neviStamina.SetActive(false);
			}
		}
	}

	public void DistanceUpdate()
	{ 
		// Distance is scaled by 0.0001, so 25000 gives 2; the marker animation plays each time
		// this count rises.
		int dis = (int)(GameManager.Instance.m_gameDistance * 0.01f * 0.01f);
 
		if(dis > distanceCount) 
		{
			distanceCount = dis;
			m_neviDistance.animation.Play();
		}
	}
}
