/*
 * Fills a drag list with jewelry for one line-up. SetLineUp rebuilds m_jewelryList and sets the
 * title, then RepaintCount and RepaintList redraw the panel from that list. RepaintList binds each
 * pooled list item to the entry at its index through InventoryJewelryItem. The Inventory base
 * supplies DragPanel, Grid and m_currentLineUp.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryJewelryPanel : Inventory
{
    public UILabel m_titleLabel;

    public UILabel m_countLabel;

    /// <summary>
    /// When set, disabling the panel removes all drag list items.
    /// </summary>
    public bool isDistroyOnDisable;

    List<Jewelry> m_jewelryList;

    /// <summary>
    /// The empty override does nothing, so the list fills only once SetLineUp is called.
    /// </summary>
    public override void Start()
    {
    }

    void OnDisable()
    {
        if (isDistroyOnDisable)
        {
            DragPanel.RemoveAll();
        }
    }

    /// <summary>
    /// 라인업을 설정한다.
    /// </summary>
    /// <param name="type"></param>
    public void SetLineUp(LineUP type, Jewelry mixSelected = null, bool isforce = false)
    {
        m_currentLineUp = type;

        // A new list is made on each call, so a line-up value the switch does not handle shows an
        // empty list.
        m_jewelryList = new List<Jewelry>();

        switch (m_currentLineUp)
        {
            case LineUP.ALL:

                m_titleLabel.text = LocalizationManager.Instance.GetText("주얼리 앨범");

                foreach (Jewelry jewelry in JewelryManager.Instance.m_JewelryList)
                {

                    // The album shows jewels whose data is enabled, plus any already activated.
                    if (jewelry.m_jewelryInfo.m_jewelryData.m_enable || jewelry.m_jewelryInfo.m_activate)
                    {
                        m_jewelryList.Add(jewelry);
                    }

                }

                break;
            case LineUP.HAVE:
                m_titleLabel.text = LocalizationManager.Instance.GetText("주얼리 관리");


                // Slot jewels come first, then owned ones not already in slots, so a slotted jewel
                // is not repeated from the owned list.
                m_jewelryList = new List<Jewelry>(JewelryManager.Instance.m_slotJewerlyList);
                foreach (Jewelry jewelry in JewelryManager.Instance.m_haveList)
                {
                    if (!m_jewelryList.Contains(jewelry))
                    {
                        m_jewelryList.Add(jewelry);
                    }
                }

                break;
            case LineUP.MIX:
                m_titleLabel.text = LocalizationManager.Instance.GetText("주얼리 합성 목록");
                foreach (Jewelry jewelry in JewelryManager.Instance.m_canMixJewelryList)
                {
                    // With no selection every mixable jewel is shown; otherwise only other jewels
                    // of the same grade.
                    if (mixSelected == null)
                    {
                        m_jewelryList.Add(jewelry);
                    }
                    else
                    {
                        if (mixSelected != jewelry && mixSelected.m_jewelryInfo.m_jewelryData.m_grade == jewelry.m_jewelryInfo.m_jewelryData.m_grade)
                        {
                            m_jewelryList.Add(jewelry);
                        }
                    }
                }
                break;
        }

        RepaintCount();
        RepaintList();
    }

    void RepaintCount()
    {
        // Counts activated jewels among those shown against the manager's total, for example
        // "3/20"; in the mix view the first number covers only the filtered list.
        int count = 0;
        foreach (var item in m_jewelryList)
        {
            if (item.m_jewelryInfo.IsActivate())
            {
                count++;
            }
        }
        m_countLabel.text = string.Format("{0}/{1}", count, JewelryManager.Instance.GetTotalCount());
    }

    public void RepaintList()
    {
        // The callback binds the list item at each index to the jewelry at the same index.
        DragPanel.Init(m_jewelryList.Count, delegate(UIListItem item, int index)
        {
            InventoryJewelryItem jewelry = item.Target.GetComponent<InventoryJewelryItem>();
            jewelry.SetJewelryInfo(m_jewelryList[index]);

        });

        Grid.Reposition();

        // Resets the scroll position after the grid is laid out, so a new line-up starts at the
        // top.
        DragPanel.ResetPosition();
    }
}
