/*
 * Runs the attendance popup. SetDate fills in the reset countdown, shows the dialog and sets every
 * day box. The close button does nothing while any box is still animating.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyDialog : ButtonClickHandler {
	public GameObject m_closeButton;
	Server.MissionData m_data;
	public List<DailyCheckBox> m_checkBoxList;
	public UILabel m_remineLabel;
	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion (m_closeButton, OnClickCloseButton);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickCloseButton()
	{
		foreach (DailyCheckBox checkBox in m_checkBoxList) {
			// A single box that is still animating makes the whole click do nothing.
			if( checkBox.isPlayingAni ) return;
		}
		GetComponent<UIEffectPop>().OnCloseDialog();
		LobbyPopupManager.Instance.EndPopup(LobbyPopupManager.PopupList.DAILY_LOGIN);
	}

	public void SetDate()
	{
		m_remineLabel.text = string.Format (LocalizationManager.Instance.GetText ("출석 이벤트 초기화까지 {0}일 남았습니다."), ApplicationManager.Instance.m_gameNetClient.m_attend.AttendResetRemain);
		gameObject.SetActive (true);

		int attendCount = ApplicationManager.Instance.m_gameNetClient.m_attend.AttendCount;

		for (int i=0; i<m_checkBoxList.Count; i++) {
			// With AttendCount 3, boxes 0 and 1 show checked, box 2 animates, and boxes from 3 on
			// show unchecked.
			if( i == attendCount - 1 )
			{
				m_checkBoxList[i].StartAni();
			}
			else if( i < attendCount )
			{
				m_checkBoxList[i].SetValue (true);
			}
			else
				m_checkBoxList[i].SetValue (false);
		}
	}
}
