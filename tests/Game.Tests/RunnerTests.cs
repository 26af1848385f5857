using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The runner in a run: the GamePlay scene's GameManager, ControllerPanel, pet and player prefab
/// made as the scene and Resources would hold them, driven frame by frame.
/// </summary>
public class RunnerTests
{
	// The user's character, counting the run's callbacks GameManager passes on to it.
	class CountingRunner : Ch9
	{
		public int m_jumps, m_doubleJumps, m_drops;
		public override void OnJump() { m_jumps++; }
		public override void OnDoubleJump() { m_doubleJumps++; }
		public override void OnDrop() { m_drops++; }
	}

	readonly CountingRunner m_runner = new CountingRunner();
	readonly GameManager m_gameManager;
	readonly Player m_player;
	readonly PlayerMove m_move;
	readonly GameObject m_jumpButton;

	static GameObject Button(string name)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<MImageButton>();
		return button;
	}

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.SetActive(active);
		child.transform.parent = parent.transform;
		return child;
	}

	static void SetPrivate(object target, string property, object value)
	{
		target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public RunnerTests()
	{
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");

		// ObjectManager's prefabs: the tile base and the effect animations its particles play.
		GameObject tileBase = (GameObject)Resources.Load("Object/TileBasePrefab");
		tileBase.AddComponent<tk2dAnimatedSprite>();
		tileBase.AddComponent<BoxCollider>();
		((GameObject)Resources.Load("Object/ObjectManagerSupport")).AddComponent<ObjectManagerSupport>().m_objectSpriteAnimationList =
			new List<tk2dSpriteAnimation> { new GameObject("EffectBlendAnimation").AddComponent<tk2dSpriteAnimation>() };

		m_jumpButton = Button("JumpButton");
		GameObject panel = new GameObject("ControllerPanel");
		panel.SetActive(false);
		ControllerPanel controller = panel.AddComponent<ControllerPanel>();
		controller.m_controllButtons = new List<GameObject> { m_jumpButton, Button("SlideButton") };
		controller.m_pauseButton = new GameObject("PauseButton");
		controller.m_recButton = new GameObject("RecButton");
		panel.SetActive(true);

		// GameManager's Awake builds the run from the account; the test sets what it would.
		GameObject scene = new GameObject("GameManager");
		scene.SetActive(false);
		m_gameManager = scene.AddComponent<GameManager>();
		m_gameManager.m_jewelryList = new List<Jewelry>();
		m_gameManager.m_resurrectionEffect = new GameObject("ResurrectionEffect");
		m_gameManager.m_resurrectionEffect.SetActive(false);
		m_gameManager.m_resurrectionEffect.AddComponent<ResurrectionEffect>();

		GameObject pet = new GameObject("Pet0");
		pet.AddComponent<tk2dAnimatedSprite>().Play("ready");
		m_gameManager.m_pet = pet.AddComponent<Pet>();
		SetPrivate(m_gameManager.m_pet, "m_petCharacter", new Pet0());

		// The player prefab (Character/PlayerCharacterBasePrepab) at its start point.
		GameObject body = new GameObject("Ch9");
		body.SetActive(false);
		foreach (string collider in new[] { "EatCollider", "HurdleCollider", "HurdleSideCollider", "BoardCollider" })
			Child(body, collider).AddComponent<BoxCollider>();
		Child(body, "TutorialBox", false).AddComponent<TutorialBox>();
		body.AddComponent<tk2dAnimatedSprite>();
		body.AddComponent<PlayerSpriteManager>();
		m_player = body.AddComponent<Player>();
		m_move = body.AddComponent<PlayerMove>();
		body.AddComponent<GameTutorial>().enabled = false;
		body.AddComponent<PlayerEffectGiant>().enabled = false;
		body.AddComponent<PlayerEffectFastRun>().enabled = false;
		body.AddComponent<PlayerEffectAvoid>(); // ends itself in the first frame, its time being 0
		m_player.m_skillGage = Child(body, "SkillGage", false).AddComponent<PlayerSkillGage>();
		m_player.m_shield = Child(body, "Shield", false);
		m_player.m_shieldMagnet = Child(body, "ShieldMagnet", false);
		m_player.m_deadAni = Child(body, "DeadAni", false);
		body.transform.position = new Vector3(190, 90, 0);
		body.SetActive(true);

		m_runner.SetLevel(1);
		SetPrivate(m_gameManager, "m_userCharacter", m_runner);
		m_player.SetPlayer(m_runner);
		EngineHost.Step();
	}

	// The ground: a board under the whole run, its top at the runner's feet (y 90).
	static void LayGround()
	{
		GameObject ground = new GameObject("ground");
		ground.SetActive(false);
		ground.transform.position = new Vector3(50000, 90, 0);
		ground.AddComponent<tk2dAnimatedSprite>().Play("ground");
		BoxCollider collider = ground.AddComponent<BoxCollider>();
		collider.center = new Vector3(0, -25, 0);
		collider.size = new Vector3(100000, 50, 100);
		ground.AddComponent<MBoard>();
		ground.SetActive(true);
		ObjectManager.Instance.AddActivieGameObject(ground);
	}

	// A touch on the jump button, as the UI camera sends it.
	void TapJump()
	{
		m_jumpButton.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
		EngineHost.Step();
		EngineHost.Step();
		m_jumpButton.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		EngineHost.Step();
	}

	[Fact]
	public void JumpDoubleJumpAndDropReachTheGameManager()
	{
		LayGround();
		m_player.OnStartJump();
		Assert.True(EngineHost.RunUntil(() => m_runner.m_drops == 1 && m_move.m_moveType == PlayerMove.MoveType.Run, 5));

		TapJump();
		TapJump();
		TapJump();
		Assert.True(EngineHost.RunUntil(() => m_move.m_moveType == PlayerMove.MoveType.Run, 5));

		// The third tap is past m_maxJumpCount (2): the runner had one jump and one double jump.
		Assert.Equal(1, m_runner.m_jumps);
		Assert.Equal(1, m_runner.m_doubleJumps);
		Assert.Equal(2, m_runner.m_drops);
		Assert.Equal(90f, m_player.transform.position.y);
	}

	[Fact]
	public void ReviverHealsTheDeadRunnerOnceWithItsShareOfStamina()
	{
		m_gameManager.AddReviver(new Reviver(0.3f, 0));

		m_player.OnDead();
		m_player.gameObject.SendMessage("OnFinishDeadAnimation");
		Assert.True(m_gameManager.m_resurrectionEffect.activeSelf);
		m_gameManager.m_resurrectionEffect.SendMessage("OnResurrectionPlayer");

		Assert.Equal(130 * 0.3f, m_runner.m_stamina, 3);
		Assert.Empty(m_gameManager.m_reviverList);
	}

	// The relay runner that takes over after a death (GameManager.ChangePlayer) gets the run's callbacks.
	[Fact]
	public void RelayRunnerTakesOverTheRunsCallbacks()
	{
		CountingRunner relay = new CountingRunner();
		Server.CharacterInfo info = new Server.CharacterInfo(new Server.CharacterData(9));
		info.SetInfo(1, "Ch9", true, true, System.DateTime.Now, System.DateTime.Now);
		relay.Init(info);
		GameObject roster = new GameObject("PlayerCharacterManager");
		roster.SetActive(false); // its Awake would build the roster from the account
		PlayerCharacterManager manager = roster.AddComponent<PlayerCharacterManager>();
		SetPrivate(manager, "m_characterList", new List<PlayerCharacter> { relay });
		typeof(PlayerCharacterManager).GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, manager);
		m_gameManager.m_relayRunInfo = new Server.RelayRunInfo();
		SetPrivate(m_gameManager.m_relayRunInfo, "m_characterInfo", info);
		m_gameManager.m_player = m_player;
		SetPrivate(m_gameManager, "m_userPet", new Pet0());

		m_gameManager.ChangePlayer();
		m_gameManager.OnJump();
		Assert.Equal(new[] { 0, 1 }, new[] { m_runner.m_jumps, relay.m_jumps });
	}

}

public class CharacterTests
{
	[Fact]
	public void AbilityRemovedLeavesNoDrift()
	{
		Ch9 character = new Ch9();
		character.SetLevel(3);
		character.Init();
		Assert.Equal(2.5f + 0.9f, character.m_effectFastRunTime, 4);
		Assert.Equal(450, character.m_scoreFastTakePoint);

		character.OnRemoveAbility();
		Assert.Equal(2.5f, character.m_effectFastRunTime, 4);
		Assert.Equal(0, character.m_scoreFastTakePoint);
	}
}
