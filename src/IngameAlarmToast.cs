/*
 * Shows a toast in one of two forms: a map title on a white background framed by dashes, or a boss
 * warning on a black background with the label hidden. For example, the title Forest gives "-
 * Forest -". SetMapTitle and SetBossWarning play the attached animation, while StartShowText shows
 * the title without it. OnEndAnimation and EndShewText both hide the object.
 */
using UnityEngine;

public class IngameAlarmToast : MonoBehaviour 
{
	public UISprite m_backToast;
	public UILabel m_mapTitleLabel;

	public GameObject m_warning;

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	public void OnEndAnimation()
	{
		gameObject.SetActive(false);
	}

	public void StartShowText(string text)
	{
		gameObject.SetActive(true);
		m_backToast.spriteName = "type_bg_white";
		m_warning.SetActive(false);
		m_mapTitleLabel.text = string.Format("- {0} -", text );
		m_mapTitleLabel.gameObject.SetActive(true);		
	}

	public void EndShewText()
	{
		gameObject.SetActive(false);
	}

	public void SetMapTitle(string title)
	{
		gameObject.SetActive(true);
		m_backToast.spriteName = "type_bg_white";
		m_warning.SetActive(false);
		m_mapTitleLabel.text = string.Format("- {0} -", title );
		m_mapTitleLabel.gameObject.SetActive(true);
		animation.Play();
	}

	public void SetBossWarning()
	{
		gameObject.SetActive(true);
		m_backToast.spriteName = "type_bg_black";
		m_warning.SetActive(true);
		m_mapTitleLabel.gameObject.SetActive(false);
		animation.Play();
	}
}
