/*
 * Counts near-avoided hurdles for the player. While alive it first looks for the first active
 * Hurdle tile overlapping this object's box, then tracks only that one. If the hurdle's MHurdle
 * state leaves None, it is dropped with no reward. If it stops overlapping while still in None,
 * the effect is shown, a near-avoid mission action is sent, and the shared count is raised.
 */
using UnityEngine;

using System.Collections.Generic;

public class HurdleSideCollider : MonoBehaviour 
{
	BoxCollider m_collider;
    /// <summary>
    /// Hurdle being tracked. Null means the next frame searches again.
    /// </summary>
    GameObject m_innerHurdle = null;

    void Awake()
    {
		m_collider = GetComponent<BoxCollider>();
    }
    
	void Start () 
    {
        
	}
    
	void Update () 
	{
		if(Player.Instance.m_playerCharacter.IsDead()) return;


        if (m_innerHurdle == null)
        {
            OnCheckItem();
        }
        else
        {
            CheckInnerHurdleList();
        }
		
	}
	
	
	void OnCheckItem()
    {
        OnCheckCollider(Tile.Type.Hurdle);
    }

    //플레이어 근처에 장애물이 있는지 체크하고
    //만약 근처에 장애물이 있었다면 포인트를 주고 
    //장애물이 멀어졌으면 다시 장애물체크로 넘어간다.
    void CheckInnerHurdleList()
    {
        if (m_innerHurdle == null)
            return;

        // Any state other than None ends tracking without counting a near avoid.
        if (m_innerHurdle.GetComponent<MHurdle>().m_state != MHurdle.State.None)
        {
            m_innerHurdle = null;
            return;
        }

        Bounds targetBounds = m_innerHurdle.GetComponent<BoxCollider>().bounds;					
        if(!targetBounds.Intersects(m_collider.bounds))
        {
            m_innerHurdle = null;             
            
            ActionFontPanel.Instance.ShowEffect(ActionFontPanel.ActionType.HURDLE_SIDE);

            MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.HURDLE_AVOID_NEAR);

            GameManager.Instance.m_hurdleAvoidNearCount++;

            // Extra conditions are sent only when the count equals 5, 10 or 30 exactly. For
            // example, the sixth avoid sends only the base condition.
            if (GameManager.Instance.m_hurdleAvoidNearCount == 5)
                MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.HURDLE_AVOID_NEAR_5_TIME);

            else if (GameManager.Instance.m_hurdleAvoidNearCount == 10)
                MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.HURDLE_AVOID_NEAR_10_TIME);

            else if (GameManager.Instance.m_hurdleAvoidNearCount == 30)
                MissionManager.Instance.RequestMissionAction(Server.MissionData.Condition.HURDLE_AVOID_NEAR_30_TIME);

            return;
        }
    }

    void OnCheckCollider(Tile.Type type)
    {
        if (ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(type) == false)
            return;

        LinkedList<GameObject> list = ObjectManager.Instance.m_activeGameObjectDictionary[type];

        foreach (GameObject obj in list)
        {
            if (!obj.activeInHierarchy)
                continue;

            Bounds targetBounds = obj.GetComponent<BoxCollider>().bounds;

            
            // The first overlapping hurdle in list order is tracked. Others overlapping in the
            // same frame are ignored.
            if (targetBounds.Intersects(m_collider.bounds))
            {
                m_innerHurdle = obj;
                return;
            }
               
        }
    }

   
}
