/*
 * Shows one modal popup described by a ModalDialogInfo. ShowDialog resets the text and reward
 * sections and enables the one matching the info's type. It then copies the yes and no callbacks,
 * activates the matching button set, and finally activates the dialog itself. A yes or no click
 * runs its callback, marks which button was pressed on the same info object, and closes the dialog
 * through UIEffectPop.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModalDialog : ButtonClickHandler
{
	public delegate void OnYesFunction();
	public delegate void OnNoFunction();
	
	public List<GameObject> m_buttonTypeList;
	public GameObject m_attendBox;
	public GameObject m_textBox;
	public GameObject m_textBackground;
	public UILabel m_infoLabel;
	public UILabel m_titleLabel;
	public List<GameObject> m_noButtonList;
	public List<GameObject> m_yesButtonList;

	/// <summary>
	/// Blocks repeat clicks. It is cleared each time the dialog is enabled and set by the first
	/// click and on disable, so only one callback runs per showing.
	/// </summary>
	bool isClickButton;

	internal OnYesFunction m_yesFunction;
	internal OnNoFunction m_noFunction;

	public ModalDialogInfo m_info{ get; set; }

	void OnEnable()
	{
		isClickButton = false;
	}
	void OnDisable()
	{
		isClickButton = true;
	}

	// Use this for initialization
	void Start()
	{
		foreach(var button in m_yesButtonList)
		{
			RegisterButtonClickFuntion(button, OnClickYesButton);
		}

		foreach(var button in m_noButtonList)
		{
			RegisterButtonClickFuntion(button, OnClickNoButton);
		}
	}

	private void OnClickYesButton()
	{
		if(isClickButton)
		{
			return;
		}
		isClickButton = true;

		// The callback runs before the info is marked, so it still sees m_clickedYesButton as
		// false.
		if(m_yesFunction != null)
			m_yesFunction();

		m_info.m_clickedYesButton = true;

		GetComponent<UIEffectPop>().OnCloseDialog();
	}

	public void OnClickNoButton()
	{
		if(isClickButton)
		{
			return;
		}
		isClickButton = true;

		if(m_noFunction != null)
			m_noFunction();

		m_info.m_clickedNoButton = true;

		GetComponent<UIEffectPop>().OnCloseDialog();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void ShowDialog(ModalDialogInfo modalDialogInfo)
	{
		m_attendBox.SetActive(false);
		m_textBox.SetActive(false);
		m_textBackground.SetActive(false);

		m_info = modalDialogInfo;
		switch(modalDialogInfo.m_type)
		{
			case ModalDialogInfo.ModalDialogType.TEXT:
			{
				m_textBox.SetActive(true);
				m_textBackground.SetActive(true);
				m_infoLabel.text = modalDialogInfo.m_info;
				break;
			}
			case ModalDialogInfo.ModalDialogType.PRESENT:
			{
				m_attendBox.SetActive(true);
				// An OpenCharacter present gets its own title and never shows the level-up badge.
				if(modalDialogInfo.m_presentInfo.m_type == Server.PresentInfo.Type.OpenCharacter)
				{
					m_attendBox.GetComponent<AttendBox>().SetPresent(LocalizationManager.Instance.GetText("코인구매 가능"), modalDialogInfo.m_presentInfo);
				}
				else
				{
					m_attendBox.GetComponent<AttendBox>().SetPresent(LocalizationManager.Instance.GetText("획득했어요"), modalDialogInfo.m_presentInfo, modalDialogInfo.m_isLevelup);
				}

				break;
			}
			case ModalDialogInfo.ModalDialogType.ATTAND:
			{
	            m_attendBox.SetActive(true);
				m_attendBox.GetComponent<AttendBox>().SetPresent(LocalizationManager.Instance.GetText("출석 이벤트 보상"), modalDialogInfo.m_presentInfo, modalDialogInfo.m_isLevelup);
				break;
			}
		}

		m_yesFunction = modalDialogInfo.m_yesFunction;
		m_noFunction = modalDialogInfo.m_noFunction;

		foreach(GameObject button in m_buttonTypeList)
		{
			button.SetActive(false);
		}

		// The button set is picked by the enum's numeric value, so m_buttonTypeList must be
		// ordered REVIEW, OK_ONLY, NORMAL, GAMBLE, WEIBO; OK_ONLY is index 1.
		GameObject buttonType = m_buttonTypeList[(int)(modalDialogInfo.m_buttonType)];
		buttonType.SetActive(true);

		if(modalDialogInfo.m_buttonType == ModalDialogInfo.ButtonType.GAMBLE)
		{
			GambleButton gb = buttonType.GetComponent<GambleButton>();
			gb.SetCost(modalDialogInfo.m_cost);
		}

		gameObject.SetActive(true);
	}
}
