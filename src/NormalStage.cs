/*
 * Plays one normal layout. Each Update advances the position by player speed times frame time and
 * spawns every tile now in reach. On the first frame the layout is exhausted, it sends the
 * leftover distance to MapManager.OnClearStage. m_isClear limits that to one call per load.
 */
using UnityEngine;

public class NormalStage : Stage
{
	private bool m_isRemoveFever = false;
	private bool m_isClear = false;
	private GameObject m_lastTile = null;
	public override void LoadMap(StageObjectsInfo stageObjectsInfo)
	{
		base.LoadMap(stageObjectsInfo);
		m_stagePos = 0.0f;
		m_isClear = false;
	}
	
	public override void Update()
	{
		float elapsedOffset = Player.Instance.GetMoveSpeedX() * Time.deltaTime;
		
		m_stagePos += elapsedOffset;
		for (TileObjectInfo currentTileInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos); currentTileInfo != null; currentTileInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos)) {
			m_lastTile = ObjectManager.Instance.GetGameObject(currentTileInfo, new Vector3(m_stagePos, 0f, 0f));
			// After SetRemoveEat, tiles spawned in this Update whose current clip name contains
			// "fever" are hidden. The flag is cleared once the frame's spawning ends.
			if (m_isRemoveFever && m_lastTile.GetComponent<tk2dAnimatedSprite>().CurrentClip.name.Contains("fever")) {
				m_lastTile.SetActive(false);
			}
		}
		if (m_isRemoveFever) {
			m_isRemoveFever = false;
		}
		if (m_stageObjectsInfo.IsEndOfStage() && !m_isClear) {
			OnEndStage();
		}
	}
	
	public void SetStagePosition(float value) {
		m_stagePos += value;
		m_stageObjectsInfo.ResetFromStagePosition(m_stagePos);
	}
	
	public void OnEndStage() {
		m_isClear = true;
		MapManager.Instance.OnClearStage(m_stageObjectsInfo.GetStageEndPosition() - m_stagePos);
	}
	
	public void SetRemoveEat() {
		m_isRemoveFever = true;
	}
}
