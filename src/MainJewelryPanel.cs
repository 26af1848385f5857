/*
 * Shows the three jewelry slots at the bottom of the lobby and opens the jewelry panel when any
 * slot box is clicked. Repaint fills each box from JewelryManager as a jewelry, empty or locked
 * slot. Start calls it once, and other code can reach it again through the Instance set in the
 * constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainJewelryPanel : ButtonClickHandler
{
    //=============================
    // 로비 하단의 쥬얼리 정보를 관리하는 클래스
    //=============================

    //박스리스트
    public List<MainJewelryBox> m_boxList;

    void Awake()
    {
        foreach (MainJewelryBox box in m_boxList)
        {
            // All boxes share one handler, so clicking any box opens the same panel.
            RegisterButtonClickFuntion(box.gameObject, OnClickBox);
        }
    }

    //박스 클릭
    void OnClickBox()
    {
        PanelManager.Instance.ChangePanel("JewerlyDialog");
    }

    //=============================
    // 싱글톤 인스턴스 관련
    //=============================
    #region singleton instance

    public MainJewelryPanel()
    {
        m_instance = this;
    }

    private static MainJewelryPanel m_instance;
    public static MainJewelryPanel Instance
    {
        get
        {
            return m_instance;
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        Repaint();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //새로고침
    public void Repaint()
    {
        // Exactly three boxes are filled, so m_boxList needs at least three entries. Example: one
        // jewelry and m_slotCount 2 makes box 0 show the jewelry, box 1 empty and box 2 locked.
        for (int i = 0; i < 3; i++)
        {
            if (i < JewelryManager.Instance.m_slotJewerlyList.Count)
            {
                m_boxList[i].SetJewelry(JewelryManager.Instance.m_slotJewerlyList[i]);
            }
            else
            {
                // Slots past the jewelry list but below the unlocked slot count are empty; slots
                // at or beyond that count are locked.
                if (i < JewelryManager.Instance.m_slot.m_slotCount)
                {
                    m_boxList[i].SetEmpty();
                }
                else
                {
                    m_boxList[i].SetLock();
                }
            }
        }
    }
}
