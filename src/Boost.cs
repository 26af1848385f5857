/*
 * Base for boosts: holds the server info, kind and use type set after construction, plus display
 * texts. Use is the request step and is empty here. OnUse reacts to a confirmed use by listing the
 * boost on the bottom panel.
 */
using UnityEngine;

public class Boost
{
    public Server.BoostInfo m_boostInfo { get; private set; }

    public Server.BoostData.Type m_boostType { get; private set; }

    public Server.BoostData.UseType m_boostUseType { get; private set; }

    public string m_name { get; set; }

    public string m_description { get; set; }

    public void SetType(Server.BoostData.Type boostType, Server.BoostData.UseType boostUseType)
    {
        m_boostType = boostType;
        m_boostUseType = boostUseType;
    }

    public void SetInfo(Server.BoostInfo info)
    {
        m_boostInfo = info;
    }

    public virtual void Use()
    {
    }

    public virtual void OnUse()
    {
        PanelManager.Instance.GetGameObjectInHierachy("BottomPanel").GetComponent<BottomPanel>().AddBoost(this);
    }
}
