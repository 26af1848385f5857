/*
 * Runs one play session of the game scene. Awake builds the character, the pet chain, jewelry,
 * boosts and relay data in a fixed order. Afterwards, game events such as jumps, slides, fever and
 * boss clears are fanned out to the character, the pet and every equipped jewelry. The class also
 * adds up score, coin and distance for the run, firing mission actions at thresholds. On death it
 * decides between a reviver, a relay character and the result scene. Score and coin are kept in
 * EncryptLong values and are checked before results are written to the player info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Server;

/**
 *
 * @brief 게임이 실질적으로 플레이되는 씬에서 모든 오브젝트의 정보와 상태를 관리하는 매니저
 */
public class GameManager : MonoBehaviour 
{
	////////////////////////////////////////////////
	/// test 캐릭터
	////////////////////////////////////////////////
	public int m_testCharacterID = 0;
	public int m_testCharacterLevel = 1;
	public int m_testPetID = 0;
	public int m_testPetLevel = 1;
	public List<int> m_testJewelryIDList = new List<int>();
	public int m_testJewelryLevel = 1;
	
	public int m_userStaminaLevelTest = 1;
	public int m_userFoodLevelTest = 1;
	public int m_userFeverLevelTest = 1;
	
	public bool m_isBaccasUseTest = false;
	public int m_startBackgroundIndexTest = 0;
	
	public bool m_isSpringWatchTest = false;
	public bool m_isMilk200mlTest = false;
	
	public bool m_isStandardOfPointTest = false;
	public bool m_isStandardOfCoinTest = false;
	
	/// <summary>
	/// Pets are chained so each one follows the pet added before it. AddPet, RemovePet and
	/// ClearPetList keep the follow targets in step with the list order.
	/// </summary>
	public LinkedList<PetMove> m_PetLinkedList = new LinkedList<PetMove>();
	
	/// <summary>
	/// Score and coin for this run. SaveGameData calls CheckHack on both and reports all-zero
	/// results if either one fails IsNonHacking.
	/// </summary>
	public EncryptLong m_gameScore = new EncryptLong();
	public EncryptLong m_gameCoin = new EncryptLong();
	
	public bool m_isTakeCash { get; set; }
	public float m_gameDistance { get; set; }
	public long m_gameEXP { get; set; }
	public long m_takeCoinCount { get; set; }
	
	public PlayerInfo m_playerInfo { get; set; }
	
	private PlayerCharacter m_userCharacter { get; set; }
	private PetCharacter m_userPet { get; set; }
	public RelayRunInfo m_relayRunInfo { get; set; }
	
	public Player m_player { get; set; }
	public Pet m_pet { get; set; }
	/// <summary>
	/// Bonus fractions applied only in SaveGameData. Coin, EXP and score each get `value + value *
	/// fraction`, so 0.25 turns 200 coins into 250.
	/// </summary>
	public float m_takePersentCoin { get; set; }
	public float m_takePersentEXP { get; set; }
	public float m_takePersentScore { get; set; }
	public float m_takePersentTreasure { get; set; }
	public float m_takePersentBossItem { get; set; }
	
	
	/// <summary>
	/// Set in Awake by CheckTutorialCharacter and CheckEventCharacter, before any of the Awake
	/// steps that branch on these flags.
	/// </summary>
	public bool m_isTutorial { get; set; }
	public bool m_isFirstGame { get; set; }
	public bool m_isEvent { get; set; }
	public short m_eventCharacterID { get; set; }
	
	public List<Jewelry> m_jewelryList { get; set; }
	
	public enum ResurrectionType
	{
		Relay,
		Resurrection,
	}
	
	private LinkedList<Server.FriendInfo> m_friends = new LinkedList<Server.FriendInfo>();
	private List<GameObject> m_frinedImageList = new List<GameObject>();
	
	private DateTime m_startTime;
	private int m_totalPuaseTime;
	
	public GameObject m_feverEffectObject;
	public USSequencer m_feverEffect;
	
	public GameObject m_cage;
	public GameObject m_resurrectionEffect;
	
	public GameObject m_relyDialog;
	public GameObject m_pauseDialog;
	public IngameAlarmToast m_alarmToast;

	/// <summary>
	/// Filled through AddReviver. OnDead and the Resurrection branch use the first entry whose
	/// IsReviver returns true; only the Resurrection branch removes it.
	/// </summary>
	public List<Reviver> m_reviverList = new List<Reviver>();
	
	public int m_hurdleAvoidNearCount = 0;
	
	private static GameManager m_instance;
	
	/// <summary>
	/// Set by OnUseRely or OnReviver and read by OnTriggerResurrectionEffect to choose what the
	/// effect does partway through.
	/// </summary>
	private ResurrectionType m_currentResurrectionType = ResurrectionType.Relay;
	
	/// <summary>
	/// The constructor assigns m_instance, so this returns the last GameManager constructed. It is
	/// null before one exists and never creates one.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			return m_instance;
		}
	}
	
	public GameManager()
	{
		m_instance = this;
	}
	
	/// <summary>
	/// Each event hook forwards to the character, the pet and every jewelry in m_jewelryList. That
	/// list and m_pet are only set during Awake, so the hooks expect Awake to have finished.
	/// </summary>
	public void OnJump()
	{
		m_userCharacter.OnJump ();
		m_pet.OnJump ();
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnJump();
		}
	}
	
	public void OnDoubleJump()
	{
		m_userCharacter.OnDoubleJump ();
		m_pet.OnDoubleJump ();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnDoubleJump();
		}
	}
	
	public void OnDrop()
	{
		m_userCharacter.OnDrop();
		m_pet.OnDrop();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnDrop();
		}
	}
	
	public void OnBoardDown()
	{
		m_userCharacter.OnBoardDown();
		m_pet.OnBoardDown();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnBoardDown();
		}
	}
	
	public void OnSlideEnter()
	{
		m_userCharacter.OnSlideEnter();
		m_pet.OnSlideEnter();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnSlideEnter();
		}
	}
	
	public void OnSlide()
	{
		m_userCharacter.OnSlide();
		m_pet.OnSlide();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnSlide();
		}
	}
	
	public void OnEnterBoard()
	{
		m_userCharacter.OnEnterBoard();
		m_pet.OnEnterBoard();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnEnterBoard();
		}
	}
	
	public void OnBossClear()
	{
		m_userCharacter.OnBossClear();
		m_pet.OnBossClear();
		
		foreach( Jewelry jew in m_jewelryList)
		{
			jew.OnBossClear();
		}
	}
	
	/// <summary>
	/// The order matters. The tutorial and event flags are read first because CreatPlayer,
	/// InitRelyPlayer, InitJewelry and UseShopBoost branch on them. AttachFeverEffect follows
	/// CreatPlayer and reads Player.Instance. InitUserAbiliity loads m_playerInfo, which the
	/// GetUser*Level methods read. CreatCage needs m_player.
	/// </summary>
	private void Awake()
	{
		m_feverEffect.Play();
		m_feverEffect.Stop();
		SoundManager.Instance.Blenk();
		CheckTutorialCharacter();
		CheckEventCharacter();
		
		ResetGamePlayTime();
		InitFriendInfo();
		CreatPlayer();
		AttachFeverEffect();
		CreatPet();
		InitRelyPlayer();
		InitBackground();
		InitJewelry();
		UseShopBoost();

		InitUserAbiliity();
		
		SetGameType();
		OnBackgroundDark();
		
		CreatCage();
		
		EveryplayManager.Instance.ResetData();
	}
	
	/// <summary>
	/// Tutorial runs pick first-game or tutorial map setup; a first game also reports the tutorial
	/// start mission. All other runs start the normal game map.
	/// </summary>
	private void SetGameType()
	{

		if( m_isTutorial )
		{
			if( m_isFirstGame )
			{
				MissionManager.Instance.RequestMissionAction( MissionData.Condition.TUTORIAL_GAME_START );
				MapManager.Instance.StartFirstGame();
			}
			else
			{
				MapManager.Instance.StartTutorial();
			}
		}
		else
		{
			MapManager.Instance.StartGame();
		}
	}
	
	private void AttachFeverEffect()
	{
	   // Copies the player's x and y but keeps the effect's own z. It then parents the effect to
	   // the player so the effect follows it.
	   m_feverEffectObject.transform.position = new Vector3( Player.Instance.transform.position.x, Player.Instance.transform.position.y, m_feverEffectObject.transform.position.z );
	   m_feverEffectObject.transform.parent = Player.Instance.transform;
	}
	
	/// <summary>
	/// Places the player 110 units below the cage, keeping the player's z, and parents the player
	/// to the cage. OnGameStart undoes the parenting.
	/// </summary>
	private void CreatCage()
	{
		m_cage.SetActive(true);
		
		Vector3 pos = m_cage.transform.position;
		pos.y -= 110;
		
		pos.z = m_player.transform.position.z;
		
		m_player.transform.position = pos;
		m_player.transform.parent = m_cage.transform;
	}
	
	public void OnGameStart()
	{
		// Clearing the parent releases the player from the cage set up by CreatCage before the
		// start jump.
		m_player.transform.parent = null;
		m_player.OnStartJump();
		m_pet.OnEndStartAni();
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.OnGameStart();
		}
		
		OnBackgroundUnDark();
		
		if( m_isTutorial )
		{
			m_player.m_tutorialMove.OnEndCage();
		}
		
		HiResScreenShots.Instance.TakeRandomShot("temp_image.jpg");
	}
	
	public void OnBackgroundDark()
	{
		BackgroundManager.Instance.OnBackgroundDark();
	}
	
	public void OnBackgroundUnDark()
	{
		BackgroundManager.Instance.OnBackgroundUnDark();
	}
	
	public void OnBackgroundFadeIn()
	{
		BackgroundManager.Instance.OnBackgroundFadeIn();
	}
	
	public void OnBackgroundFadeOut()
	{
		BackgroundManager.Instance.OnBackgroundDark();
	}

	/// <summary>
	/// The first pet gets no follow target. Each later pet follows the pet that was last before it.
	/// Adding A, B and C in turn makes B follow A and C follow B.
	/// </summary>
	public void AddPet( GameObject pet )
	{
		PetMove petMove = pet.GetComponent<PetMove>();
		
		if( m_PetLinkedList.Count == 0 )
		{
			
		}
		
		else
		{
			PetMove preLast = m_PetLinkedList.Last.Value;
			petMove.SetFallowTarget( preLast );
		}
		
		m_PetLinkedList.AddLast( petMove );
	}
	
	/// <summary>
	/// After removal, each remaining pet is relinked to its predecessor in list order; the head's
	/// target is left as it was. Removing B from A, B, C makes C follow A.
	/// </summary>
	public void RemovePet( PetMove petMove )
	{
		m_PetLinkedList.Remove( petMove );
		PetMove before = null;
		
		foreach( PetMove data in m_PetLinkedList )
		{
			if( before != null )
			{
				data.SetFallowTarget( before );
			}
			
			before = data;
		}
	}
	
	/// <summary>
	/// Keeps only the first pet. Every pet is deactivated, the list is cleared, and the first pet
	/// is reactivated and re-added as the sole head. This expects at least one pet, since First is
	/// read before anything else.
	/// </summary>
	public void ClearPetList()
	{
		PetMove last = (PetMove)m_PetLinkedList.First.Value;
		
		foreach( PetMove data in m_PetLinkedList )
		{
			if( data != null )
			{
				data.gameObject.SetActive( false );
			}
		}
		
		m_PetLinkedList.Clear();
		
		last.gameObject.SetActive( true );
		AddPet( last.gameObject );
	}
	
	/// <summary>
	/// Returns the 1-based position in the pet chain, or -1 when the pet is not in it. The head pet
	/// gives 1.
	/// </summary>
	public int GetPetNumber( PetMove petMove)
	{
		int retval = 0;
		
		foreach( PetMove data in m_PetLinkedList )
		{
			retval ++;
			
			if( data == petMove )
			{
				return retval;
			}
		}
		
		return -1;
	}
	
	public int GetUserStaminaLevel()
	{
		return m_playerInfo.m_staminaLevel;
	}
	
	public int GetUserFoodLevel()
	{
		return m_playerInfo.m_foodLevel;
	}
	
	public int GetUserFeverLevel()
	{
		return m_playerInfo.m_feverLevel;
	}
	
	private void InitUserAbiliity()
	{
		// Takes m_playerInfo from the net client, then raises stamina and fever time from the user
		// levels.
		m_playerInfo = ApplicationManager.Instance.m_gameNetClient.m_playerInfo;
		
		int staminaValue = 0;
		// For example, stamina level 3 adds 15 to both maximum and current stamina.
		staminaValue += GetUserStaminaLevel() * 5;
		
		Player.Instance.m_playerCharacter.m_maxStamina += staminaValue;
		Player.Instance.m_playerCharacter.m_stamina +=  staminaValue;
		
		float feverTime = 0;
		// For example, fever level 4 adds 0.8 to m_feverModeTime.
		feverTime += GetUserFeverLevel() * ( 0.2f );
		
		Player.Instance.m_playerCharacter.m_feverModeTime += feverTime; 
	}
	
	private void CheckTutorialCharacter()
	{
		// The stored mode is reset to 0 straight after reading, so it applies only to this run. A
		// value of 1 means a first-game tutorial and 2 means a plain tutorial. Any other value
		// leaves both flags false.
		int tutorialMode = PlayerPrefs.GetInt("TUTORIAL", 0 );
		PlayerPrefs.SetInt("TUTORIAL", 0 );
		
		if( tutorialMode == 1 )
		{
			m_isTutorial = true;
			m_isFirstGame = true;
		}
		if( tutorialMode == 2 )
		{
			m_isTutorial = true;
			m_isFirstGame = false;
		}
	}
	
	private void CheckEventCharacter()
	{
		// A result of -1 means no event character, so the run is a normal one.
		m_eventCharacterID = (short)PlayerCharacterManager.Instance.GetEventCharacterID();
		
		if( m_eventCharacterID == -1 )
		{
			m_isEvent = false;
		}
		else
		{
			m_isEvent = true;
		}
	}
	
	private void InitFriendInfo()
	{
		// Keeps friends with non-zero weekly points whose points are at least 5000 below the last
		// friend kept. Given 20000, 17000, 14000 and 9000, it keeps 20000, then 14000 (a gap of
		// 6000), then 9000 (a gap of exactly 5000). It skips 17000 because its gap is only 3000.
		float scoreBounds = 5000.0f;
		
		foreach( FriendInfo info in ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendList )
		{
			if( info.m_weekGamePoint == 0 )
			{
				continue;
			}
			
			if( m_friends.Last != null && ( m_friends.Last.Value.m_weekGamePoint - info.m_weekGamePoint ) < scoreBounds )
			{
				continue;
			}
			
			
			m_friends.AddLast( info );
		}
	}
	
	/// <summary>
	/// Called after every score gain. It compares the score against the last remaining friend only,
	/// so each call handles at most one friend. Once the score reaches that friend's points, the
	/// entry is removed whether or not a box is shown.
	/// </summary>
	private void MakeFriendImage()
	{
		if( m_friends.Count > 0)
		{
			FriendInfo info = m_friends.Last.Value;
			
			if( m_gameScore >= info.m_weekGamePoint )
			{
				// Outside stage maps, and when no friend box is available, the friend is dropped
				// without being shown.
				if( MapManager.Instance.m_currantMapType != MapManager.MapType.Stage )
				{
					m_friends.RemoveLast();
					return;
				}
				
				GameObject box = ObjectManager.Instance.GetFriendBox();
				
				if( box == null )
				{
					m_friends.RemoveLast();
					return;
				}
				
				box.GetComponent<IngameFriendBox>().SetFriend(info);
				
				m_friends.RemoveLast();
			}
		}
	}
	
	private void CreatPlayer()
	{
		if( m_isEvent )
	    {
	        // Event characters always play at level 10, whatever the user owns.
	        m_userCharacter = PlayerCharacterManager.Instance.GetEventCharacter(m_eventCharacterID);

			m_userCharacter.SetLevel( 10 );
				
			m_player = PlayerCharacterManager.Instance.CreatePlayer(m_userCharacter);
	    }
	    else
	    {
	        m_userCharacter = PlayerCharacterManager.Instance.m_selectCharacter;

			
			// Normal runs use the selected character at the level the server reports for that
			// character type.
			m_userCharacter.SetLevel( ApplicationManager.Instance.m_gameNetClient.m_characters.GetCharInfo( (short)m_userCharacter.m_characterType ).m_level );
			m_player = PlayerCharacterManager.Instance.CreatePlayer(m_userCharacter);

	    }
	}
	
	private void CreatPet()
	{
		m_userPet = PetCharacterManager.Instance.m_selectCharacter;

		m_pet = PetCharacterManager.Instance.CreatePet(m_userPet).GetComponent<Pet>();
		// The main pet is the first one added, so it becomes the head of the follow chain.
		AddPet(m_pet.gameObject);
		
		m_userPet.Init( m_userPet.m_level );		
	}
	
	public void InitRelyPlayer()
	{
		// Relay data is loaded only outside event and tutorial runs. Otherwise m_relayRunInfo
		// stays as it was, and ChangePlayer returns early while it is null.
		if( m_isEvent )
		{
			return;
		}
		
		if( m_isTutorial ) 
		{
			return;
		}
		
		m_relayRunInfo = ApplicationManager.Instance.m_gameNetClient.m_relayRunInfo;
	}
	
	public void OnTriggerResurrectionEffect() // 부활 이펙트 중간에 일어나는 효과
	{
		// Relay swaps in the relay character. Resurrection uses the first ready reviver. Both fade
		// the background back in except on boss maps.
		switch( m_currentResurrectionType )
		{
		case ResurrectionType.Relay: // 릴레이
			
			ChangePlayer();
			
			if( MapManager.Instance.m_currantMapType !=  MapManager.MapType.Boss )
			{
				OnBackgroundFadeIn();
			}
			
			// Clearing the relay info makes a relay usable once per run, since ChangePlayer then
			// returns immediately.
			m_relayRunInfo = null;
			break;
			
		case ResurrectionType.Resurrection: // 수호천사
			foreach( Reviver reviver in m_reviverList )
			{
				if( reviver.IsReviver() )
				{
					Player.Instance.OnReviver(reviver);
					// The method returns right after removing the reviver, so the foreach never
					// continues over the changed list.
					m_reviverList.Remove( reviver );
					
					if( MapManager.Instance.m_currantMapType !=  MapManager.MapType.Boss )
					{
						OnBackgroundFadeIn();
					}
					
					return;
				}
			}
			
			// With no ready reviver, the death flow runs again through OnDead.
			OnDead(); // 못부활시킨다
			
			break;
		}
	}
	
	/// <summary>
	/// Hides the relay dialog and starts the resurrection effect in relay mode.
	/// </summary>
	public void OnUseRely()
	{
		m_currentResurrectionType = ResurrectionType.Relay;
		m_relyDialog.SetActive(false);
		
		m_resurrectionEffect.SetActive(true);
	}
	
	public void OnReviver()
	{
		m_currentResurrectionType = ResurrectionType.Resurrection;
		
		m_resurrectionEffect.SetActive(true);
	}
	
	private void InitBackground()
	{
		BackgroundManager.Instance.LoadAllBackground();
	}
	
	private void InitJewelry()
	{
		// The list is created even in tutorials, so the event hooks loop over an empty list
		// instead of a null one.
		m_jewelryList = new List<Jewelry>();
		
		if( m_isTutorial )
		{
			return;
		}
		
		foreach( Jewelry jew in JewelryManager.Instance.GetSlotList() )
		{
			m_jewelryList.Add( jew );
		}
		
		foreach( Jewelry jew in m_jewelryList )
		{
			jew.Init();
			
			// Each equipped jewelry is initialised, then shown on the bottom panel.
			PanelManager.Instance.GetGameObjectInHierachy("BottomPanel").GetComponent<BottomPanel>().AddJewelry( jew );
		}
	}
	
	/// <summary>
	/// The shop boost is used only in normal runs, not in tutorials or event runs.
	/// </summary>
	private void UseShopBoost()
	{
		if( m_isTutorial )
		{
			return;
		}
		if( m_isEvent )
		{
			return;
		}
		
		BoostManager.Instance.UseBoost( BoostData.UseType.Shop );
	}
	
	private void Update()
	{
	}
	
	///////////////////////////////
	/// 캐릭터 교체 등
	///////////////////////////////
	public void ChangePlayer()
	{
		// Does nothing without relay data. Otherwise it strips the outgoing character's ability
		// and the pet's special ability tied to it. It then builds the relay character at its
		// recorded level and hands it to the player.
		if( m_relayRunInfo ==null )
		{
			return;
		}
		
		m_userCharacter.OnRemoveAbility();
		m_userPet.RemoveSpecialAbility( m_userCharacter );
		
		CharacterInfo info = m_relayRunInfo.m_characterInfo;
		
		PlayerCharacter character = PlayerCharacterManager.Instance.GetCharacter( info.m_characterData.m_character);
		character.SetLevel( info.m_level );
		
		// The new character's stamina fraction is 0.3 plus the outgoing character's
		// m_addRelyStaminaPercent. For example, 0.3 plus 0.3 gives 0.6.
		m_player.ChangePlayer(character, 0.3f + m_userCharacter.m_addRelyStaminaPercent );
		m_userCharacter = character;
	}
	
	///////////////////////////
	/// GAME INFO 
	///////////////////////////
	public void OnAddScore( long score)
	{
		// The else-if chain fires at most one milestone per call. Going from 400000 to 1100000 in
		// one call reports only the 500000 mission.
		long preScore = m_gameScore.m_value;
		m_gameScore += score;
		
		if( preScore < 500000 && m_gameScore >= 500000 )
		{
			MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_POINT_500000 );
		}
		else if( preScore < 1000000 && m_gameScore >= 1000000 )
		{
			MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_POINT_1000000 );
		}
		else if( preScore < 1500000 && m_gameScore >= 1500000 )
		{
			MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_POINT_1500000 );
		}
		else if( preScore < 2000000 && m_gameScore >= 2000000 )
		{
			MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_POINT_2000000 );
		}
		
		MakeFriendImage();
	}
	
	public void OnAddCoin(long coin, MEat mEat = null )
	{
		// Only calls with a non-null mEat are counted. The equality checks mean each coin mission
		// fires once, when the count lands on exactly 500, 800 or 1500. The coin amount is added
		// in every case.
		if( mEat != null )
		{
			m_takeCoinCount ++;
			
			if( m_takeCoinCount == 500 )
			{
				MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_COIN_500 );
			}
			else if( m_takeCoinCount == 800 )
			{
				MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_COIN_800 );
			}
			else if( m_takeCoinCount == 1500 )
			{
				MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_TAKE_COIN_1500 );
			}
		}
		
		m_gameCoin += coin;
	}
	
	public void OnAddDistance( float distance)
	{
		float preDistance = m_gameDistance;
		
		m_gameDistance += distance;
		
		// Distance is divided by 100 before the checks, so the milestones sit at raw values of
		// 50000 and 150000. As with score, only one milestone can fire per call.
		if( preDistance / 100.0f < 500.0f && m_gameDistance / 100.0f >= 500.0f )
		{
			MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_RUN_DISTANCE_500 );
		}
		else if( preDistance / 100.0f < 1500.0f && m_gameDistance / 100.0f >= 1500.0f )
		{
			MissionManager.Instance.RequestMissionAction( MissionData.Condition.ONE_GAME_RUN_DISTANCE_1500 );
		}
		
	}
	
	private void ChangeSceneDelegate()
	{
		PanelManager.Instance.ShowDialog( "TestGameDialog").GetComponent<TestGameDialog>().SetTestCharacter( m_userCharacter.m_characterInfo.m_characterData.m_character , 1);
	}
	
	private void EventCharacterBuy()
	{
		PlayerCharacterManager.Instance.RequestCharacterBuy(m_eventCharacterID);
	}
	
	///////////////////////////
	/// GAME FLOW 
	///////////////////////////
	public void EnterResultScene()
	{
		// Stops this component's coroutines, such as FastBoost, fever and RunningManBoost, before
		// leaving. Event runs go back to the lobby without saving and show the test dialog through
		// ChangeSceneDelegate.
		StopAllCoroutines();
		
		if( m_isEvent )
		{
			ApplicationManager.Instance.ChangeScene( ApplicationManager.SceneType.Lobby , ChangeSceneDelegate);
			
			return;
		}
		
		SaveGameData();
		
		if( MapManager.Instance.m_currantMapType == MapManager.MapType.Boss )
		{
			 // Logs the stage offset with O when dying on a boss map and with X otherwise.
			 ADBrixManager.Instance.BrixEvent( ADBrixManager.MethodName.retention ,  "die_point" , MapManager.Instance.m_stageOffset + "_" + "O");
		}
		else
		{
			ADBrixManager.Instance.BrixEvent( ADBrixManager.MethodName.retention ,  "die_point" , MapManager.Instance.m_stageOffset + "_" + "X");
		}
		
		if( m_isEvent == false && m_isTutorial == false )
		{
		     EveryplayManager.Instance.StopRecording();
		}
		
		ApplicationManager.Instance.ChangeScene( ApplicationManager.SceneType.GameResult, null);
	}
	
	private void SaveGameData()
	{
		// Both values are checked first. Either failure reports zero distance, score, coin and
		// EXP, with the cash flag false.
		m_gameScore.CheckHack();
		m_gameCoin.CheckHack();

		if( !m_gameScore.IsNonHacking() || !m_gameCoin.IsNonHacking() )
		{
			 ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus(0 , 0 , 0 , 0 ,false);
		}
		else
		{
			long score = m_gameScore.m_value;
			long coin = m_gameCoin.m_value;
			
			long originEXP = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.CalcurateExperience( GetTotalGamePlayTime() );
			long getEXP = originEXP + (long)(  originEXP * m_takePersentEXP );
			
			// For example, score 10000 with a score fraction of 0.1 and a point bonus of 0.05
			// gives 11500. EXP comes from the paused-adjusted play time.
			long getGameScore = (long)(score + score * ( m_takePersentScore + ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetPointBonus() ) );
			long getCoin = coin + (long)(coin * m_takePersentCoin);
			
			// Distance is reported divided by 100 and truncated to an int.
			ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus( (int)(m_gameDistance /100), getGameScore , getCoin , getEXP ,m_isTakeCash);
		}
	}
	
	public void OnDead()
	{
		// Revivers come first, then a relay if the dialog offers one of any type, and only then
		// the result scene.
		foreach( Reviver reviver in m_reviverList )
		{
			if( reviver.IsReviver() )
			{
				OnReviver();
				return;
			}
		}
		
		if( m_relyDialog.GetComponent<RelyDialog>().GetRelayType() != RelyDialog.RelayType.NONE )
		{
			ShowRelyDialog();
		}
		else
		{
			EnterResultScene();
		}

	}
	
	/// <summary>
	/// Waits up to 3 seconds while the character stays dead. A revival sets waitTime to 0 so the
	/// loop ends after one more frame. The result scene is entered only if the character is still
	/// dead.
	/// </summary>
	IEnumerator RunningManBoost()
	{
		float waitTime = 3.0f;
		do
		{
			waitTime -= Time.deltaTime;
			
			if( Player.Instance.m_playerCharacter.IsDead() == false)
			{
				waitTime = 0;
			}
			
			yield return null;
		}
		while( waitTime > 0);
		
		if( Player.Instance.m_playerCharacter.IsDead() == true )
		{
			EnterResultScene();
		}
	}

	public void OnPause()
	{
		if( m_isEvent )
		{
			return;
		}
		// Event runs do nothing here. Other runs pause recording outside tutorials, save the
		// current results and send a pause report.
		if(m_isEvent == false && m_isTutorial == false )
		{
			EveryplayManager.Instance.PauseRecording();
		}
		SaveGameData();
		
		ApplicationManager.Instance.m_playerInfoEx.SendPauseOnPlay();
	}
	
	IEnumerator EffectEnterFever()
	{
		SoundManager.Instance.PlaySound("fever_enter");
		
		// The time scale is captured before slowing to 0.6 so it can be restored after the
		// fade-out. WaitForSeconds uses scaled time, so the waits stretch while slowed.
		float before = Time.timeScale;
		TimeManager.Instance.ForceChangeStartTimeScale(0.6f);
		
		
		m_feverEffect.Stop();
		m_feverEffect.Play();
		
		yield return new WaitForSeconds(0.15f);
		
		yield return StartCoroutine( MapManager.Instance.FadeOut(0.8f) );
		
		TimeManager.Instance.ForceChangeEndTimeScale(before);
		
		yield return StartCoroutine( MapManager.Instance.FadeIn(0.4f) );
	}
	
	public void OnEndFever()
	{
		m_userCharacter.OnEndFever ();
		m_pet.OnEndFever ();
	}
	
	public void OnEnterFever()
	{
		StartCoroutine( EffectEnterFever());
		MissionManager.Instance.RequestMissionAction( MissionData.Condition.ENTER_FEVER );

		m_userCharacter.OnEnterFever ();
		m_pet.OnEnterFever ();
	}
	
	public void AddReviver( Reviver reviver)
	{
		m_reviverList.Add( reviver );
	}
	
	public void OnFastBoost()
	{
		// Started by name, which lets Unity stop it by the same name. StopAllCoroutines in
		// EnterResultScene also ends it.
		StartCoroutine("FastBoost");
	}
	
	IEnumerator FastBoost()
	{
        TimeManager.Instance.OnFastBoost();
		
		// The duration scales with the fast-boost time scale. A scale of 1.5 gives 7.5 seconds of
		// speed and magnet, followed by normal time and 3 seconds of avoid.
		float time = 5.0f * TimeManager.Instance.GetFastBoostTImeScale();
		
		Player.Instance.OnFast( time );
		Player.Instance.OnMagnet( time );
		
		
		yield return new WaitForSeconds( time );
		
		TimeManager.Instance.OnNoraml();
		Player.Instance.OnAvoid(3.0f);
	}
	
	public void ShowPauseDialog()
	{
		m_pauseDialog.SetActive(true);
	}
	
	public void ShowRelyDialog()
	{
		m_relyDialog.SetActive(true);
	}
	
	public void OnResume()
	{
		if(m_isEvent == false && m_isTutorial == false )
		{
			EveryplayManager.Instance.ResumeRecording();
		}

	}
	
	/// <summary>
	/// This adds to the total, so every pause is taken off the play time.
	/// </summary>
	public void AddPauseTime( TimeSpan pauseTime)
	{
		// Each pause is truncated to whole seconds before being added.
		m_totalPuaseTime += (int)pauseTime.TotalSeconds;
	}
	
	public int GetTotalGamePlayTime()
	{
		TimeSpan span = DateTime.Now -m_startTime;
	
		// For example, starting 300 seconds ago with pauses of 20.7 and 10.4 seconds gives 300 -
		// (20 + 10) = 270.
		return (int)span.TotalSeconds - m_totalPuaseTime;
	}

	public void ResetGamePlayTime()
	{
		m_startTime = DateTime.Now;
		m_totalPuaseTime = 0;
	}
	
	public void ShowMapTitle( string title )
	{
		m_alarmToast.SetMapTitle( title );
	}
	
	public void ShowBossWarning( )
	{
		m_alarmToast.SetBossWarning();
	}
}
