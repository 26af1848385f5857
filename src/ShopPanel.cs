/*
 * Fills the shop's draggable list for one shop type. SetType clears the list and sets the cell
 * width, title and item count from the shop data. RepaintList then adds one placeholder per item
 * and lets DragPanel build the boxes, each given the type and its index. Optionally the list is
 * emptied when the panel is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class ShopPanel : MonoBehaviour
{
    ShopInfo.ShopType m_type;
    public UIDraggablePanel2 DragPanel;
    public UIGrid Grid;
    public UILabel m_titleLabel;
    public bool isDistroyOnDisable = false;

    List<ShopInfo> m_shopBoxList = new List<ShopInfo>();

    private int m_itemCount;

    void OnDisable()
    {
        if (isDistroyOnDisable)
        {
            DragPanel.RemoveAll();
        }
    }

    public void SetType(ShopInfo.ShopType type)
    {
        m_type = type;
        DragPanel.RemoveAll();
        m_shopBoxList.Clear();
        // Default width is 155 and the cash case widens it to 165. NONE and POINT keep the
        // previous m_itemCount.
        Grid.cellWidth = 155;

        byte flatform = ShopDialog.GetFlatform();

        switch (m_type)
        {
            case ShopInfo.ShopType.cash:
                Grid.cellWidth = 165;
                m_itemCount = ServerData.Instance.m_shopData.GetCashDisplayCount(flatform);
                m_titleLabel.text = LocalizationManager.Instance.GetText("사파이어 상점");
                break;
            case ShopInfo.ShopType.coin:
                m_itemCount = ServerData.Instance.m_shopData.m_coin.Count;
                m_titleLabel.text = LocalizationManager.Instance.GetText("코인 상점");
                break;
            case ShopInfo.ShopType.heart:
                m_itemCount = ServerData.Instance.m_shopData.m_heart.Count;
                m_titleLabel.text = LocalizationManager.Instance.GetText("하트 상점");
                break;
        }

        RepaintList();
    }

    public void RepaintList()
    {
        // The placeholders only supply the count; each box gets its data from the callback below,
        // keyed by its index.
        for (int i = 0; i < m_itemCount; ++i)
        {
            m_shopBoxList.Add(new ShopInfo());
        }

        DragPanel.Init(m_shopBoxList.Count, (item, index) =>
            {
                ShopBox shopBox = item.Target.GetComponent<ShopBox>();
                shopBox.SetShopInfo(m_type, index);
            }
        );
        Grid.Reposition();
        DragPanel.ResetPosition();
    }
}
