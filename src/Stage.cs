/*
 * The base class for stage players. It holds a layout and the position along it, and LoadMap
 * rewinds the layout's spawn cursor. The length and stamina queries return 0 or null when no
 * layout is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stage
{
	public float m_stagePos {
		get;
		protected set;
	}
	
	public StageObjectsInfo m_stageObjectsInfo {
		get;
		protected set;
	}
	
	public virtual void LoadMap(StageObjectsInfo stageObjectsInfo) {
		m_stageObjectsInfo = stageObjectsInfo;
		m_stageObjectsInfo.ResetGame();
	}
	
	public virtual void Update() {
	}
	
	public float GetStagePos() {
		return m_stagePos;
	}
	
	public float GetStageLength() {
		if (m_stageObjectsInfo != null)
			return m_stageObjectsInfo.GetStageEndPosition();
		return 0;
	}

	public List<float> GetStageStaminaPosition() {
		if (m_stageObjectsInfo != null) {
			return m_stageObjectsInfo.GetStageStaminaPosition();
		}
		return null;
	}
}
