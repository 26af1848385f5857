extern alias GameServer;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Account = GameServer::Account;

/// <summary>
/// The run and its result: GAME_START, GAME_RESULT and the presents
/// through GameNetClient, the relay bought in the run, the pause save and the unfinished run at
/// login, the anti-cheat path, and the stage data StagesInfo writes and reads.
/// </summary>
[Collection("Server")]
public class RunJobTests
{
	public RunJobTests(ServerFixture server)
	{
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
	}

	// A player with a treasure map.
	static void WithTreasureMap(Account a)
	{
		a.m_boosts.GetBoostInfo(3).SetInfo(1);
	}

	// The GamePlay scene's GameManager with a run under way (its Awake builds the run's scene, so
	// it stays on an inactive object), the score and coin taken so far.
	static GameManager RunUnderWay(long score, long coin)
	{
		GameManager run = Inactive("GameManager").AddComponent<GameManager>();
		run.ResetGamePlayTime();
		run.m_gameScore += score;
		run.m_gameCoin += coin;
		return run;
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void RunStartedAndFinishedSpendsAHeartAndCreditsTheResult()
	{
		Account account = ServerCollection.Login(WithTreasureMap);
		GameNetClient client = ApplicationManager.Instance.m_gameNetClient;
		Server.PlayerInfo player = client.m_playerInfo;
		long coin = player.m_coin;
		Server.NetErrorDefine started = Server.NetErrorDefine.Unknown;

		// GameReady.EnterGame
		client.RequestGameStart(new GameNetClient.RequestInfo(r => started = r, true, true), 0, 0);
		Assert.True(EngineHost.RunUntil(() => started != Server.NetErrorDefine.Unknown, 10));
		Assert.Equal(Server.NetErrorDefine.Success, started);
		Assert.Equal(4, player.m_heart);
		Assert.Equal(0, client.m_boosts.GetBoostInfo(3).m_boostCount);
		Assert.Equal(1, PlayerPrefs.GetInt("USE_MAP_BOOST"));

		// GameManager.SaveGameData, then GameResultManager.OnEnable: the experience level 2 needs.
		long experience = Server.ServerData.Instance.m_userLevelCalculator.GetExperienceFromLevel(2);
		ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus(123, 4567, 89, experience, false);
		bool resulted = false;
		ApplicationManager.Instance.m_playerInfoEx.SendResult(r => resulted = true);
		Assert.True(EngineHost.RunUntil(() => resulted, 10));
		Assert.Equal(2, player.m_level);
		Assert.Equal(coin + 89 + 2000, player.m_coin);
		Assert.Equal(4567, player.m_bestGamePoint);
		Assert.Equal(5, player.m_heart);

		// Gamble.OnOpenTreasure: three boxes come back, the chosen one is credited.
		client.RequestGameResultPresent(0);
		Assert.True(EngineHost.RunUntil(() => client.m_receivedPresentInfo, 10));
		Assert.Equal(coin + 89 + 2000 + client.m_presentInfo[0].GetCoin(), account.m_playerInfo.m_coin);
	}

	// The treasure boxes after a run (Gamble), the server's presents arriving after the boxes open.
	[Fact]
	public void ChosenBoxShowsThePresentThatArrivesLate()
	{
		ServerCollection.Login(a => { });
		GameObject coin = new GameObject("Coin"), label = new GameObject("Label");
		coin.AddComponent<Treasure>().m_type = Treasure.Type.Coin;
		label.transform.parent = coin.transform;
		label.AddComponent<UILabel>();
		Gamble gamble = Inactive("Gamble").AddComponent<Gamble>();
		gamble.TreasureList = new System.Collections.Generic.List<GameObject> { coin };
		gamble.TreasureButtonList = new System.Collections.Generic.List<GameObject>();
		foreach (string name in new[] { "HeartParticle2", "Box0", "Box1", "Box2" })
		{
			GameObject child = new GameObject(name);
			child.transform.parent = gamble.transform;
			if (name == "HeartParticle2") { child.AddComponent<ParticleSystem>(); continue; }
			child.AddComponent<UIImageButton>();
			new GameObject("Background").transform.parent = child.transform;
			new GameObject("Light").transform.parent = child.transform;
			gamble.TreasureButtonList.Add(child);
		}
		gamble.gameObject.SetActive(true);
		GameObject chosen = gamble.TreasureButtonList[0];

		object server = typeof(GameServer::Session).GetField("s_dispatchLock", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		Monitor.Enter(server);
		try
		{
			gamble.OnOpenTreasure(chosen);
			EngineHost.RunUntil(() => false, 2);
		}
		finally { Monitor.Exit(server); }
		Assert.True(EngineHost.RunUntil(() => !chosen.transform.FindChild("Background").gameObject.activeSelf, 10));
		Assert.Equal("x " + ApplicationManager.Instance.m_gameNetClient.m_presentInfo[0].m_count, chosen.GetComponentInChildren<UILabel>().text);
	}

	// The GameResult scene after a run that gains a level: the result panel, then LevelUp's coins.
	[Fact]
	public void ResultGainingALevelShowsAndCreditsTheLevelUpCoins()
	{
		ServerCollection.Login(a => { });
		Server.PlayerInfo player = ApplicationManager.Instance.m_gameNetClient.m_playerInfo;
		long coin = player.m_coin;
		ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus(10, 100, 50, Server.ServerData.Instance.m_userLevelCalculator.GetExperienceFromLevel(2), false);
		GameObject scene = Inactive("GameResultManager");
		GameResultManager result = scene.AddComponent<GameResultManager>();
		result.m_gameResultPanel = Inactive("GameResult");
		result.m_gameRankingPanel = Inactive("GameRanking");
		result.m_gameRankingPanel.AddComponent<GameRanking>();
		LevelUp levelUp = Inactive("LevelUp").AddComponent<LevelUp>();
		levelUp.m_okButton = levelUp.m_boastButton = levelUp.m_eventTag = Inactive("Button");
		levelUp.m_levelLabel = levelUp.m_bonusLabel = Inactive("Level").AddComponent<PointLabel>();
		levelUp.m_coinLabel = new GameObject("Coin").AddComponent<PointLabel>();
		levelUp.m_coinLabel.gameObject.AddComponent<UILabel>();
		result.m_gameLevelUpPanel = levelUp.gameObject;
		scene.SetActive(true);

		Assert.True(EngineHost.RunUntil(() => result.m_gameResultPanel.activeSelf, 10));
		result.OnEndCurrentPanel(); // the result panel's OK
		Assert.True(EngineHost.RunUntil(() => levelUp.m_coinLabel.GetComponent<UILabel>().text == "2000", 10));
		Assert.Equal(coin + 50 + 2000, player.m_coin);
	}

	// The pause dialog, twice (TimeManager: paused, then its countdown over).
	[Fact]
	public void TwoPausesAreBothTakenOffThePlayTime()
	{
		System.DateTime start = System.DateTime.Now;
		GameManager run = RunUnderWay(0, 0);
		TimeManager time = Inactive("TimeManager").AddComponent<TimeManager>();
		time.m_resumePanel = Inactive("ResumePanel");
		for (int i = 0; i < 2; ++i)
		{
			time.OnPause();
			Thread.Sleep(1100);
			time.ReStartGame();
		}

		Assert.True(run.GetTotalGamePlayTime() <= (int)(System.DateTime.Now - start).TotalSeconds - 2);
	}

	// The tutorial's pause and resume during a fast boost (TimeManager): the boost's end returns
	// to the base speed.
	[Fact]
	public void TutorialPausedDuringABoostLeavesTheBaseSpeedAfterIt()
	{
		TimeManager time = new GameObject("TimeManager").AddComponent<TimeManager>();
		EngineHost.Step();
		time.OnFastBoost(); EngineHost.Step();
		time.OnTutorialPause(); EngineHost.Step();
		time.OnTutorialResume(); EngineHost.Step();
		Assert.Equal(time.GetFastBoostTImeScale(), Time.timeScale);
		time.OnNoraml(); EngineHost.Step();

		Assert.Equal(0.8f, Time.timeScale);
	}

	// The result panel's total after a short run (ResultTotalScoreLabel) counts up to it.
	[Fact]
	public void ShortRunsTotalScoreCountsUpToIt()
	{
		ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus(1, 10, 0, 0, false);
		GameObject total = new GameObject("TotalScore");
		UILabel label = total.AddComponent<UILabel>();
		total.AddComponent<ResultTotalScoreLabel>();

		Assert.True(EngineHost.RunUntil(() => label.text == "10", 5));
	}

	// The relay dialog after a death (GameManager.OnDead) with no relay item: its sapphire button.
	[Fact]
	public void RelayTakenWithSapphiresCostsSapphiresNotCoins()
	{
		Account account = ServerCollection.Login(a => { });
		long coin = account.m_playerInfo.m_coin;
		int cash = account.m_playerInfo.m_cash;
		GameManager run = RunUnderWay(0, 0);
		run.m_playerInfo = ApplicationManager.Instance.m_gameNetClient.m_playerInfo; // as InitUserAbiliity
		run.InitRelyPlayer();
		run.m_resurrectionEffect = Inactive("ResurrectionEffect");
		RelyDialog dialog = Inactive("RelyDialog").AddComponent<RelyDialog>();
		dialog.m_buttonType1 = dialog.m_okButton_item = dialog.m_okButton_cash = dialog.m_noButton = Inactive("Button");
		dialog.m_okButton_sapphire = Inactive("Sapphire");
		dialog.m_okButton_sapphire.AddComponent<ButtonClickListener>();
		dialog.enabled = false; // its Awake registers the buttons; the relay's own view is not built
		dialog.gameObject.SetActive(true);
		run.m_relyDialog = dialog.gameObject;

		Assert.Equal(RelyDialog.RelayType.SAPPHIRE, dialog.GetRelayType());
		dialog.m_okButton_sapphire.GetComponent<ButtonClickListener>().Action();
		Assert.True(EngineHost.RunUntil(() => run.m_resurrectionEffect.activeSelf, 10));
		Assert.Equal(cash - 5, account.m_playerInfo.m_cash);
		Assert.Equal(coin, account.m_playerInfo.m_coin);
		Assert.Equal(cash - 5, run.m_playerInfo.m_cash);
	}

	[Fact]
	public void RunPausedIsFoundUnfinishedAtTheNextLoginAndResulted()
	{
		Account account = ServerCollection.Login(WithTreasureMap);
		long coin = account.m_playerInfo.m_coin;
		// The app is suspended in the GamePlay scene: the run pauses and is saved.
		EngineHost.RegisterScene(3, "GamePlay", () => { });
		Application.LoadLevel(3);
		GameManager run = RunUnderWay(1000, 250);
		run.m_pauseDialog = Inactive("PuaseDialog");
		Inactive("TimeManager").AddComponent<TimeManager>();
		EngineHost.Suspend(true);
		Assert.True(run.m_pauseDialog.activeSelf);
		Assert.True(SpinWait.SpinUntil(() => account.m_unfinished, 5000));

		// The app starts again; the GameResult scene holds the result panels.
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
		GameObject resultPanel = null;
		EngineHost.RegisterScene(4, "GameResult", () =>
		{
			GameObject ranking = Inactive("GameRanking");
			ranking.AddComponent<GameRanking>();
			GameObject scene = Inactive("GameResultManager");
			GameResultManager result = scene.AddComponent<GameResultManager>();
			result.m_gameResultPanel = resultPanel = Inactive("GameResult");
			result.m_gameLevelUpPanel = Inactive("LevelUp");
			result.m_gameRankingPanel = ranking;
			scene.SetActive(true);
		});
		ServerCollection.Login(null, account.m_playerInfo.m_id);
		Assert.Equal(250, ApplicationManager.Instance.m_playerInfoEx.m_takeCoin);

		// The dialog's OK.
		PopupDialogManager.Instance.m_modalDialogs.Last().m_yesFunction();
		Assert.True(EngineHost.RunUntil(() => resultPanel != null && resultPanel.activeSelf, 10));
		Assert.Equal(coin + 250, ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_coin);
		Assert.False(account.m_unfinished);
	}

	[Fact]
	public void TamperedScoreIsReportedAndTheRunSavedAsZero()
	{
		Account account = ServerCollection.Login(WithTreasureMap);
		GameManager run = RunUnderWay(1000, 250);
		run.m_gameScore.SetValue(99999999);
		run.OnPause();

		Assert.True(SpinWait.SpinUntil(() => account.m_unfinished && account.m_hackingLogs.Count == 1, 5000));
		Assert.Equal(0, account.m_unfinishedPoint);
		Assert.Equal(0, account.m_unfinishedCoin);
		Assert.True(EngineHost.IsQuitting);
	}

	[Fact]
	public void StageWrittenByStagesInfoReadsBack()
	{
		// A stage prefab (not in the scene, so inactive) with two map tiles as the stage editor
		// made them: a ground board and a gold coin, the second tile 1620 further on.
		tk2dSpriteAnimation stage0 = new GameObject("Stage0ObjectAnimation").AddComponent<tk2dSpriteAnimation>();
		stage0.clips = new[] { new tk2dSpriteAnimationClip { name = "ground_center" } };
		tk2dSpriteAnimation coins = new GameObject("CoinAnimation").AddComponent<tk2dSpriteAnimation>();
		coins.clips = new[] { new tk2dSpriteAnimationClip { name = "silver" }, new tk2dSpriteAnimationClip { name = "gold" } };
		GameObject prefab = Inactive("Stage1_1");
		StageMap map = prefab.AddComponent<StageMap>();
		map.m_mapTileList.Add(MapTile(prefab, "ground_center", "Ground", stage0, 0, new Vector3(500, 90, 0)));
		map.m_mapTileList.Add(MapTile(prefab, "Coin", "Coin", coins, 1, new Vector3(100, 180, 0)));

		StagesInfo written = new StagesInfo();
		written.Convert(new[] { prefab });
		string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Map", "TestStage.bytes");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.Delete(file);
		written.Save(file);
		StagesInfo read = new StagesInfo();
		read.Load("Map/TestStage");
		File.Delete(file);

		StageObjectsInfo stage = read.GetStage(0);
		Assert.Equal("Stage1_1", stage.m_name);
		Assert.Equal(new[] { "ground_center", "Coin" }, stage.m_tileObjectList.Select(t => t.m_name));
		TileObjectInfo ground = stage.m_tileObjectList[0], coin = stage.m_tileObjectList[1];
		Assert.Equal(Tile.Type.Board, ground.m_tileType);
		Assert.Equal("ground_center", ground.m_clipName);
		Assert.Equal(Tile.Type.Eat, coin.m_tileType);
		Assert.Equal(1620 + 100, coin.m_pos.x);
		Assert.Equal("gold", coin.m_clipName);
		Assert.Equal(1, coin.m_clipID);
		Assert.Equal("CoinAnimation".GetHashCode(), coin.m_animationNameHash);
	}

	static GameObject MapTile(GameObject prefab, string name, string tag, tk2dSpriteAnimation library, int clip, Vector3 position)
	{
		GameObject tile = new GameObject(name);
		tile.transform.parent = prefab.transform;
		tile.tag = tag;
		tile.transform.position = position;
		tk2dAnimatedSprite sprite = tile.AddComponent<tk2dAnimatedSprite>();
		sprite.anim = library;
		sprite.clipId = clip;
		return tile;
	}
}
