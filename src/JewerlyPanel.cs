/*
 * Fills the draggable jewelry list from JewelryManager. The manager is reloaded first. The list
 * then takes limited-sale items, but only for players at level 15 or above, followed by slotted
 * jewelry and then owned jewelry. DragPanel.Init gets the count and a callback that draws each
 * list item from its index. The list repaints on every enable and can optionally be emptied on
 * disable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class JewerlyPanel : MonoBehaviour 
{
    public UIDraggablePanel2 DragPanel;
    public UIGrid Grid;
    public bool isDistroyOnDisable = false;
    /// <summary>
    /// isRepaint blocks a nested RepaintList while one is already running. isAwake blocks repaints
    /// that arrive before Awake.
    /// </summary>
    bool isRepaint = false;
    bool isAwake = false;

    void Awake()
    {
        // DragPanel is initialised here, and repaints are refused until this has run.
        DragPanel.Awake();
        isAwake = true;
    }

    // Use this for initialization
	void Start ()
    {
	
	}

    void OnEnable()
    {
        RepaintList();
    }

    void OnDisable()
    {
        if(isDistroyOnDisable)
        {
            DragPanel.RemoveAll();
        }
    }

    public void RepaintList()
    {
        if(!isAwake)
        {
            return;
        }
        if(isRepaint)
        {
            return;
        }

        isRepaint = true;
        // The order is sale items, then slotted, then owned. For example, 2 sale, 1 slotted and 3
        // owned give 6 items, and index 2 is the slotted one. The callback reads jewerlyList by
        // index, so that order decides which jewelry each list item shows.
        List<Jewelry> jewerlyList = new List<Jewelry>();
        JewelryManager.Instance.ReloadJewelry();
        if (ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level >= 15)
        {
            foreach (Jewelry j in JewelryManager.Instance.m_limitedSaleList)
            {
                jewerlyList.Add(j);
            }
        }
        foreach (Jewelry j in JewelryManager.Instance.m_slotJewerlyList)
        {
            jewerlyList.Add(j);
        }
        foreach (Jewelry j in JewelryManager.Instance.m_haveList)
        {
            jewerlyList.Add(j);
        }
        DragPanel.Init(jewerlyList.Count, delegate(UIListItem item, int index)
                        {
                            JewerlyItem jewerlyItem = item.Target.GetComponent<JewerlyItem>();
                            jewerlyItem.SetCharcterInfo(jewerlyList[index].m_jewelryInfo.m_jewelryData.m_jewelry);
                        });
        Grid.Reposition();
        DragPanel.ResetPosition();
        isRepaint = false;
    }
}
