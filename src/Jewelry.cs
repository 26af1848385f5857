/*
 * Base type for the equipped jewelries. GameManager calls Init once per run and then forwards game
 * events to these virtual hooks. All hooks do nothing here, so a subclass overrides only the ones
 * it reacts to. Level comes from server jewelry info or is set directly, and subclasses read
 * m_level in their bonus formulas.
 */
using UnityEngine;

public class Jewelry
{
	public JewelryType m_jewelryType;
	
	public Server.JewelryInfo m_jewelryInfo { get; set; }
	
	public int m_level { get; set; }
	
	/// <summary>
	/// Stores the server record and copies its level into m_level.
	/// </summary>
	public void SetJewelryInfo( Server.JewelryInfo info)
	{
		m_jewelryInfo = info;
		
		SetJewelryLevel( info.m_level );
	}
	
	public virtual string GetSkillInfo( int value , int level = 0 )
	{
		// The default skill text is a fixed "not defined" message for values a subclass does not
		// handle.
		string result = "정의되지 않았습니다.";
		
		return result;
	}
	
	public void SetJewelryLevel( int level )
	{
		m_level = level;
	}
	
	public virtual void Init()
	{
		
	}
	
	public virtual void OnGameStart()
	{

	}
	
	public enum JewelryType
	{
		Jew0,
		Jew1,
		Jew2,
		Jew3,
		Jew4,
		Jew5,
		Jew6,
		Jew7,
		Jew8,
		Jew9,
		Jew10,
		Jew11,
		Jew12,
		Jew13,
		Jew14,
		Jew15,
		Jew16,
		Jew17,
		Jew18,
		Jew19,
		Jew20,
	}
	
	
	
	public virtual string GetName()
	{
		// The display name is the enum member's name, such as Jew3.
		return m_jewelryType.ToString();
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
};
