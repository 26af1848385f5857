/*
 * A two-state switch widget for the options screen. SetValue stores the state and shows either the
 * on or the off icon, along with the matching bar sprite. ChangeValue flips the state through
 * SetValue and returns the new value, which callers pass straight to their setting.
 */
using UnityEngine;

public class OptionToggle : MonoBehaviour
{
    //=================
    // 버튼 객체
    //=================
    public GameObject m_icon_on;
    public GameObject m_icon_off;
    public UISprite m_bar;

    //=================
    public bool m_isOn
    {
        get;
        // Can only be set through SetValue or ChangeValue. It starts false until a caller sets it.
        private set;
    }

	void Start () {
	}
	
	void Update () {
	}


    //값을 바꾸고 바꾼 값을 내보냄
    public bool ChangeValue()
    {
        //true면  fasle로 , false이면 true로
        m_isOn = !m_isOn;
        
        // Going through SetValue keeps the icons and bar sprite in step with the flipped state.
        SetValue(m_isOn);
        return m_isOn;
    }

    //값 수정
    public void SetValue(bool isOn)
    {
        m_isOn = isOn;
        //처리
        if (isOn)
        {
            m_icon_on.SetActive(true);
            m_icon_off.SetActive(false);
            m_bar.spriteName = "option_on";
        }
        else
        {
            m_icon_on.SetActive(false);
            m_icon_off.SetActive(true);
            m_bar.spriteName = "option_off";
        }
    }
}
