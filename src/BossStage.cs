/*
 * Runs the boss section of a run. LoadBoss picks the boss object for a stage index, and
 * AttachBossMap lays the first ground piece and activates the boss. Each Update then adds ground
 * pieces 90 apart while the last one is at x 854 or less. Once the boss is inactive in the Boss
 * state, MapManager.OnEndBossMap is called and the state becomes Result. OnEnd stops further
 * ground.
 */
using UnityEngine;

public class BossStage : Stage
{
	private enum MapState
	{
		Boss,
		Result,
		End
	};
	private GameObject m_lastTile = null;
	private MapState m_mapState;

	public GameObject m_boss {
		get;
		internal set;
	}

	public void LoadBoss(int stageNumber) {
		// Only indices 0 to 4 get a boss. Any higher index leaves m_boss null, and
		// MapManager.OnClearStage treats that as a stage without a boss.
		if (stageNumber < 5) {
			m_boss = ObjectManager.Instance.GetBoss(stageNumber);
		} else {
			m_boss = null;
		}
	}

	public void AttachGround(float initPos) {
		Vector3 initPosition = new Vector3(initPos - Player.Instance.GetMoveSpeedX() * Time.deltaTime, 90.0f, 0.03f);
		m_lastTile = ObjectManager.Instance.GetBossGround(initPosition);
	}

	public void OnEnd() {
		m_mapState = MapState.End;
	}

	public void ShowBoss() {
		m_boss.SetActive(true);
	}

	public override void LoadMap(StageObjectsInfo stageObjectsInfo)
	{
		m_stageObjectsInfo = stageObjectsInfo;
		m_stageObjectsInfo.ResetGame();
		m_mapState = MapState.Boss;
	}

	private void MakeGround() {
		// For example, with the last tile at 800, a piece goes near 890, and MakeGroundLoof keeps
		// stepping by 90 until one is above 854.
		if (m_lastTile.transform.position.x <= 854f) {
			if (m_mapState == MapState.Boss && !m_boss.activeInHierarchy) {
				MapManager.Instance.OnEndBossMap();
				m_mapState = MapState.Result;
			} else if (m_mapState == MapState.Result) {

			}

			if (m_mapState != MapState.End) {
				Vector3 initPosition = m_lastTile.transform.position;
				initPosition.x += 90f;
				AttachGround(initPosition.x);
				MakeGroundLoof();
			}
		}
	}

	private void MakeGroundLoof() {
		if (m_lastTile.transform.position.x <= 854f) {
			Vector3 initPosition = m_lastTile.transform.position;
			initPosition.x += 90f;
			m_lastTile = ObjectManager.Instance.GetBossGround(initPosition);
			MakeGroundLoof();
		}
	}

	public override void Update()
	{
		if (m_lastTile == null)
			return;
		MakeGround();
	}

	public void AttachBossMap(float initPos) {
		AttachGround(initPos);
		ShowBoss();
	}

	private void ShowResultWindow() {
	}

	public float GetLastTilePos() {
		return m_lastTile.transform.position.x;
	}
}
