/*
 * Use does nothing, so UseBoost never sends a request for this boost. OnUse sets the start
 * background from the map saved under BOOST_MAP and, unlike most boosts, skips the bottom panel.
 */
using UnityEngine;

public class Bst3 : Boost
{
    public Bst3()
        : base()
    {
        SetType(Server.BoostData.Type.TreasureMap, Server.BoostData.UseType.Shop);
        m_name = LocalizationManager.Instance.GetText("모험지도");
        m_description = LocalizationManager.Instance.GetText("모험 지도를 보고 어떤 배경으로 탈출 할지 선택하세요");
    }

    public override void Use()
    {
    }

    public override void OnUse()
    {
        BackgroundManager.Instance.SetStartBackgroundPref(PlayerPrefs.GetInt("BOOST_MAP", 0));
    }
}
