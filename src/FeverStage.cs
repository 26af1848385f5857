/*
 * Plays a fever layout in a loop, advancing by player speed times frame time and spawning every
 * tile now in reach.
 */
using UnityEngine;

public class FeverStage : Stage
{
	public override void LoadMap(StageObjectsInfo stageObjectsInfo)
	{
		base.LoadMap(stageObjectsInfo);
		m_stagePos = 0.0f;
	}
	
	public override void Update()
	{
		float elapsedOffset = Player.Instance.GetMoveSpeedX() * Time.deltaTime;
		
		m_stagePos += elapsedOffset;
		for (TileObjectInfo currentTileInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos); currentTileInfo != null; currentTileInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos)) {
			ObjectManager.Instance.GetGameObject(currentTileInfo, new Vector3(m_stagePos, 0f, 0f));
		}
		if (m_stageObjectsInfo.IsEndOfStage()) {
			// For example, with the end at 1000 and the position at 1010, the leftover is -10.
			// After the reload resets to 0, the position becomes 10 + 45 = 55 and the spawn cursor
			// is rewound to match.
			float remainStageOffset = m_stageObjectsInfo.GetStageEndPosition() - m_stagePos;
			LoadMap(m_stageObjectsInfo);
			SetStagePosition(-remainStageOffset + 45f);
		}
	}
	
	public void SetStagePosition(float value) {
		m_stagePos += value;
		m_stageObjectsInfo.ResetFromStagePosition(m_stagePos);
	}
}
