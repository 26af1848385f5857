/*
 * Serves as the base for every pet type. It holds the pet's type, level, server info, animation
 * data, cooldown skills and buffs, and offers empty virtual hooks for game events that subclasses
 * override. Init stores the level and clears the cooldown list, so each subclass calls base.Init
 * first and then adds its own skills. CheckCoolSkill then advances those skills by the frame time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetCharacter
{
	public enum Type : short
	{
		Pet0,
		Pet1,
		Pet2,
		Pet3,
		Pet4,
		Pet5,
		Pet6,
		Pet7,
		Pet8,
		Pet9,
		Pet10,
		Pet11,
		Pet12,
		Pet13,
		Pet14,
		Pet15,
		Pet16,
		Pet17,
		Pet18,
		Pet19,
		Pet20,
	}
	
	public MNGUIAnimationData m_aniData{get; internal set;}
	
	public Type m_type{get; internal set;}
	public Server.PetInfo m_petInfo{get; internal set;}
	public int m_level{get; internal set;}
	
	public List<CoolTimeBaseSkill> m_coolTimeBaseSkillList = new List<CoolTimeBaseSkill>();
	public Dictionary<BuffBaseSkill.BuffType, BuffBaseSkill> m_buffDictionary = new Dictionary<BuffBaseSkill.BuffType, BuffBaseSkill>();
	
	/// <summary>
	/// Passes the same frame time to each skill's CheckCoolTime, in list order.
	/// </summary>
	public void CheckCoolSkill(float deltaTime)
	{
		foreach(CoolTimeBaseSkill skill in m_coolTimeBaseSkillList)
		{
			skill.CheckCoolTime(deltaTime);
		}
	}
	
	public void CheckBuffSkill(float deltaTime)
	{
		foreach(KeyValuePair<BuffBaseSkill.BuffType, BuffBaseSkill> pair in m_buffDictionary)
		{
			pair.Value.CheckBuffTime(deltaTime);
		}
	}
	
	public string GetName()
	{
		return m_type.ToString();
	}
	
	/// <summary>
	/// A null return means the pet grants no bonus for that character.
	/// </summary>
	public virtual string GetSpecialSkillToCharacter(PlayerCharacter playerCharacter)
	{
		return null;
	}
	
	public string GetFaceSpriteName()
	{
		// Every name in Type contains "Pet", so for these types the result is "def_face".
		if(m_type.ToString().Contains("Pet"))
		{
			return "def_face";
		}
		else
		{
			return m_type.ToString() + "_face";
		}
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Init(int level)
	{
		m_level = level;
		m_coolTimeBaseSkillList.Clear();
	}
	
	public virtual void OnEndStartAni()
	{
	}
	
	public void SetInfo(Server.PetInfo info)
	{
		m_petInfo = info;
		// A null info clears m_petInfo but leaves the current m_level unchanged.
		if(null != info)
		{
			m_level = m_petInfo.m_level;
		}
	}
	
	public virtual void OnEnterFever()
	{

	}

	public virtual void OnEndFever()
	{
		
	}
	
	/// <summary>
	/// Subclasses handle values 0 and 1 and pass any other value here, which returns fixed text.
	/// </summary>
	public virtual string GetSkillInfo(int value, int level = 0)
	{
		return "정의되지 않았습니다.";
	}
	
	public virtual void OnJump()
	{
		
	}
	public virtual void OnDoubleJump()
	{
		
	}
	public virtual void OnDrop()
	{
		
	}
	public virtual void OnBoardDown()
	{
		
	}
	public virtual void OnSlideEnter()
	{
		
	}
	
	public virtual void OnEnterBoard()
	{
		
	}
	public virtual void OnSlide()
	{
		
	}
	
	public virtual void OnBossClear()
	{
		
	}
	
	public virtual void RemoveSpecialAbility(PlayerCharacter beforePlayerCharacter)
	{
	}
}
