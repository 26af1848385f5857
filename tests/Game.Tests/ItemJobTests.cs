/*
 * Drives the lobby's purchase and upgrade flows from end to end. Each test seeds the server's
 * account through Login and builds the inactive lobby objects the reply handlers look up by name.
 * It then sends GameNetClient requests through Request, which runs frames until the handler
 * reports a NetErrorDefine, and checks the client's copy of the account. Expected coin and cash
 * come from the client's own cost getters, read before the requests that change the levels and
 * items those costs depend on.
 */
extern alias GameServer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Server;
using UnityEngine;
using Xunit;
using Account = GameServer::Account;

/// <summary>
/// The lobby's item jobs (characters, nickname, pets, jewelry, upgrades, boosts): the GameNetClient
/// request each dialog makes, the stand-in's reply, the client's handler and its account after it.
/// </summary>
[Collection("Server")]
public class ItemJobTests
{
	readonly GameNetClient m_client;

	public ItemJobTests(ServerFixture server)
	{
		// Each test starts from a reset engine host, and the client is read from
		// ApplicationManager only after the reset.
		EngineHost.Reset();
		// Points the client's host preference at the loopback address before any request is made.
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
		m_client = ApplicationManager.Instance.m_gameNetClient;
	}

	// Logs in as a new signed-in player whose account the server holds as `setup` leaves it.
	static void Login(Action<Account> setup)
	{
		ServerCollection.Login(setup);
	}

	// Runs frames until the reply's handler has run; the result it read.
	NetErrorDefine Request(Action<GameNetClient.RequestInfo> send)
	{
		// The result stays null until the reply callback runs, so it also serves as the done flag
		// for RunUntil.
		NetErrorDefine? result = null;
		// The callback stores the error code the handler reports; every request here passes false
		// for both flags.
		send(new GameNetClient.RequestInfo(r => result = r, false, false));
		// If no reply arrives within RunUntil's limit of 10, the test fails here instead of
		// reading a null result.
		Assert.True(EngineHost.RunUntil(() => result != null, 10));
		return result.Value;
	}

	// The engine's part for a lobby object a handler looks up by name: an inactive child of "UI Root".
	static T Ui<T>(string name) where T : Component { return Ui(name).AddComponent<T>(); }

	static GameObject Ui(string name)
	{
		// The object is made inactive before it is parented, so the parent setter sees no change
		// in activeInHierarchy and reports no activation.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// The first call creates "UI Root"; later calls reuse the one GameObject.Find returns.
		go.transform.parent = (GameObject.Find("UI Root") ?? new GameObject("UI Root")).transform;
		return go;
	}

	// The pet dialogs a pet's change repaints.
	static void PetDialogs()
	{
		// The next line relies on PetDialog.Instance already naming the dialog added here.
		Ui<PetDialog>("PetDialog").m_petPanel = Ui<PetPanel>("PetPanel");
		PetDialog.Instance.m_petPanel.DragPanel = Ui<UIDraggablePanel2>("DragPanel");
		Ui<PetShopDialog>("PetShopDialog").m_countLabel = Ui<UILabel>("Count");
		Ui<PetMixDialog>("PetMixDialog");
	}

	// What a draw's result hides and shows.
	static void GambleResultScene()
	{
		Ui("LastBackground");
		Ui("LobbyMain");
		Ui("LobbyTop");
		Ui<GambleResultDialog>("GambleResultDialog");
	}

	[Fact]
	public void CharacterIsBoughtSelectedNamedAndLevelledUp()
	{
		// Character 2 is opened on the server account so it can be bought; 30000 coin covers the
		// price and one level up.
		Login(a => { a.m_playerInfo.m_coin = 30000; a.m_characters.GetCharInfo(2).Open(true); });
		// The lobby object a character reply's handler looks up by name.
		Ui<CharacterNameDialog>("CharacterNameDialog");
		CharacterInfo info = m_client.m_characters.GetCharInfo(2);
		// The discounted price and the cost of going from level 1 to 2 are read now, before the
		// buy and level-up change the character.
		long coin = 30000 - info.m_characterData.GetCoinCostApplyDiscount() - info.GetCoinForLevelUp();

		// A buy also activates the character and makes it the selected one.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestCharacterBuy(r, 2)));
		Assert.True(info.m_activate);
		Assert.Equal(2, m_client.m_playerInfo.m_character);
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestCharacterName(r, 2, "Kit")));
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestCharacterLevelUp(r, 2)));
		Assert.Equal("Kit", info.m_name);
		Assert.Equal(2, info.m_level);
		Assert.Equal(coin, m_client.m_playerInfo.m_coin);
	}

	// Pet 20 and jewel 20 are on limited sale for 30 cash each.
	[Fact]
	public void LimitedSaleItemsAreBoughtWithCash()
	{
		// 70 cash pays for two 30-cash items and leaves 10.
		Login(a => a.m_playerInfo.m_cash = 70);
		PetDialogs();

		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestPetLimitedBuy(r, 20)));
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestJewelryLimitedBuy(r, 20)));
		Assert.True(m_client.m_pets.GetPetInfo(20).m_activate);
		Assert.True(m_client.m_jewelrys.GetJewelryInfo(20).m_activate);
		Assert.Equal(10, m_client.m_playerInfo.m_cash);
	}

	[Fact]
	public void NicknameIsRegistered()
	{
		// An unchanged default account is enough to register a nickname.
		Login(a => { });

		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestNickname(r, "Runner")));
		Assert.Equal("Runner", m_client.m_playerInfo.m_nickname);
	}

	[Fact]
	public void PetIsHatchedSelectedLevelledUpAndMixed()
	{
		// Pets 0 and 1 (grade 1) at their top level, to be mixed.
		Login(a => { a.m_playerInfo.m_coin = 20000; a.m_pets.GetPetInfo(0).SetInfo(10, true, DateTime.Now); a.m_pets.GetPetInfo(1).SetInfo(10, true, DateTime.Now); });
		// Lobby objects the draw, level-up and mix handlers look up by name.
		GambleResultScene();
		PetDialogs();
		Ui<PetInfoDialog>("PetInfoDialog");
		Ui<PetMixResultItem>("PetMixResultItem");

		// Pets 0 and 1 sit at level 10, so after the draw the new pet is the only active one at
		// level 1.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestPetGamble(r, 0, false)));
		PetInfo pet = m_client.m_pets.m_petList.Values.Single(p => p.m_activate && p.m_level == 1);
		// The draw also makes the new pet the selected one.
		Assert.Equal(pet.m_petData.m_pet, m_client.m_playerInfo.m_pet);
		// The gamble's cost, the new pet's next level-up and pet 0's mix cost are read while they
		// still apply.
		long coin = 20000 - PetsData.GetGambleCoinCost() - pet.GetCoinForLevelUp() - m_client.m_pets.GetPetInfo(0).GetCoinForMix();
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestPetLevelUp(r, pet.m_petData.m_pet)));
		Assert.Equal(2, pet.m_level);
		// The mix uses up pets 0 and 1 and yields one grade-2 pet, as the next checks show.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestPetMix(r, 0, 0, 1)));
		Assert.False(m_client.m_pets.GetPetInfo(0).m_activate || m_client.m_pets.GetPetInfo(1).m_activate);
		Assert.Single(m_client.m_pets.m_petList.Values, p => p.m_activate && p.m_petData.m_grade == 2);
		Assert.Equal(coin, m_client.m_playerInfo.m_coin);
	}

	// The pet list (PetPanel through UIDraggablePanel2) shows the selected pet, then the other owned
	// ones: pets 0, 1, 2. A tap on a row's own button selects that row's pet, and the list is redrawn.
	[Fact]
	public void PetListRowTapSelectsItsOwnPet()
	{
		// Pets 1 and 2 join pet 0 to give three rows.
		Login(a => { a.m_pets.GetPetInfo(1).Activate(); a.m_pets.GetPetInfo(2).Activate(); });
		PetDialogs();
		// The list draws with an atlas from the dialog, a grid that the panel and the drag panel
		// share, and a PetItem template.
		PetDialog.Instance.m_atlasList = new List<UIAtlas> { Ui<UIAtlas>("Atlas") };
		PetPanel panel = PetDialog.Instance.m_petPanel;
		panel.Grid = panel.DragPanel.Grid = Ui<UIGrid>("Grid");
		panel.DragPanel.TemplatePrefab = Prefab.Make<PetItem>("PetItem");
		// Each row's bottom button needs a ButtonClickListener so that the OnClick message is
		// handled.
		panel.DragPanel.TemplatePrefab.transform.Find("m_bottomButton").gameObject.AddComponent<ButtonClickListener>();
		panel.Grid.gameObject.SetActive(true);
		panel.gameObject.SetActive(true);

		// Before the first tap the list is 0, 1, 2, so row 2 selects pet 2. After the redraw it is
		// 2, 0, 1, so row 1 selects pet 0.
		foreach (int row in new[] { 2, 1 })
		{
			// A frame passes so the list is drawn, or redrawn after the previous tap.
			EngineHost.Step();
			panel.DragPanel.List[row].Target.transform.Find("m_bottomButton").gameObject.SendMessage("OnClick");
			Assert.Equal(row == 2 ? 2 : 0, m_client.m_playerInfo.m_pet);
		}
	}

	[Fact]
	public void JewelIsDrawnLevelledUpEquippedMixedAndSlotted()
	{
		// Jewels 0 and 1 (grade 1) at their top level, to be mixed.
		Login(a => { a.m_playerInfo.m_coin = 30000; a.m_playerInfo.m_cash = 100; a.m_jewelrys.GetJewelryInfo(0).SetInfo(10, true); a.m_jewelrys.GetJewelryInfo(1).SetInfo(10, true); });
		GambleResultScene();
		// The dialog, panel and drag panel that the jewel handlers use, wired the same way as the
		// pet ones.
		Ui<JewerlyDialog>("JewerlyDialog").m_jewelryPanel = Ui<JewerlyPanel>("JewerlyPanel");
		JewerlyDialog.Instance.m_jewelryPanel.DragPanel = Ui<UIDraggablePanel2>("DragPanel");
		Ui<JewerlyInfoDialog>("JewerlyInfoDialog");
		Ui<JewerlyMixResultItem>("JewerlyMixResultItem");
		Ui<JewerlyMixDialog>("JewerlyMixDialog");
		Jewelrys jewelrys = m_client.m_jewelrys;

		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestJewelryGamble(r, 0, false)));
		// Jewels 0 and 1 are at level 10, so the drawn jewel is the only active one at level 1.
		JewelryInfo jewel = jewelrys.m_jewelryMap.Values.Single(j => j.m_activate && j.m_level == 1);
		short id = jewel.m_jewelryData.m_jewelry;
		// Costs are read before the level-up and the mix change them.
		long coin = 30000 - JewelrysData.GetGambleCoinCost() - jewel.GetCoinForLevelUp() - jewelrys.GetJewelryInfo(0).GetCoinForMix();
		// The slot's price is read before buying the slot raises it.
		int cash = 100 - jewelrys.m_jewelrySlot.GetIncreaseSlotCost();
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestJewelryLevelUp(r, id)));
		Assert.Equal(2, jewel.m_level);
		// The level-2 jewel goes into slot 0.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestJewelrySlotEquip(r, 0, id)));
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestJewelryMix(r, 0, 0, 1)));
		short made = jewelrys.m_jewelryMap.Values.Single(j => j.m_activate && j.m_jewelryData.m_grade == 2).m_jewelryData.m_jewelry;
		Assert.False(jewelrys.isHaveJewelry(0) || jewelrys.isHaveJewelry(1));
		Assert.Equal(coin, m_client.m_playerInfo.m_coin);
		// Buying a slot with the mixed jewel places the jewel in the new slot.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestJewelrySlotBuy(r, made)));
		// The equipped jewel comes first, then the mixed one in the bought slot, then -1 for a
		// slot still empty.
		Assert.Equal(new short[] { id, made, -1 }, jewelrys.m_jewelrySlot.m_jewelrySlot);
		Assert.Equal(cash, m_client.m_playerInfo.m_cash);
	}

	[Fact]
	public void AbilitiesAreUpgraded()
	{
		Login(a => { });
		PlayerInfo p = m_client.m_playerInfo;
		// All three costs are read at level 1; each ability ends at level 2.
		long coin = p.m_coin - p.GetCoinForStaminaLevelUp() - p.GetCoinForFoodLevelUp() - p.GetCoinForFeverLevelUp();

		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestStaminaLevelUp(r)));
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestFoodLevelUp(r)));
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestFeverLevelUp(r)));
		Assert.Equal(new byte[] { 2, 2, 2 }, new[] { p.m_staminaLevel, p.m_foodLevel, p.m_feverLevel });
		Assert.Equal(coin, p.m_coin);
	}

	[Fact]
	public void BoostIsBoughtThenUsedAtTheRunStart()
	{
		// 10000 coin covers one boost.
		Login(a => a.m_playerInfo.m_coin = 10000);
		// The run's objects the boost's effect reaches.
		GameManager run = Ui<GameManager>("GameManager");
		// The run's bottom panel needs a list to which active boosts can be added.
		Ui<BottomPanel>("BottomPanel").m_activeBoostList = new List<ActiveBoost>();
		BoostInfo boost = m_client.m_boosts.GetBoostInfo((short)BoostData.Type.StandardOfCoin);

		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestBoostBuy(r, boost.m_boostData.m_boost)));
		Assert.Equal(1, boost.m_boostCount);
		Assert.Equal(10000 - boost.m_boostData.m_coinCost, m_client.m_playerInfo.m_coin);
		BoostManager.Instance.UseBoost(BoostData.UseType.Shop); // as GameManager.UseShopBoost at the run's start
		// The effect lands on a later frame; a positive coin percentage on the run shows that the
		// boost reached it.
		Assert.True(EngineHost.RunUntil(() => run.m_takePersentCoin > 0, 10));
		// Using the boost spends the one that was bought.
		Assert.Equal(0, boost.m_boostCount);
	}

	// A server with no entry for the first boost: the boost used after it is still found.
	[Fact]
	public void BoostIsUsedWhenTheServerLacksAnother()
	{
		Login(a =>
		{
			a.m_playerInfo.m_coin = 10000;
			// The server's Boosts keeps its list in a private field, so reflection removes the
			// entry keyed 0.
			FieldInfo boosts = typeof(GameServer::Server.Boosts).GetField("m_boostList", BindingFlags.Instance | BindingFlags.NonPublic);
			((IDictionary<short, GameServer::Server.BoostInfo>)boosts.GetValue(a.m_boosts)).Remove(0);
		});
		GameManager run = Ui<GameManager>("GameManager");
		Ui<BottomPanel>("BottomPanel").m_activeBoostList = new List<ActiveBoost>();

		// Buying the coin boost still succeeds with entry 0 gone.
		Assert.Equal(NetErrorDefine.Success, Request(r => m_client.RequestBoostBuy(r, (short)BoostData.Type.StandardOfCoin)));
		BoostManager.Instance.UseBoost(BoostData.UseType.Shop);
		Assert.True(EngineHost.RunUntil(() => run.m_takePersentCoin > 0, 10));
	}

	// The trial character's offer after its free run (GameManager: TestGameDialog step 1), bought
	// through billing; the Umi store's order for it is not confirmed by the server.
	[Fact]
	public void TrialCharacterOfferShowsItsPriceAndItsPurchaseStaysUnpaid()
	{
		Login(a => { });
		TestGameDialog dialog = Ui<TestGameDialog>("TestGameDialog");
		// One object stands in for several button fields the dialog toggles.
		dialog.m_buttonType0 = Ui("Buy");
		dialog.m_buttonType1 = dialog.m_tag = dialog.m_noButton = Ui("Receive");
		dialog.m_yesButton = Ui<ButtonClickListener>("Yes").gameObject;
		dialog.m_saleIamge = Ui<LocalizingImageSprite>("Sale");
		TestCharacterItem item = dialog.m_characterItem = Ui<TestCharacterItem>("Character");
		// One label fills all these fields, so the offer text can be read from m_textLabel.
		item.m_nameLabel = item.m_skillLabel = item.m_staminaLabel = item.m_levelLabel = dialog.m_textLabel = Ui<UILabel>("Text");
		item.m_characterAni = Ui<MNGUISpriteAnimation>("Animation");
		item.m_characterAni.m_sprite = Ui<UISprite>("Sprite");
		item.m_levelBar = Ui<LevelBar>("LevelBar");
		// The list holds ten references to the same Bar object.
		item.m_levelBar.m_levelbarList = Enumerable.Repeat(Ui("Bar"), 10).ToList();
		Ui<CharacterDialog>("CharacterDialog").m_atlasList = new List<UIAtlas> { Ui<UIAtlas>("Atlas") };
		// The dialog is activated only after every field it uses is set.
		dialog.gameObject.SetActive(true);
		int cash = m_client.m_playerInfo.m_cash;

		dialog.SetTestCharacter(12, 1);
		// The offer shows character 12's cash price.
		Assert.Contains(m_client.m_characters.GetCharInfo(12).m_characterData.m_cashCost.ToString(), dialog.m_textLabel.text);
		// Pressing yes starts a billing request, whose delegate stays set until the request ends.
		dialog.m_yesButton.GetComponent<ButtonClickListener>().Action();
		Assert.NotNull(BillingManager.Instance.m_onRequestDelegate);
		// The store reports an order for character 12.
		dialog.UmiPurchaseSuccess("12:order");
		// The delegate being cleared marks the end of the billing request.
		Assert.True(EngineHost.RunUntil(() => BillingManager.Instance.m_onRequestDelegate == null, 10));
		// The buy button is still shown, character 12 stays locked and cash is unchanged, since
		// the server did not confirm the order.
		Assert.True(dialog.m_buttonType0.activeSelf);
		Assert.False(m_client.m_characters.GetCharInfo(12).m_activate);
		Assert.Equal(cash, m_client.m_playerInfo.m_cash);
	}

	[Fact]
	public void PurchaseShortOfCoinIsRefused()
	{
		// 100 coin is short of character 2's price.
		Login(a => { a.m_playerInfo.m_coin = 100; a.m_characters.GetCharInfo(2).Open(true); });

		Assert.Equal(NetErrorDefine.NotEnoughCoin, Request(r => m_client.RequestCharacterBuy(r, 2)));
		Assert.False(m_client.m_characters.GetCharInfo(2).m_activate);
		// A refused buy leaves the coin untouched.
		Assert.Equal(100, m_client.m_playerInfo.m_coin);
	}

	[Fact]
	public void UpgradeAtItsCapIsRefused()
	{
		// The account starts at level 20, the cap this test relies on.
		Login(a => a.m_playerInfo.m_staminaLevel = 20);
		long coin = m_client.m_playerInfo.m_coin;

		// A refusal leaves both the level and the coin unchanged.
		Assert.Equal(NetErrorDefine.MaxLevel, Request(r => m_client.RequestStaminaLevelUp(r)));
		Assert.Equal(20, m_client.m_playerInfo.m_staminaLevel);
		Assert.Equal(coin, m_client.m_playerInfo.m_coin);
	}
}
