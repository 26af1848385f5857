/*
 * Wires six map buttons and an exit button to handlers in Start, and each map button calls
 * SetSelectMap with its own fixed index. SetSelectMap keeps one map highlighted at a time. It
 * swaps sprite names between on and off variants and shows only the chosen map's label. It then
 * stores the index in PlayerPrefs under BOOST_MAP. The exit button closes the dialog through the
 * UIEffectPop component on the same object.
 */
using UnityEngine;

public class MapDialog :ButtonClickHandler
{
	// Use this for initialization
	void Start () 
    {
        RegisterButtonClickFuntion(m_exitButton, OnClickExitButton);

        RegisterButtonClickFuntion(m_map_0, OnClickMap0);
        RegisterButtonClickFuntion(m_map_1, OnClickMap1);
        RegisterButtonClickFuntion(m_map_2, OnClickMap2);
        RegisterButtonClickFuntion(m_map_3, OnClickMap3);
        RegisterButtonClickFuntion(m_map_4, OnClickMap4);
        RegisterButtonClickFuntion(m_map_5, OnClickMap5);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public UnityEngine.GameObject m_exitButton;

    public UnityEngine.GameObject m_map_0;
    public UnityEngine.GameObject m_map_1;
    public UnityEngine.GameObject m_map_2;
    public UnityEngine.GameObject m_map_3;
    public UnityEngine.GameObject m_map_4;
    public UnityEngine.GameObject m_map_5;

    public System.Collections.Generic.List<UISprite> m_mapSpriteList;
    public System.Collections.Generic.List<UnityEngine.GameObject> m_mapLabelList;
    
    /// <summary>
    /// Index of the highlighted map, or -1 when none is highlighted; it starts at -1, so the first
    /// selection has nothing to restore.
    /// </summary>
    int m_currentSelectIndex = -1;
	
	/// <summary>
	/// Both lists must hold an entry at index, and at the previous index when one exists. Sprite
	/// names are 1-based, so index 2 becomes map3_on and later map3_off.
	/// </summary>
	public void SetSelectMap(int index)
	{
		if (m_currentSelectIndex == index)
            return;
        // 恢复上一次选中
        if (m_currentSelectIndex != -1)
		{
			m_mapSpriteList[m_currentSelectIndex].spriteName = string.Format("map{0}_{1}", m_currentSelectIndex + 1, "off");
            m_mapLabelList[m_currentSelectIndex].SetActive(false);
        }
        
        m_mapSpriteList[index].spriteName = string.Format("map{0}_{1}", index + 1, "on");
        m_mapLabelList[index].SetActive(true);
        m_mapLabelList[index].GetComponent<UILabel>().text = BackgroundManager.Instance.GetMapTitle(index);// 设置选中地图名字
        
        m_currentSelectIndex = index;

        UnityEngine.PlayerPrefs.SetInt("BOOST_MAP", m_currentSelectIndex);
	}
    
    void OnClickExitButton()
    {
        GetComponent<UIEffectPop>().OnCloseDialog();
    }

    void OnClickMap0()
    {
        SetSelectMap(0);
    }

    void OnClickMap1()
    {
        SetSelectMap(1);
    }

    void OnClickMap2()
    {
        SetSelectMap(2);
    }

    void OnClickMap3()
    {
        SetSelectMap(3);
    }

    void OnClickMap4()
    {
        SetSelectMap(4);
    }

    void OnClickMap5()
    {
        SetSelectMap(5);
    }
}
