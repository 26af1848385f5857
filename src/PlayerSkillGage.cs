/*
 * Shows a cooldown skill's gauge as a filled foreground sprite over a background; Awake finds both
 * sprites by child name. Nothing is drawn until AddSkill supplies a skill. Both sprites hide when
 * the gauge is zero or less, or on mini maps.
 */
using UnityEngine;

public class PlayerSkillGage : MonoBehaviour 
{
	public UISprite m_background;
	UISprite m_foreground;

	CoolTimeBaseSkill m_skill = null;

	public PlayerSkillGage()
	{
	}

	void Awake()
	{
		m_background = transform.FindChild("Background").GetComponent<UISprite>();
		m_foreground = transform.FindChild("Foreground").GetComponent<UISprite>();
	}

	void Start () 
	{
	}

	void Update () 
	{
		if(m_skill == null)
			return;

		if(m_skill.GetGagePoint() <= 0 || MapManager.Instance.m_currantMapType == MapManager.MapType.Mini)
		{
			m_background.enabled = false;
			m_foreground.enabled = false;
		}
		else
		{
			m_background.enabled = true;
			m_foreground.enabled = true;
			m_foreground.fillAmount = m_skill.GetGagePoint();
		}
	}

	public void  AddSkill(CoolTimeBaseSkill skill)
	{
		m_skill = skill;
	}
}
