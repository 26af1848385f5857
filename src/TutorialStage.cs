/*
 * Scrolls a tutorial stage by adding up the player's x speed each frame and spawning every tile
 * that position reaches. It can hide fever tiles for one pass and tells MapManager once when the
 * stage ends.
 */
using UnityEngine;
using System;

public class TutorialStage : Stage {

  private bool m_isRemoveFever = false;

	private float m_stagePos = 0f;

  private bool m_isEndToturial = false;

  private GameObject m_lastTile = null;

	public TutorialStage () { }

	public override void LoadMap(StageObjectsInfo stageObjectsInfo) {
		base.LoadMap (stageObjectsInfo);
		m_stagePos = 0.0f;
	}
	
	public override void Update () {
		// For example, speed 300 and deltaTime 0.02 advance the position by 6 units.
		float moveValue = Player.Instance.GetMoveSpeedX() * Time.deltaTime;
		m_stagePos += moveValue;

    TileObjectInfo objInfo = m_stageObjectsInfo.GetCurrentTile(m_stagePos);
		// Loops until GetCurrentTile returns null, so several tiles can spawn in one frame.
		while(objInfo != null){
			Vector3 v = new Vector3(m_stagePos, 0, 0);
			m_lastTile = ObjectManager.Instance.GetGameObject(objInfo, v);
			if(m_isRemoveFever)
			{
				if(m_lastTile.GetComponent<tk2dAnimatedSprite>().CurrentClip.name.Contains("fever"))
				{
          		m_lastTile.SetActive(false);
				}
			}
			objInfo = m_stageObjectsInfo.GetCurrentTile (m_stagePos);
		}

    // Clearing the flag after the spawn loop limits fever hiding to one frame's spawns.
    if( m_isRemoveFever == true )
    {
      // remove once !!
      m_isRemoveFever = false;
    }
    
    // The flag makes EndTutorial run only once.
    if(m_isEndToturial == false)
    {
			if(m_stageObjectsInfo.IsEndOfStage() == true)
			{
        m_isEndToturial = true;
        MapManager.Instance.EndTutorial();
			}
		}
	}

	public void SetStagePosition(float value)
	{
		m_stagePos += value;
		// Adds the offset, then resyncs tile lookup to the new position.
		m_stageObjectsInfo.ResetFromStagePosition(m_stagePos);
	}

	public float GetLastTilePos()
	{
		// Needs at least one tile spawned by Update.
		return m_lastTile.transform.position.x;
	}
	
	public void SetRemoveEat()
	{
    m_isRemoveFever = true;
	}
}
