extern alias GameServer;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Account = GameServer::Account;

/// <summary>
/// The run and its result (jobs.md J5, J12, J14, J29): GAME_START, GAME_RESULT and the presents
/// through GameNetClient, the pause save and the unfinished run at login, the anti-cheat path, and
/// the stage data StagesInfo writes and reads.
/// </summary>
[Collection("Server")]
public class RunJobTests
{
	readonly Account m_account;

	public RunJobTests(ServerFixture server)
	{
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
		// The run names the selected pet, so the account owns pet 0 and has it selected.
		m_account = Account.Login(SystemInfo.deviceUniqueIdentifier, string.Empty);
		m_account.m_pets.GetPetInfo(0).Activate();
		m_account.m_playerInfo.m_pet = 0;
	}

	static GameNetClient Login()
	{
		GameNetClient client = ApplicationManager.Instance.m_gameNetClient;
		client.ConnectAll();
		Assert.True(EngineHost.RunUntil(() => client.m_state == GameNetClient.State.COMPLETE, 20));
		return client;
	}

	// The GamePlay scene's GameManager at the point a run is under way (its Awake builds the run's
	// scene, so it stays on an inactive object), with the score and coin taken so far.
	static GameManager RunUnderWay(long score, long coin)
	{
		GameObject scene = new GameObject("GameManager");
		scene.SetActive(false);
		GameManager run = scene.AddComponent<GameManager>();
		run.ResetGamePlayTime();
		run.m_gameScore += score;
		run.m_gameCoin += coin;
		run.m_gameDistance = 12300;
		return run;
	}

	[Fact]
	public void RunStartedAndFinishedSpendsAHeartAndCreditsTheResult()
	{
		GameNetClient client = Login();
		Server.PlayerInfo player = client.m_playerInfo;
		int hearts = player.m_heart;
		int level = player.m_level;
		long coin = player.m_coin;
		Server.NetErrorDefine started = Server.NetErrorDefine.Unknown;

		// GameReady.EnterGame
		client.RequestGameStart(new GameNetClient.RequestInfo(r => started = r, true, true), 0, 0);
		Assert.True(EngineHost.RunUntil(() => started != Server.NetErrorDefine.Unknown, 10));
		Assert.Equal(Server.NetErrorDefine.Success, started);
		Assert.Equal(hearts - 1, player.m_heart);

		// GameManager.SaveGameData, then GameResultManager.OnEnable: exactly the experience the
		// next level needs.
		long toNextLevel = Server.ServerData.Instance.m_userLevelCalculator.GetExperienceFromLevel(level + 1) - player.m_experience;
		ApplicationManager.Instance.m_playerInfoEx.SetTakeStatus(123, 4567, 89, toNextLevel, false);
		bool resulted = false;
		ApplicationManager.Instance.m_playerInfoEx.SendResult(r => resulted = true);
		Assert.True(EngineHost.RunUntil(() => resulted, 10));
		Assert.Equal(level + 1, player.m_level);
		Assert.Equal(coin + 89, player.m_coin);
		Assert.True(player.m_weekGamePoint >= 4567);
		Assert.Equal(5, player.m_heart);

		// Gamble.OnOpenTreasure: three boxes come back, the chosen one is credited.
		client.RequestGameResultPresent(0);
		Assert.True(EngineHost.RunUntil(() => client.m_receivedPresentInfo, 10));
		Assert.Equal(coin + 89 + client.m_presentInfo[0].GetCoin(), m_account.m_playerInfo.m_coin);
	}

	[Fact]
	public void UnfinishedRunFoundAtLoginIsResulted()
	{
		GameNetClient client = Login();
		long coin = client.m_playerInfo.m_coin;
		RunUnderWay(1000, 250).OnPause();
		Assert.True(SpinWait.SpinUntil(() => m_account.m_unfinished, 5000));

		// The app is started again.
		EngineHost.Reset();
		PlayerPrefs.SetString("ServerHost", "127.0.0.1");
		GameResultManager result = null;
		EngineHost.RegisterScene(4, "GameResult", () =>
		{
			GameObject ranking = new GameObject("GameRanking");
			ranking.SetActive(false);
			ranking.AddComponent<GameRanking>();
			GameObject panels = new GameObject("GameResultManager");
			panels.SetActive(false);
			result = panels.AddComponent<GameResultManager>();
			result.m_gameResultPanel = new GameObject("GameResult");
			result.m_gameLevelUpPanel = new GameObject("LevelUp");
			result.m_gameRankingPanel = ranking;
			panels.SetActive(true);
		});
		client = Login();
		ModalDialogInfo unfinished = PopupDialogManager.Instance.m_modalDialogs.Last();
		Assert.Equal(250, ApplicationManager.Instance.m_playerInfoEx.m_takeCoin);

		unfinished.m_yesFunction();
		Assert.True(EngineHost.RunUntil(() => result != null && result.m_gameResultPanel.activeSelf, 10));
		Assert.Equal(coin + 250, client.m_playerInfo.m_coin);
		Assert.False(m_account.m_unfinished);
	}

	[Fact]
	public void TamperedScoreIsReportedAndSavedAsZero()
	{
		Login();
		GameManager run = RunUnderWay(1000, 250);
		run.m_gameScore.SetValue(99999999);
		run.OnPause();

		Assert.True(SpinWait.SpinUntil(() => m_account.m_unfinished && m_account.m_hackingLogs.Count > 0, 5000));
		Assert.Equal(0, m_account.m_unfinishedPoint);
		Assert.Equal(0, m_account.m_unfinishedCoin);
		Assert.True(EngineHost.IsQuitting);
	}

	[Fact]
	public void StageWrittenByStagesInfoReadsBack()
	{
		// A stage prefab with two map tiles as the stage editor made them: a ground board and a
		// coin, the second tile 1620 further on.
		tk2dSpriteAnimation stage0 = new GameObject("Stage0ObjectAnimation").AddComponent<tk2dSpriteAnimation>();
		stage0.clips = new[] { new tk2dSpriteAnimationClip { name = "ground_center" } };
		tk2dSpriteAnimation coins = new GameObject("CoinAnimation").AddComponent<tk2dSpriteAnimation>();
		coins.clips = new[] { new tk2dSpriteAnimationClip { name = "silver" }, new tk2dSpriteAnimationClip { name = "gold" } };
		GameObject prefab = new GameObject("Stage1_1");
		StageMap map = prefab.AddComponent<StageMap>();
		map.m_mapTileList.Add(MapTile("ground_center", "Ground", stage0, 0, new Vector3(500, 90, 0)));
		map.m_mapTileList.Add(MapTile("Coin", "Coin", coins, 1, new Vector3(100, 180, 0)));

		StagesInfo written = new StagesInfo();
		written.Convert(new[] { prefab });
		string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Map", "TestStage.bytes");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.Delete(file);
		written.Save(file);
		StagesInfo read = new StagesInfo();
		read.Load("Map/TestStage");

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

	static GameObject MapTile(string name, string tag, tk2dSpriteAnimation library, int clip, Vector3 position)
	{
		GameObject tile = new GameObject(name);
		tile.tag = tag;
		tile.transform.position = position;
		tk2dAnimatedSprite sprite = tile.AddComponent<tk2dAnimatedSprite>();
		sprite.anim = library;
		sprite.clipId = clip;
		return tile;
	}
}
