/*
 * Holds one character's stats, effect durations, score bonuses, cooldown skills, buffs and
 * fever-font progress, with virtual hooks that character subclasses override. A subclass
 * constructor sets the type and fills the stamina table. Init(characterInfo) then sets the
 * resource path and level, and Init() resets the defaults in SetBasicData before InitBasicState
 * applies level-based values. During play, CheckCoolSkill and CheckBuffSkill advance timers, and
 * the stamina methods apply the damage and gain percentages.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCharacter
{
	/// <summary>
	/// Member names feed ToString for the resource path, face sprite name and animation data name,
	/// so renaming one changes those strings.
	/// </summary>
	public enum CharacterType : short
	{
		Ch0 = 0,
		Ch1,
		Ch2,
		Ch3,
		Ch4,
		Ch5,
		Ch6,
		Ch7,
		Ch8,
		Ch9,
		Ch10,
		Ch11,
		Ch12		
	}
		
	public MNGUIAnimationData m_aniData { get; internal set; }
	public Vector3 m_petPosition { get; internal set; }
	public Vector3 m_shieldPosition { get; internal set; }
	
	public	string m_resourceURL;
	public	string m_jumpSoundResourceURL;
	public	string m_slideSoundResourceURL;
	
	public CharacterType m_characterType { get; protected set; }
	public int m_level;
	public float m_maxStamina { get; internal set; }
	public float m_stamina { get; internal set; }
	public float m_addStaminaPersent { get; internal set; }
	public bool m_isAntiDecreseStamina { get; internal set; }
	public float m_antiDecreseStaminaPersent { get; internal set; }
	public float m_addGameSpeed { get; internal set; }
	public int m_bossClearPoint { get; internal set; }
	public float m_antiCrashDamagePersent { get; internal set; }
	
	public int m_maxJumpCount { get; internal set; }
	public int m_jumpCount { get; internal set; }
	public float m_effectGiantTime { get; internal set; }
	public float m_effectFastRunTime { get; internal set; }
	public float m_effectMagnetTime { get; internal set; }
	public float m_effectAvoidTime { get; internal set; }
	public float m_effectMagicCoinTime { get; internal set; }
	public float m_effectMagicFoodTime { get; internal set; }
	public float m_effectGlitterCoinTime { get; internal set; }
	public float m_effectGlitterFoodTime { get; internal set; }
	public float m_effectRainTime { get; internal set; }	
	public float m_feverModeTime { get; internal set; }
	public float m_effectFastRunAddSpeed { get; internal set; }	
	
	public long m_scoreAirTakePoint { get; internal set; }
	public long m_scoreSlideTakePoint { get; internal set; }
	public long m_scoreMagnetTakePoint { get; internal set; }
	public long m_scoreGiantTakePoint { get; internal set; }
	public long m_scoreFastTakePoint { get; internal set; }
	
	public float m_bossAttackAddPower  { get; internal set; }
	public float m_addRelyStaminaPercent  { get; internal set; }
	
	public 	List<int> m_staminaList = new List<int>(10);	
	
	public	List<CoolTimeBaseSkill> m_coolTimeBaseSkillList = new List<CoolTimeBaseSkill>();
	public	Dictionary<BuffBaseSkill.BuffType, BuffBaseSkill> m_buffDictionary = new Dictionary<BuffBaseSkill.BuffType, BuffBaseSkill>();
	
	public	bool[]	m_FeverFontList { get; internal set; }
	
	public Server.CharacterInfo m_characterInfo { get; internal set; }	
	
	public void SetLevel( int level )
	{
		m_level = level;
	}
	
	public void Init()
	{		
		SetBasicData();
		InitBasicState();
	}
	/// <summary>
	/// Sets only the path and level; the level must be set before Init() because InitBasicState
	/// indexes the stamina table with it.
	/// </summary>
	public void Init( Server.CharacterInfo characterInfo )
	{		
		m_resourceURL = "Character/Player/" + m_characterType + "/" + m_characterType;
		m_characterInfo = characterInfo;
		if( m_characterInfo != null ){
			SetLevel( m_characterInfo.m_level );
		}
	}
	
	public int GetMaxStamina( int level = 0  )
	{
		if( level == 0 ){
			// Passing 0 uses the current level; any level must be from 1 to the table size, e.g.
			// level 1 reads index 0.
			return m_staminaList[m_level-1];
		}
		return m_staminaList[level-1];
	}

	public virtual void InitBasicState()
	{		
		// m_level must be at least 1 and at most the stamina table length, otherwise the index is
		// out of range.
		m_maxStamina = m_staminaList[m_level-1];		
	}
	
	private void SetBasicData()
	{		
		m_isAntiDecreseStamina = false;
		m_petPosition = new Vector3(-80, 100, -1);
		m_shieldPosition = new Vector3(0, 70, 0);
		
		m_FeverFontList = new bool[9];
	
		LoadBuff();
		
		m_maxJumpCount					= 2;
		
		
		
		m_effectGiantTime 				= 2.5f;
		m_effectFastRunTime				= 2.5f;
		m_effectMagnetTime				= 2.5f;
		m_effectAvoidTime				= 2.5f;
		m_effectMagicCoinTime			= 2f;
		m_effectMagicFoodTime			= 2f;
		m_effectGlitterCoinTime			= 2.5f;
		m_effectGlitterFoodTime 		= 2.5f;
		m_effectRainTime        		= 2.5f;
		m_feverModeTime         		= 6.5f;
		m_effectFastRunAddSpeed 		= 1f;	
		
		m_antiDecreseStaminaPersent 	= 0f;
		m_antiCrashDamagePersent		= 0f;
		m_addStaminaPersent				= 0f;
		
		m_bossAttackAddPower			= 0;
		
		m_addGameSpeed					= 0;
		
		m_addRelyStaminaPercent			= 0;
		
		m_bossClearPoint				= 0;
		
		
		
	}
	
	public void SetStaminaList( int[] staminaTable)
	{			
		// Appends to the list rather than replacing it, so calling this twice leaves the second
		// table after the first and level lookups still read the first.
		foreach(int temp in staminaTable)
		{
			m_staminaList.Add(temp);
		}
	}
	
	public string GetName()
	{
		return m_characterType.ToString();
	}
	
	public virtual string GetSkillInfo(int level = 0)
	{
		return string.Empty;
	}

	public string GetFaceSpriteName()
	{
		return m_characterType.ToString() + "_face";
	}
	
	
	public virtual void OnUpdateInSkill(){}
	
	public virtual void OnEndSkill(){}
	
	public virtual void OnRemoveAbility()
	{
		
	}
	
	public virtual void OnDoubleJump(){}
	public virtual void OnBoardDown(){}
	public virtual void OnJump(){}
	public virtual void OnSlideEnter(){}
	public virtual void OnSlide(){}
	public virtual void OnFast(){}
	public virtual void OnMagnet(){}
	
	public virtual void OnCrash( MHurdle hurdle )
	{
		OnDamage( hurdle.GetDamage() );
	}
	
	public void OnDamage( float damage)
	{		
		// Damage is reduced by the crash-protection fraction, e.g. 10 damage at 0.3 costs 7
		// stamina; the result is floored at 0 before the player is notified.
		m_stamina -= damage * ( 1f - m_antiCrashDamagePersent );
		if(m_stamina <= 0)
		{
			m_stamina = 0f;
		}	
		Player.Instance.OnDamage();
	}
	
	public void DecreaseStamina(float value)
	{
		// Skips the loss entirely while the flag is set; otherwise scales it like OnDamage but
		// does not clamp at 0, leaving that to IsDead.
		if( m_isAntiDecreseStamina )
		{
			return;
		}
		
		m_stamina -= value  * ( 1f - m_antiDecreseStaminaPersent );		
	}
	
	public bool IsDead()
	{
		if(m_stamina <= 0)
		{
			// Also clears any negative stamina left by DecreaseStamina.
			m_stamina = 0f;
			return true;
		}
		return false;		
	}
	
	public virtual void OnDrop(){}
	public virtual void OnEnterBoard(){}
	public virtual void OnEnterFever(){}
	public virtual void OnEndFever(){}
	public virtual void OnBossClear(){}
	
	public void CheckCoolSkill(float deltaTime)
	{
		// Each registered skill gets the same frame time; subclasses add to this list in
		// InitBasicState.
		foreach( CoolTimeBaseSkill temp in m_coolTimeBaseSkillList )
		{
			temp.CheckCoolTime(deltaTime);
		}
	}
	
	public void CheckBuffSkill(float deltaTime)
	{		
		foreach( KeyValuePair<BuffBaseSkill.BuffType, BuffBaseSkill> temp in m_buffDictionary)
		{
			temp.Value.CheckBuffTime(deltaTime);		
		}
	}
	
	public bool IsActiveBuff(BuffBaseSkill.BuffType type)
	{
		// The indexer throws for a type with no entry; LoadBuff adds only DoubleCoin and
		// DoubleScore.
		return m_buffDictionary[type].m_isActive;
	}
	
	private void LoadBuff()
	{		
		// Existing buff objects are kept across repeated Init calls; only missing entries are
		// created.
		if( ! m_buffDictionary.ContainsKey(BuffBaseSkill.BuffType.DoubleCoin))
		{
			m_buffDictionary.Add(BuffBaseSkill.BuffType.DoubleCoin, new BuffBaseSkill());
		}
		if( ! m_buffDictionary.ContainsKey(BuffBaseSkill.BuffType.DoubleScore))
		{
			m_buffDictionary.Add(BuffBaseSkill.BuffType.DoubleScore, new BuffBaseSkill());
		}
		
		// Score bonuses return to 0 on every Init, before InitBasicState runs, so subclass bonuses
		// added there survive.
		m_scoreSlideTakePoint = 0;
		m_scoreAirTakePoint = 0;
		
		m_scoreFastTakePoint = 0;
		m_scoreMagnetTakePoint = 0;
		m_scoreGiantTakePoint = 0;
	}	
	
	
	//=================fever font======================
	public void OnTakeFeverFont(int number)
	{
		// number must be 0 to 8, the size of the array made in SetBasicData, and Init must have
		// run first.
		m_FeverFontList[number] = true;
	}
	
	public bool IsAllTakeFeverFont()
	{
		foreach( bool state in m_FeverFontList)
		{
			if(! state){
				return false;
			}
		}
		return true;
	}
	
	public void OnClearFeverFont()
	{
		for(int i=0;i < m_FeverFontList.Length; i++)
		{
			m_FeverFontList[i] = false;
		}		
	}
	
	public int GetRandomFeverFont()
	{
		List<int>  tempList = new List<int>();
		// Collects the indices still untaken and picks one uniformly; Random.Range excludes its
		// upper bound.
		for(int i=0;i < m_FeverFontList.Length; i++)
		{
			if( m_FeverFontList[i] == false)
			{
				tempList.Add(i);
			}
		}
		
		if( tempList.Count == 0 )
		{
			// When all are taken this returns 0, which is also a valid index.
			return 0;
		}
		
		return tempList[Random.Range(0, tempList.Count)];	
	}
	//============== fever font===================	
	
	public void OnHeal(float hp)
	{		
		// -1 means a full heal; any other value sets stamina directly, without the m_maxStamina
		// cap that AddStamina applies.
		if( hp == -1 ){
			hp = m_maxStamina;
		}
		
		m_stamina = hp;
		Player.Instance.OnAvoid(0);
	}
	
	public void AddStamina(float value)
	{
		// Gain is scaled up by the percentage, e.g. 20 at 0.5 adds 30, then capped at
		// m_maxStamina.
		m_stamina += (value + (value * m_addStaminaPersent));
		
		if(m_stamina > m_maxStamina)
		{
			m_stamina = m_maxStamina;
		}
	}
	
	public void OnDead()
	{		
		m_stamina = 0f;
	}
	
	public virtual void OnCoolTimeSkillActive( CoolTimeBaseSkill skill ){}
	
	public void AddItemTime( float time )
	{		
		// Extends eight durations; avoid time and fever mode time are left unchanged.
		m_effectGiantTime += time;
		m_effectFastRunTime += time;
		m_effectMagnetTime += time;		
		m_effectMagicCoinTime += time;			
		m_effectMagicFoodTime += time;	
		m_effectGlitterCoinTime += time;		
		m_effectGlitterFoodTime += time;	
		m_effectRainTime += time;		
	}
	
	public virtual void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{		
		
	}
	
	public virtual void OnCompleteAnimation(tk2dAnimatedSprite sprite, int clipId)
	{
		// Unlocks the damage clip once it finishes playing; Ch12 calls this base method so the
		// unlock still happens there.
		if( clipId == sprite.GetClipIdByName("damage")){
			Player.Instance.ClipUnLock("damage", 5);
		}
	}
}
