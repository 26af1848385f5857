/*
 * Keeps the game's pet roster and sorts it for the pet dialogs. Instance finds or creates one
 * component. On Awake it loads the base prefab and then runs ReloadPet. ReloadPet rebuilds all pet
 * objects from the net client's pet data, then splits them into the selected pet, owned pets,
 * mixable pets and limited-sale pets. The mix, gamble, buy and level-up requests first check the
 * player's coin or cash through PopupDialogManager, then send a request to the net client. Each
 * request's callback reloads the lists and, except level-up, repaints the three pet dialogs.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class PetCharacterManager : MonoBehaviour
{
	/// <summary>
	/// This is the activated pet whose id matches the player's current pet, or null. It is kept out
	/// of m_haveList.
	/// </summary>
	public PetCharacter m_selectCharacter { get; private set;}
	public List<PetCharacter> m_haveList { get; private set; }
	public List<PetCharacter> m_limitedSaleList { get; private set; }
	public List<PetCharacter> m_canMixList { get; private set; }
	public List<PetCharacter> m_characterList { get; private set; }
	/// <summary>
	/// Counts pets that are enabled or activated, so it can be larger than the number owned.
	/// </summary>
	public int m_totalCount;
	
	static PetCharacterManager m_instance;
	public static PetCharacterManager Instance
	{
		get
		{
			// Uses the component already in the scene if there is one; otherwise it makes a new
			// GameObject that holds one.
			if (m_instance == null) 
			{
				m_instance = FindObjectOfType (typeof(PetCharacterManager)) as PetCharacterManager;
				if(m_instance == null)
				{
					m_instance = new GameObject("PetCharacterManager", typeof(PetCharacterManager)).GetComponent<PetCharacterManager>();
				}
			}
			return m_instance;
		}
	}
		
	GameObject m_petBasePrefab;
	int chIndex;
	
	void Awake()
	{
		AddDictionary();
		ReloadPet();	
	}
	void Start()
	{
				
	}

	public void ReloadPet()
	{
		ApplicationManager.Instance.ShowDebug("ReloadPet");
		
		// Order matters: the list rebuild walks m_characterList, which this call has just
		// replaced.
		LoadAllPetCharacter ();
		ReloadPetCharacterList ();
		
		
	}
	/// <summary>
	/// After the loop, if no selection was found but pets are owned, a random owned pet is
	/// selected. RequestSelectPet writes that id to the player info and reloads again, and this
	/// time the id matches.
	/// </summary>
	void ReloadPetCharacterList()
	{
		// New list objects are made on every reload, so any reference to an old list keeps the old
		// contents.
		m_haveList = new List<PetCharacter>();
		m_limitedSaleList = new List<PetCharacter>();
		m_canMixList = new List<PetCharacter>();
		m_selectCharacter = null;
		m_totalCount = 0;
		
		foreach(PetCharacter character in m_characterList)
		{
			// 2014.04.15 : 펫 경우엔 리밋/친구 펫이여도 진화가 완료되었거나 펫 레벨이 활성<가능성 있는> 펫이면 사용할 수 있는 것으로 보야서 추가한 카운트
			if (character.m_petInfo.m_petData.m_enable || character.m_petInfo.m_activate)
			{
				m_totalCount ++;
			}
			
			if(character.m_petInfo.m_activate)
			{
				// Mix Check
				if( character.m_petInfo.IsMaxLevel() && !character.m_petInfo.m_petData.IsMaxGrade() )
				{
					// A pet can be mixed only when it is at max level but not yet at max grade.
					m_canMixList.Add( character );
				}
				
				if(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_pet == character.m_petInfo.m_petData.m_pet)
				{
					m_selectCharacter = character;
				}
				else
				{
					m_haveList.Add( character );
				}
			}
			else
			{
				// Pets not yet activated are listed for sale only if flagged as limited and their
				// sale time is still later than the local clock.
				Server.PetData petData = character.m_petInfo.m_petData;
				if(petData.m_limitedSale && petData.m_limitedSaleDateTime > System.DateTime.Now)
				{
					m_limitedSaleList.Add( character );
				}
			}
		}
		
		// 2014.04.15 : 펫 인디케이터 표시용으로 해제하지 않은 펫이 없을 경우 (캐릭터가 게임의 첫 시작 펫때문에) 무작위 펫으로 교체
		if (m_selectCharacter == null && m_haveList.Count > 0)
			RequestSelectPet( m_haveList[Random.Range(0, m_haveList.Count)].m_petInfo.m_petData.m_pet );
	}
	
	/// <summary>
	/// Every reload makes new PetCharacter objects, so a character taken before the last ReloadPet
	/// is a different object from the current ones.
	/// </summary>
	public bool isSelected(PetCharacter character)
	{
		if(m_selectCharacter == character)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Linear search by pet id; returns null when no pet has that id.
	/// </summary>
	public PetCharacter GetCharacter(short petID)
	{
		foreach(PetCharacter character in m_characterList)
		{
			if(character.m_petInfo.m_petData.m_pet == petID)
			{
				return character;
			}
		}
		return null;
	}
	
	public void AddDictionary()
	{
		m_petBasePrefab = (GameObject)Resources.Load(string.Format("Pet/PetCharacterBasePrefab"));
	}
	
	/// <summary>
	/// Counts all activated pets, including the selected one, which m_haveList leaves out. With
	/// three activated pets and one selected, this returns 3 while m_haveList.Count is 2.
	/// </summary>
	public int GetHaveCount()
	{
		int count = 0;
		foreach(PetCharacter character in m_characterList)
		{
			if(character.m_petInfo.m_activate)
			{
				count++;
			}
		}
		return count;
	}
	
	public int GetTotalCount()
	{
		return m_totalCount;
	}
	
	/// <summary>
	/// Makes 21 new character objects, then attaches to each the server info found by its m_type
	/// cast to short.
	/// </summary>
	public void LoadAllPetCharacter()
	{
		m_characterList = new List<PetCharacter>();
		m_characterList.Add(new Pet0());
		m_characterList.Add(new Pet1());
		m_characterList.Add(new Pet2());
		m_characterList.Add(new Pet3());
		m_characterList.Add(new Pet4());
		m_characterList.Add(new Pet5());
		m_characterList.Add(new Pet6());
		m_characterList.Add(new Pet7());
		m_characterList.Add(new Pet8());
		m_characterList.Add(new Pet9());
		m_characterList.Add(new Pet10());
		m_characterList.Add(new Pet11());
		m_characterList.Add(new Pet12());
		m_characterList.Add(new Pet13());
		m_characterList.Add(new Pet14());
		m_characterList.Add(new Pet15());
		m_characterList.Add(new Pet16());
		m_characterList.Add(new Pet17());
		m_characterList.Add(new Pet18());
		m_characterList.Add(new Pet19());
		m_characterList.Add(new Pet20());
		

		
		foreach(PetCharacter character in m_characterList)
		{
			character.SetInfo(ApplicationManager.Instance.m_gameNetClient.m_pets.GetPetInfo((short)character.m_type) );
		}
	}
	
	/// <summary>
	/// Clones the base prefab and swaps in the animation library named after the pet's type. A type
	/// that prints as Pet3 loads Pet/Ani/Pet3Animation.
	/// </summary>
	public GameObject CreatePet(PetCharacter petCharacter)
	{
		string myName = petCharacter.GetName();
		GameObject go = (GameObject)Instantiate(m_petBasePrefab);
		go.GetComponent<tk2dAnimatedSprite>().anim=((GameObject)Resources.Load("Pet/Ani/"+petCharacter.m_type.ToString()+"Animation")).GetComponent<tk2dSpriteAnimation>();
		go.GetComponent<Pet>().ChangePet(petCharacter);
		go.name = myName;
		return go;
	}
	public tk2dSpriteAnimation GetAnim(PetCharacter character)
	{
		return ((GameObject)Resources.Load("Pet/Ani/"+character.m_type.ToString()+"Animation")).GetComponent<tk2dSpriteAnimation>();
	}
	
	public byte m_lastMixType { get; set; }
	/// <summary>
	/// Type 0 pays with coin and 1 with cash. The price comes from the left pet only. Any other
	/// type is logged and dropped, and m_lastMixType stays unchanged.
	/// </summary>
	public void RequestMix(byte type, short leftID, short rightID)
	{
		
		// 선택한 펫 믹스(합성) 비용 체크
		if ( type == 0)
		{
			if(!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin, GetMixCost(ShopInfo.ShopType.coin, leftID)))
			{
				return;
			}
		}
		else if ( type == 1 )
		{
			if(!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash, GetMixCost(ShopInfo.ShopType.cash, leftID)))
			{
				return;
			}
		}
		else
		{
			ApplicationManager.Instance.ShowDebug("정의되지 않은 펫입니다.");
			return;
		}
		
		m_lastMixType = type;
		
		ApplicationManager.Instance.m_gameNetClient.RequestPetMix(new GameNetClient.RequestInfo(MixRequestDelegate,true, true), type, leftID, rightID);
	}
	
	public byte m_lastGambleType { get; set; }
	/// <summary>
	/// Setting checkSkip skips the currency check. isRetry changes only the cash price and is
	/// passed on to the server request.
	/// </summary>
	public void RequestPetGamble(byte gambleType, bool checkSkip = false, bool isRetry = false)
	{
		
		
		if (!checkSkip) {
			if (gambleType == 0) {
				if (!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin, GetGambleCost (ShopInfo.ShopType.coin, isRetry))) {
					return;
				}
			} else if (gambleType == 1) {
				if (!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash, GetGambleCost(ShopInfo.ShopType.cash,isRetry))) {
					return;
				}
			} else {
				ApplicationManager.Instance.ShowDebug("정의되지 버튼입니다.");
				return;
			}
		}
		
		m_lastGambleType = gambleType;
		
		ApplicationManager.Instance.m_gameNetClient.RequestPetGamble(new GameNetClient.RequestInfo(
			GambleRequestDelegate,true, true), gambleType,isRetry);
	}
	
	/// <summary>
	/// Any stored value other than 1 maps to Pet0.
	/// </summary>
	public GambleResultDialog.GambleType GetLastGambleType()
	{
		switch( m_lastGambleType )
		{
		case 0:
			return GambleResultDialog.GambleType.Pet0;
		case 1:
			return GambleResultDialog.GambleType.Pet1;
		}
		return GambleResultDialog.GambleType.Pet0;
	}
	
	/// <summary>
	/// Writes the new pet id locally and runs the select callback at once with Success, without
	/// waiting for a server reply.
	/// </summary>
	public void RequestSelectPet(short petID)
	{
		
		ApplicationManager.Instance.m_gameNetClient.RequestPetSelect(petID);
		ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_pet = petID;
		
		// 로컬에서 처리--
		SelectRequestDelegate(NetErrorDefine.Success);
	}
	
	public void RequestPetLimitedtBuy(short petID)
	{
		
		if(!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.cash, GetBuyCost(petID)))
		{
			return;
		}
		
		// The id is kept until the confirm dialog calls BuyPet, so a second buy request before
		// confirming replaces it.
		m_buyPetID = petID;
		
		ModalDialogInfo modalInfo = new ModalDialogInfo(LocalizationManager.Instance.GetText("정말 구매할까요?"), BuyPet, null, ModalDialogInfo.ButtonType.NORMAL);
		PopupDialogManager.Instance.AddModalDialog(modalInfo);
	}
	
	
	short m_buyPetID;
	private void BuyPet()
	{
		ApplicationManager.Instance.m_gameNetClient.RequestPetLimitedBuy(new GameNetClient.RequestInfo(
			BuyRequestDelegate,true, true), m_buyPetID);
	}
	
	
	public void RequestPetLevelUp(short petID)
	{
		
		if(!PopupDialogManager.Instance.CheckEnoughProperty(ShopInfo.ShopType.coin, GetLevelUpCost(petID)))
		{
			return;
		}
		
		ApplicationManager.Instance.m_gameNetClient.RequestPetLevelUp(new GameNetClient.RequestInfo(
			LevelUpRequestDelegate,true, true), petID);
	}
	
	
	// RequestDelegates
	private void RequestDelegate(NetErrorDefine netErrorDefine)
	{
		// The error code is not read; the pet data reloads whatever the result.
		Instance.ReloadPet();
	}
	
	public void AllRepaint()
	{
		PetDialog.Instance.Repaint();
		PetShopDialog.Instance.Repaint();
		PetMixDialog.Instance.Repaint();
	}
	
	private void GambleRequestDelegate(NetErrorDefine netErrorDefine)
	{
		RequestDelegate(netErrorDefine);
		ApplicationManager.Instance.ShowDebug("GambleRequestDelegate");
		
		AllRepaint();
	}
	
	private void SelectRequestDelegate(NetErrorDefine netErrorDefine)
	{
		RequestDelegate(netErrorDefine);
		ApplicationManager.Instance.ShowDebug("SelectRequestDelegate");
		
		AllRepaint();
	}
	
	private void MixRequestDelegate(NetErrorDefine netErrorDefine)
	{
		RequestDelegate(netErrorDefine);
		ApplicationManager.Instance.ShowDebug("MixRequestDelegate");
		
		AllRepaint();
	}
	
	private void BuyRequestDelegate(NetErrorDefine netErrorDefine)
	{
		RequestDelegate(netErrorDefine);
		ApplicationManager.Instance.ShowDebug("BuyRequestDelegate");
		
		AllRepaint();
	}
	
	/// <summary>
	/// Unlike the other callbacks, this one reloads but does not repaint the dialogs.
	/// </summary>
	private void LevelUpRequestDelegate(NetErrorDefine netErrorDefine)
	{
		RequestDelegate(netErrorDefine);
		ApplicationManager.Instance.ShowDebug("LevelUpRequestDelegate");
	}
	
	// 게임 코드 프로토콜에 없는 부수적인 코드--
	
	public int GetLevelUpCost(short characterID)
	{
		return GetCharacter(characterID).m_petInfo.GetCoinForLevelUp();
	}
	
	public int GetBuyCost(short characterID)
	{
		return GetCharacter(characterID).m_petInfo.m_petData.m_limitedSaleCashPrice;
	}
	
	/// <summary>
	/// Returns -1 for any shop type other than cash or coin.
	/// </summary>
	public int GetMixCost(ShopInfo.ShopType type, short characterID)
	{
		switch( type )
		{
		case ShopInfo.ShopType.cash:
			return GetCharacter(characterID).m_petInfo.GetCashForMix();
		case ShopInfo.ShopType.coin:
			return GetCharacter(characterID).m_petInfo.GetCoinForMix();
		}
		return -1;
	}
	
	/// <summary>
	/// The coin price does not depend on isRetry.
	/// </summary>
	public int GetGambleCost(ShopInfo.ShopType type, bool isRetry = false)
	{
		switch( type )
		{
		case ShopInfo.ShopType.cash:
			return Server.PetsData.GetGambleCashCost (isRetry);
		case ShopInfo.ShopType.coin:
			return Server.PetsData.GetGambleCoinCost ();
		}
		return -1;
	}
}
