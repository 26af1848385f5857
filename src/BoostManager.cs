/*
 * Keeps one list of eight boost objects, pairs each with its server info, and routes requests and
 * replies to them. LoadAllBoost rebuilds the list, so objects handed out earlier are replaced on
 * each reload. GetBoost reloads only when the list is missing or empty, while UseBoost by use type
 * reloads on every call. Purchases go to the network client with a callback chosen by boost type,
 * and every callback except the speed-run one ends by repainting the ready screen.
 */
using Server;
using System.Collections.Generic;
using UnityEngine;

public class BoostManager : MonoBehaviour
{
    private static BoostManager m_instance;

    Boost m_selectBooster;

    /// <summary>
    /// Unity may not be called from a component's constructor, so the list is built in Awake.
    /// </summary>
    public BoostManager()
        : base()
    {
    }

    /// <summary>
    /// Looks for an existing manager in the scene first. Only when none is found does it create a
    /// new GameObject carrying one, so this getter returns a non-null instance.
    /// </summary>
    public static BoostManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(BoostManager)) as BoostManager;
                if (m_instance == null)
                    m_instance = new GameObject("BoostManager", typeof(BoostManager)).GetComponent<BoostManager>();
            }
            return m_instance;
        }
    }

    public void Blank() { }

    void Awake()
    {
        ReloadBoost();
    }

    public void ReloadBoost()
    {
        LoadAllBoost();        
    }

    public List<Boost> m_boostList { get; private set; }

    public void LoadAllBoost()
    {
        // Order matters: MapRequestDelegate reads index 3, which is the Bst3 added here.
        m_boostList = new List<Boost>();
        m_boostList.Add(new Bst0());
        m_boostList.Add(new Bst1());
        m_boostList.Add(new Bst2());
        m_boostList.Add(new Bst3());
        m_boostList.Add(new Bst4());
        m_boostList.Add(new Bst5());
        m_boostList.Add(new Bst6());
        m_boostList.Add(new Bst7());

        foreach (Boost boost in m_boostList)
        {
            // Info can be null if the server has no entry; Use then does nothing, and GetBoost
            // passes over it.
            boost.SetInfo(ApplicationManager.Instance.m_gameNetClient.m_boosts.GetBoostInfo((short)boost.m_boostType));
        }
    }

    public Boost GetSelectBoosterItem()
    {
        return m_selectBooster;
    }

    public void SetSelectBoosterItem(Boost booster)
    {
        m_selectBooster = booster;
    }

    public void OnUseBoost(short boostID)
    {
        Boost boost = GetBoost(boostID);
        if (boost != null)
        {
            SoundManager.Instance.PlaySound("take_item_boost");
            boost.OnUse();
        }
    }

    /// <summary>
    /// Matches on the id inside the server data, not on m_boostType, so a boost whose info is null
    /// can never be returned.
    /// </summary>
    public Boost GetBoost(short boostID)
    {
        if (m_boostList == null || m_boostList.Count == 0)
            ReloadBoost();        

        foreach (Boost boost in m_boostList)
        {
            if (boost.m_boostInfo != null && boost.m_boostInfo.m_boostData.m_boost == boostID)
                return boost;
        }
        return null;
    }

    public void UseBoost(Server.BoostData.UseType type)
    {
        // Rebuilds the list and refetches each boost's info before any Use runs.
        LoadAllBoost();

        // Every boost of the given use type gets Use, unlike the overload below, which stops at
        // the first boost of a matching type.
        foreach (Boost boost in m_boostList)
        {
            if (boost.m_boostUseType == type)
                boost.Use();
        }
    }

    public void UseBoost(Server.BoostData.Type type)
    {
        // No reload here; this runs on the list as it stands.
        foreach (Boost boost in m_boostList)
        {
            if (boost.m_boostType == type)
            {
                boost.Use();
                return;
            }
        }
    }

    public void RequestBoostBuy(Server.BoostData.Type type)
    {
        // Only the callback differs between branches; the request itself is the same.
        if (type == BoostData.Type.TreasureMap)
        {            
                ApplicationManager.Instance.m_gameNetClient.RequestBoostBuy(new GameNetClient.RequestInfo(MapRequestDelegate, true, true), (short)type);
        }
        else if (type == BoostData.Type.SuperSpeedRun)
        {
            ApplicationManager.Instance.m_gameNetClient.RequestBoostBuy(new GameNetClient.RequestInfo(FastRunRequestDelegate, true, true), (short)type);
        }
        else
        {
            ApplicationManager.Instance.m_gameNetClient.RequestBoostBuy(new GameNetClient.RequestInfo(RequestDelegate, true, true), (short)type);
        }
    }

    public void RequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        RepaintGameReady();
    }

    public void MapRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        switch (netErrorDefine)
        {
            case NetErrorDefine.Success:
					// Index 3 is the treasure-map boost from LoadAllBoost. The dialog opens only
					// while its count is above zero, preselecting the map saved under BOOST_MAP,
					// default 0.
					if ( Instance.m_boostList[3].m_boostInfo.m_boostCount > 0 )
					{
                        PanelManager.Instance.ShowDialog("MapDialog").GetComponent<MapDialog>().SetSelectMap(PlayerPrefs.GetInt("BOOST_MAP", 0));
			        }
                break;
        }

        // Runs for every result, so the ready screen repaints even when the purchase fails.
        RequestDelegate(netErrorDefine);        
    }

    public void FastRunRequestDelegate(Server.NetErrorDefine netErrorDefine)
    {
        switch (netErrorDefine)
        {
            case NetErrorDefine.Success:
                // Runs UseBoost by type on success only; no repaint follows.
                UseBoost((BoostData.Type)101);
                break;
        }
    }

    private void RepaintGameReady()
    {
        GameObject gameReadyObj = PanelManager.Instance.GetGameObjectInHierachy("GameReady");
        // The ready screen may be absent, in which case nothing is repainted.
        if (gameReadyObj != null)
        {
            gameReadyObj.GetComponent<GameReady>().Repaint();
        }
    }
}
