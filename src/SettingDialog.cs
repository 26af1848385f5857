/*
 * Registers six buttons at Start and repaints each toggle from its current state. BGM and sound
 * states are read from SoundManager, and the push state is held in isOnPush. The quality flag is
 * loaded from and saved to PlayerPrefs under SETTING_HIGH and applied through QualitySettings.
 * Each Display method switches the button's normal, hover and pressed sprites, plus its Background
 * and Icon child sprites, between on and off variants.
 */
using UnityEngine;

public class SettingDialog : ButtonClickHandler
{
	public GameObject    m_exitButton;
	public GameObject  m_bgmOnOffButton;
	public GameObject  m_soundOnOffButton;
	public GameObject  m_pushOnOffButton;
	public GameObject  m_highOnOffButton;
	public GameObject m_tutorialButton;
	public GameObject m_customCenterButton;
	public GameObject m_makerButton;
	public GameObject m_logOutButton;
	bool isLogout;
	/// <summary>
	/// Other code can read this, but only this class or a subclass can set it; Start does not load
	/// it, so it begins false.
	/// </summary>
	public bool isOnPush
	{
		get;
		protected set;
	}
	public bool isOnHigh
	{
		get;
		protected set;
	}
	void Start() 
	{
		isLogout = false;
		// A missing key defaults to 1, so high quality reads as on at first launch; only a stored
		// 1 reads as true.
		isOnHigh = GetBoolFromInt(PlayerPrefs.GetInt("SETTING_HIGH",1));

		RegisterButtonClickFuntion( m_exitButton, OnClickExitButton );
		RegisterButtonClickFuntion( m_bgmOnOffButton, OnClickBGMButton );
		RegisterButtonClickFuntion( m_soundOnOffButton, OnClickSoundButton );
		RegisterButtonClickFuntion( m_pushOnOffButton, OnClickPushOnOffButton );
		RegisterButtonClickFuntion( m_highOnOffButton, OnClickHighOnOffButton );
		RegisterButtonClickFuntion( m_logOutButton, OnClickLogOutButton );
		
		
		DisplayBGMButton();
		DisplaySoundButton();
		DisplayPushButton();
		DisplayHighButton();
	}

	void Update() 
	{
	}

	private void OnClickExitButton()
	{
		// Closing relies on a UIEffectPop component on the same GameObject.
		this.GetComponent<UIEffectPop>().OnCloseDialog();
	}
	private void OnClickBGMButton()
	{
		DisplayBGMButton();
	}
	private void OnClickSoundButton()
	{
		DisplaySoundButton();
	}
	private void OnClickPushOnOffButton()
	{
		if( isOnPush ) 	{ isOnPush = false; }
		else			{ isOnPush = true; }
		DisplayPushButton();
	}
	private void OnClickHighOnOffButton()
	{
		if( isOnHigh )
		{
			isOnHigh = false;
			// Levels 0 and 1 are indices into the project's QualitySettings list, used for off and
			// on.
			QualitySettings.SetQualityLevel(0);
		}
		else
		{
			isOnHigh = true;
			QualitySettings.SetQualityLevel(1);
		}
		// Stored as 1 or -1; GetBoolFromInt turns -1 back into false.
		PlayerPrefs.SetInt("SETTING_HIGH",GetIntFromBool(isOnHigh));
		Debug.Log(QualitySettings.currentLevel.ToString());
		DisplayHighButton();
	}
	private void OnClickLogOutButton()
	{
	}

	private void DisplayBGMButton()
	{
		if( SoundManager.Instance.m_isOnBGM )
		{
			m_bgmOnOffButton.GetComponent<UIImageButton>().normalSprite = "on_btn_n";
			m_bgmOnOffButton.GetComponent<UIImageButton>().hoverSprite = "on_btn_n";
			m_bgmOnOffButton.GetComponent<UIImageButton>().pressedSprite = "on_btn_p";
			// FindChild returns null when no direct child has that name, so each button needs
			// Background and Icon children.
			m_bgmOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "on_btn_n";
			m_bgmOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "speeker_color";
		}
		else
		{
			m_bgmOnOffButton.GetComponent<UIImageButton>().normalSprite = "off_btn_n";
			m_bgmOnOffButton.GetComponent<UIImageButton>().hoverSprite = "off_btn_n";
			m_bgmOnOffButton.GetComponent<UIImageButton>().pressedSprite = "off_btn_p";
			m_bgmOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "off_btn_n";
			m_bgmOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "speeker_gray";
		}
	}
	private void DisplaySoundButton()
	{
		if( SoundManager.Instance.m_isOnSound )
		{
			m_soundOnOffButton.GetComponent<UIImageButton>().normalSprite = "on_btn_n";
			m_soundOnOffButton.GetComponent<UIImageButton>().hoverSprite = "on_btn_n";
			m_soundOnOffButton.GetComponent<UIImageButton>().pressedSprite = "on_btn_p";
			m_soundOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "on_btn_n";
			m_soundOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "note_color";
		}
		else
		{
			m_soundOnOffButton.GetComponent<UIImageButton>().normalSprite = "off_btn_n";
			m_soundOnOffButton.GetComponent<UIImageButton>().hoverSprite = "off_btn_n";
			m_soundOnOffButton.GetComponent<UIImageButton>().pressedSprite = "off_btn_p";
			m_soundOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "off_btn_n";
			m_soundOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "note_gray";
		}
	}
	private void DisplayPushButton()
	{
		// Reads the local flag rather than SoundManager, so it shows the last toggle made in this
		// dialog.
		if( isOnPush )
		{
			m_pushOnOffButton.GetComponent<UIImageButton>().normalSprite = "on_btn_n";
			m_pushOnOffButton.GetComponent<UIImageButton>().hoverSprite = "on_btn_n";
			m_pushOnOffButton.GetComponent<UIImageButton>().pressedSprite = "on_btn_p";
			m_pushOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "on_btn_n";
			m_pushOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "mobile_color";
		}
		else
		{
			m_pushOnOffButton.GetComponent<UIImageButton>().normalSprite = "off_btn_n";
			m_pushOnOffButton.GetComponent<UIImageButton>().hoverSprite = "off_btn_n";
			m_pushOnOffButton.GetComponent<UIImageButton>().pressedSprite = "off_btn_p";
			m_pushOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "off_btn_n";
			m_pushOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "mobile_gray";
		}
	}
	private void DisplayHighButton()
	{
		if( isOnHigh )
		{
			m_highOnOffButton.GetComponent<UIImageButton>().normalSprite = "on_btn_n";
			m_highOnOffButton.GetComponent<UIImageButton>().hoverSprite = "on_btn_n";
			m_highOnOffButton.GetComponent<UIImageButton>().pressedSprite = "on_btn_p";
			m_highOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "on_btn_n";
			m_highOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "high_color";
		}
		else
		{
			m_highOnOffButton.GetComponent<UIImageButton>().normalSprite = "off_btn_n";
			m_highOnOffButton.GetComponent<UIImageButton>().hoverSprite = "off_btn_n";
			m_highOnOffButton.GetComponent<UIImageButton>().pressedSprite = "off_btn_p";
			m_highOnOffButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "off_btn_n";
			m_highOnOffButton.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "high_gray";
		}
	}
	private bool GetBoolFromInt(int value)
	{
		// Only exactly 1 maps to true; 0, -1 and every other value give false.
		if( value == 1) 			{ return true; }
		else 						{ return false; }
	}
	private int GetIntFromBool(bool value)
	{
		// false maps to -1 rather than 0, which GetBoolFromInt still reads as false.
		if( value)					{ return 1; }
		else 						{ return -1; }
	}
}
