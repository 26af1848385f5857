/*
 * Fills one mission row from a Server.MissionInfo. SetMissionInfo sets the localized title and
 * description, a reward icon with its amount, a type label and sprite, and progress shown as
 * current count over the required count.
 */
using UnityEngine;

public class MissionItem : MonoBehaviour
{
    private Server.MissionInfo m_missionInfo;

    public UILabel m_titleLabel;
    public UILabel m_infoLabel;

    public UISprite m_itemSprite;
    public PointLabel m_itemCountLabel;

    public UISprite m_missionTypeSprite;
    public UILabel m_missionTypeLabel;
    public PointLabel m_missionCountLabel;
    public UILabel m_totalMissionCountLabel;

    // Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    //미션 정보 세팅
    public void SetMissionInfo(Server.MissionInfo info)
    {
        m_missionInfo = info;

        m_titleLabel.text = LocalizationManager.Instance.GetMissionTitle(info.m_missionData.m_id);
        m_infoLabel.text = LocalizationManager.Instance.GetMissionInfo(info.m_missionData.m_id);

        // Only Cash, Coin and PresentPoint set a sprite. Any other reward type is only logged, and
        // the sprite keeps whatever name it had before.
        switch (info.m_missionData.m_presentInfo.m_type)
        {
            case Server.PresentInfo.Type.Cash:
                m_itemSprite.spriteName = "main_gem";
                break;
            case Server.PresentInfo.Type.Coin:
                m_itemSprite.spriteName = "main_money";
                break;
            case Server.PresentInfo.Type.PresentPoint:
                m_itemSprite.spriteName = "main_gift_icon";
                break;
            default:
                Debug.Log(info.m_missionData.m_presentInfo.m_type.ToString());
                break;
        }
        // The reward amount is set through OnForceValue, while progress below is set through
        // OnChangeValue.
        m_itemCountLabel.OnForceValue(info.m_missionData.m_presentInfo.m_count);

        // Loop and Event missions share the same sprite and differ only in their label text.
        // Unknown types are logged and leave both label and sprite unchanged.
        switch (info.m_missionData.m_type)
        {
            case Server.MissionData.Type.Daily:
                m_missionTypeLabel.text = LocalizationManager.Instance.GetText("일일");
                m_missionTypeSprite.spriteName = "main_big_popup_mission1";
                break;
            case Server.MissionData.Type.Loop:
                m_missionTypeLabel.text = LocalizationManager.Instance.GetText("반복");
                m_missionTypeSprite.spriteName = "main_big_popup_mission3";
                break;
            case Server.MissionData.Type.Once:
                m_missionTypeLabel.text = LocalizationManager.Instance.GetText("미션");
                m_missionTypeSprite.spriteName = "main_big_popup_mission2";
                break;
            case Server.MissionData.Type.Event:
                m_missionTypeLabel.text = LocalizationManager.Instance.GetText("이벤트");
                m_missionTypeSprite.spriteName = "main_big_popup_mission3";
                break;
            default:
                Debug.Log(info.m_missionData.m_type.ToString());
                break;
        }
        m_missionCountLabel.OnChangeValue(info.m_actionCount);
        // Example: m_conditionCount 10 produces "/10", shown next to the action count label.
        m_totalMissionCountLabel.text = string.Format("/{0}", info.m_missionData.m_conditionCount);
    }
}
