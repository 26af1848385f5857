/*
 * Plays an animated reveal for pet, jewelry or present boxes and then shows the prize in modal
 * dialogs. A caller stores the result with one of the SetGambleResult overloads and then calls
 * StartShow, which toggles the object so OnEnable runs Init. Init plays a box sound, resets the
 * lights, picks the box clip from m_gambleType and starts the Gamble coroutine. The coroutine
 * times the light animations and ends in ShowResultPopup, which dispatches on m_gambleType to the
 * pet, jewelry or present handler. Those handlers clear the stored prize once shown, and their
 * dialogs end through EndGambleResult or, in the cash variants, offer a retry.
 */
using UnityEngine;
using System.Collections;

public class GambleResultDialog : MonoBehaviour {

	/// <summary>
	/// Values index m_spriteList in the same order, so both must stay aligned; the 1 variants of
	/// pets and jewelry take the cash path in ShowResultPopup.
	/// </summary>
	public enum GambleType : int
	{
		Pet0 = 0,
		Pet1,
		Jewelry0,
		Jewelry1,
		Present0,
		Present1
	};
	
	public GameObject m_light;
	public GameObject m_roundLight;
	public GameObject m_centerLight;
	public GameObject m_pet;
	
	private Server.PresentInfo m_presentInfo;
	private PetCharacter m_petCharacter;
	private Jewelry m_jewelry;
	private Boost m_boost;
	
	/// <summary>
	/// Value passed to the gamble request on retry: taken from a gamble present, or set to 1 in the
	/// cash paths.
	/// </summary>
	private byte m_againGambleValue;
	private bool m_isLevelUp;
	/// <summary>
	/// Coin bonus shown before the prize in cash gambles; zero means no coin dialog.
	/// </summary>
	private long m_coin;
	
	public GambleType m_gambleType { get; set; }
	
	/// <summary>
	/// Clip names looked up by (int)m_gambleType in Init.
	/// </summary>
	private string[] m_spriteList = new string[] {"gamble_pet0","gamble_pet1","gamble_jewelry0","gamble_jewelry1","gamble_present0","gamble_present1"};
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable() 
	{
		Init();	
	}
	/// <summary>
	/// Because coroutines stop here, the toggle in StartShow aborts any sequence still running
	/// before OnEnable starts a new one.
	/// </summary>
	void OnDisable() {
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Present box overload: Boost, JewelryGamble and PetGamble results are unpacked, and a failed
	/// unpack sets m_presentInfo to null so the present handler shows an error dialog instead.
	/// Other types are kept as given.
	/// </summary>
	public void SetGambleResult(GambleType type, Server.PresentInfo info)
	{
		m_gambleType = type;
		m_presentInfo = info;
		switch (info.m_type) {
			case Server.PresentInfo.Type.Boost:
				short boostType = -1;
				short boostPeriod = 0;
				if(!info.GetBoost(out boostType, out boostPeriod))
					m_presentInfo = null;
				else
				{
					m_boost = BoostManager.Instance.GetBoost(boostType);
				}
				break;
			case Server.PresentInfo.Type.JewelryGamble :
				short jewelryGambleValue = -1;
				if(!info.GetJewelryGamble(out jewelryGambleValue))
					m_presentInfo = null;
				else
				{
					// The short is narrowed to a byte and kept for RetryJewelryGamble.
					m_againGambleValue = (byte)jewelryGambleValue;
				}
				break;
			case Server.PresentInfo.Type.PetGamble :
				short petGambleValue = -1;
				if(!info.GetPetGamble(out petGambleValue))
					m_presentInfo = null;
				else
				{
					m_againGambleValue = (byte)petGambleValue;
				}
				break;
			//gambleDialog에서는 쓰이지 않는것들
			case Server.PresentInfo.Type.PresentPoint :
			case Server.PresentInfo.Type.Cash :
			case Server.PresentInfo.Type.Coin :
				break;
		}
	}
	
	/// <summary>
	/// Deactivating then activating forces OnEnable, and with it Init, to run even when the object
	/// is already active.
	/// </summary>
	public void StartShow()
	{
		gameObject.SetActive(false);
		gameObject.SetActive(true);	
	}
	
	public void SetGambleResult(GambleType type, Jewelry jewelry, bool isLevelup, long coin)
	{
		m_isLevelUp = isLevelup;
		m_coin = coin;
		m_gambleType = type;
		m_jewelry = jewelry;
	}
	
	/// <summary>
	/// Also asks the pet manager to select the won pet at once, so character must not be null here.
	/// </summary>
	public void SetGambleResult(GambleType type, PetCharacter character, bool isLevelup, long coin)
	{
		m_isLevelUp = isLevelup;
		m_coin = coin;
		m_gambleType = type;
		m_petCharacter = character;
		
		PetCharacterManager.Instance.RequestSelectPet(m_petCharacter.m_petInfo.m_petData.m_pet);
	}
	
	/// <summary>
	/// Coin-only overload; m_presentInfo keeps whatever value it had.
	/// </summary>
	public void SetGambleResult(GambleType type, long coin)
	{
		m_gambleType = type;	
		m_coin = coin;
	}
	
	void Init()
	{
		// Both variants of each kind play the same box sound.
		switch (m_gambleType) {
			case GambleType.Pet0:
				SoundManager.Instance.PlaySound("pet_box");
				break;
			case GambleType.Pet1:
				SoundManager.Instance.PlaySound("pet_box");
				break;
			case GambleType.Jewelry0:
				SoundManager.Instance.PlaySound("jewelry_box");
				break;
			case GambleType.Jewelry1:
				SoundManager.Instance.PlaySound("jewelry_box");
				break;
			case GambleType.Present0:
				SoundManager.Instance.PlaySound("point_box");
				break;
			case GambleType.Present1:
				SoundManager.Instance.PlaySound("point_box");
				break;
		}

		m_light.SetActive(false);
		// The light starts at z -0.01; Gamble later moves it to -0.1 before the center light
		// appears.
		m_light.transform.localPosition = new Vector3(m_light.transform.localPosition.x,m_light.transform.localPosition.y,-0.01f);
		m_roundLight.SetActive(false);
		m_centerLight.SetActive(false);
		m_pet.SetActive(true);		
		tk2dAnimatedSprite anim = m_pet.GetComponent<tk2dAnimatedSprite>();
		// Selects the box clip, shows its first frame and stops it, so the box stays still until
		// Gamble plays it.
		anim.clipId = anim.anim.GetClipIdByName(m_spriteList[(int)m_gambleType]);
		anim.PlayFromFrame(0);
		anim.Stop();
		StartCoroutine(Gamble());
	}
	
	private void ShowResultPopup()
	{
		// The same sound plays here whatever the gamble type.
		SoundManager.Instance.PlaySound("pet_box");
		
		switch (m_gambleType) {
			case GambleType.Pet0:
				OnResultPetGamble();
				break;
			case GambleType.Pet1:
				OnResultPetGamble(true);
				break;
			case GambleType.Jewelry0:
				OnResultJewelryGamble();
				break;
			case GambleType.Jewelry1:
				OnResultJewelryGamble(true);
				break;
			case GambleType.Present0:
				OnResultPresentGamble();
				break;
			case GambleType.Present1:
				OnResultPresentGamble();
				break;
		}
	}
	
	private void OnResultPresentGamble()
	{			
		// Null when the present overload could not unpack the result.
		if (m_presentInfo == null) 
		{
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(
			string.Format(LocalizationManager.Instance.GetText("결과값이 이상합니다.")), EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));

		}
		else
		{
			// Every type, default included, opens the same PRESENT dialog ending in
			// EndGambleResult; Coin and Cash first report the amount to TalkingData, and Boost
			// also clears m_boost.
			switch (m_presentInfo.m_type)
			{
			case Server.PresentInfo.Type.Boost :
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
				m_boost = null;
				break;
			case Server.PresentInfo.Type.JewelryGamble :
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
				break;
			case Server.PresentInfo.Type.PetGamble :
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
			break;
			case Server.PresentInfo.Type.Coin :
				TalkingDataManager.Instance.OnEventGetCoin ("PresentGamble", m_presentInfo.GetCoin());
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
				break;
			case Server.PresentInfo.Type.Cash :
				TalkingDataManager.Instance.OnReward ("PresentGamble", m_presentInfo.GetCash());
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
				break;
			case Server.PresentInfo.Type.Character :
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
				break;
			default:
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, m_presentInfo, false, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
				break;
			}
		}
	}
	
	private void OnResultJewelryGamble(bool isCash = false)
	{
		if (m_jewelry == null)
		{
		    PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(string.Format(LocalizationManager.Instance.GetText("결과값이 이상합니다.")), EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
		    return;
		}
		
		// Cash gamble: the jewelry dialog gets GAMBLE buttons, retrying with RetryJewelryGamble or
		// ending with EndGambleResult, and shows the cash gamble cost from JewelryManager.
		if(isCash)
		{
			// With a coin bonus, a coin dialog without callbacks is added before the jewelry
			// dialog; the bonus is reported and m_coin reset to zero.
			if(m_coin != 0)
			{
				m_againGambleValue = (int)1;
				Server.PresentInfo coinPresentInfo = new Server.PresentInfo();
				coinPresentInfo.SetCoin((int)m_coin);
				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, coinPresentInfo, false,null, null, ModalDialogInfo.ButtonType.OK_ONLY));
				Server.PresentInfo jewelryPresentInfo = new Server.PresentInfo();
				jewelryPresentInfo.SetJewelry(m_jewelry.m_jewelryInfo.m_jewelryData.m_jewelry,0);
				ModalDialogInfo jewelryDialog = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, jewelryPresentInfo, m_isLevelUp, 
				RetryJewelryGamble, EndGambleResult, ModalDialogInfo.ButtonType.GAMBLE, (int)JewelryManager.Instance.GetGambleCost(ShopInfo.ShopType.cash, true));
				PopupDialogManager.Instance.AddModalDialog(jewelryDialog);
				TalkingDataManager.Instance.OnEventGetCoin ("JewelryGamble", (int)m_coin);
				m_coin = 0;
				m_jewelry = null;
			}
			else
			{
				m_againGambleValue = (int)1;
				Server.PresentInfo jewelryPresentInfo = new Server.PresentInfo();
				jewelryPresentInfo.SetJewelry(m_jewelry.m_jewelryInfo.m_jewelryData.m_jewelry,0);
				ModalDialogInfo jewelryDialog = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, jewelryPresentInfo, m_isLevelUp, 
				RetryJewelryGamble, EndGambleResult, ModalDialogInfo.ButtonType.GAMBLE, (int)JewelryManager.Instance.GetGambleCost(ShopInfo.ShopType.cash, true));
				PopupDialogManager.Instance.AddModalDialog(jewelryDialog);
				m_jewelry = null;
			}
			
		}
		else
		{
			// Non-cash gamble: an OK-only dialog, and any coin value is not shown.
			Server.PresentInfo jewelryPresentInfo = new Server.PresentInfo();
			jewelryPresentInfo.SetJewelry(m_jewelry.m_jewelryInfo.m_jewelryData.m_jewelry,0);
			ModalDialogInfo ModalDialog = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, jewelryPresentInfo, m_isLevelUp, 
			EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY);
			PopupDialogManager.Instance.AddModalDialog(ModalDialog);
			m_jewelry = null;
		}

	}
	
	private void OnResultPetGamble(bool isCash = false)
	{		
		// The pet path mirrors the jewelry path: a null pet shows the error dialog, cash adds
		// retry buttons priced by PetCharacterManager.
		if (m_petCharacter == null) 
		{
			PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(
			string.Format(LocalizationManager.Instance.GetText("결과값이 이상합니다.")), EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY));
			return;
		}
		
		if(isCash)
		{
			// The retry value is set once before the coin check, so both cash branches retry with
			// 1.
			m_againGambleValue = (int)1;
			if(m_coin != 0)
			{
				Server.PresentInfo coinPresentInfo = new Server.PresentInfo();
				coinPresentInfo.SetCoin((int)m_coin);

				PopupDialogManager.Instance.AddModalDialog(new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, coinPresentInfo, false, null, null, ModalDialogInfo.ButtonType.OK_ONLY));
				Server.PresentInfo pet = new Server.PresentInfo();
				pet.SetPet(m_petCharacter.m_petInfo.m_petData.m_pet,0);

				ModalDialogInfo petDialog = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, pet, m_isLevelUp, 
				RetryPetGamble, EndGambleResult, ModalDialogInfo.ButtonType.GAMBLE, (int)PetCharacterManager.Instance.GetGambleCost(ShopInfo.ShopType.cash, true));
				PopupDialogManager.Instance.AddModalDialog(petDialog);
				TalkingDataManager.Instance.OnEventGetCoin ("PetGamble", (int)m_coin);
				m_coin = 0;
				m_petCharacter = null;
			}
			else
			{
				Server.PresentInfo pet = new Server.PresentInfo();
				pet.SetPet(m_petCharacter.m_petInfo.m_petData.m_pet,0);
				
				ModalDialogInfo petDialog = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, pet, m_isLevelUp, 
				RetryPetGamble, EndGambleResult, ModalDialogInfo.ButtonType.GAMBLE, (int)PetCharacterManager.Instance.GetGambleCost(ShopInfo.ShopType.cash, true));
				PopupDialogManager.Instance.AddModalDialog(petDialog);
				m_petCharacter = null;
			}
		}
		else
		{
			Server.PresentInfo pet = new Server.PresentInfo();
			pet.SetPet(m_petCharacter.m_petInfo.m_petData.m_pet,0);
			ModalDialogInfo petDialog = new ModalDialogInfo(ModalDialogInfo.ModalDialogType.PRESENT, pet, m_isLevelUp, 
				EndGambleResult, null, ModalDialogInfo.ButtonType.OK_ONLY);
			PopupDialogManager.Instance.AddModalDialog(petDialog);
			m_petCharacter = null;
		}

	}
	
	/// <summary>
	/// Timed reveal: box animation, round light after 1.6 s, box clip after 1.2 s more, light burst
	/// 0.1 s later, center light after 1.2 s, and the result about 5.1 s after start.
	/// </summary>
	private IEnumerator Gamble()
	{
		m_pet.animation.Play();
		
		yield return new WaitForSeconds(1.6f);
		
		m_roundLight.SetActive(true);
		m_roundLight.animation.Play();
		
		yield return new WaitForSeconds(1.2f);

		// Starts the box sprite clip from time 0.
		m_pet.GetComponent<tk2dAnimatedSprite>().Play(0f);

	    yield return new WaitForSeconds(0.1f);
		
		SoundManager.Instance.PlaySound("ui_pet_incubator");
		m_light.SetActive(true);
		m_light.GetComponent<tk2dAnimatedSprite>().Play(0f);

		yield return new WaitForSeconds(1.2f);
		
		m_light.transform.localPosition = new Vector3(m_light.transform.localPosition.x,m_light.transform.localPosition.y,-0.1f);
		m_centerLight.SetActive(true);
		m_centerLight.animation.Play();

		yield return new WaitForSeconds(1f);
		
		// Hides the box and the round and main lights before the dialogs open; the center light
		// stays active.
		m_light.SetActive(false);
		m_roundLight.SetActive(false);
		m_pet.SetActive(false);
		ShowResultPopup();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Closes the gamble result through PanelManager and, if the lobby tutorial is active, lets it
	/// advance.
	/// </summary>
	private void EndGambleResult()
	{
		PanelManager.Instance.EndGamebleResult();
		if(LobbyTutorial.Instance!=null
		   && LobbyTutorial.Instance.gameObject.activeInHierarchy) {
			LobbyTutorial.Instance.OnEndDelegate();
		}
	}
	
	/// <summary>
	/// Both retries send m_againGambleValue with the flags false and true.
	/// </summary>
	private void RetryPetGamble()
	{
		PetCharacterManager.Instance.RequestPetGamble (m_againGambleValue,false,true);
	}
	
	private void RetryJewelryGamble()
	{
		JewelryManager.Instance.RequestJewelryGamble (m_againGambleValue,false,true);
	}
}
