/*
 * Controls the game modes. It loads stage layouts from text assets and updates one stage object
 * each LateUpdate, chosen by m_currantMapType. It moves play between tutorial, normal stages, boss
 * fights and the cat-rider fever mini game. m_stageOffset selects both the normal layout and the
 * boss to load, and the end of a boss map advances it. Each mode change also switches music,
 * background, time scale and which player controller is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour {
	public enum MapType {
		Simulate,
		Stage,
		Boss,
		Tutorial,
		Mini,
		New,
		None
	}
	public enum MiniGameType {
		None,
		CatRider
	}
	public TextAsset m_tutorialStageInfo;
	public NormalStage m_normalStage {
		get;
		private set;
	}
	private TutorialStage m_tutorialStage;
	public FeverStage m_feverStage {
		get;
		set;
	}
	public TextAsset m_tutorialFever;
	public List<TextAsset> m_feverList;
	public BossStage m_bossStage {
		get;
		set;
	}
	
	/// <summary>
	/// Each game start loads one asset from each of these lists, in list order.
	/// </summary>
	public List<TextAsset> m_1_stageInfoList;
	public List<TextAsset> m_2_stageInfoList;
	public List<TextAsset> m_3_stageInfoList;
	public List<TextAsset> m_4_stageInfoList;
	public List<TextAsset> m_5_stageInfoList;
	public List<TextAsset> m_6_stageInfoList;
	
	private StagesInfo m_tutorialInfo = new StagesInfo();
	private StagesInfo m_stageInfo = new StagesInfo();
	private StagesInfo m_feverInfo = new StagesInfo();
	
	public int m_stageOffset {
		get;
		internal set;
	}
	private static MapManager m_instance;
	
	public ControllerPanel m_controller;
	
	public int m_backgroundOffset {
		get;
		internal set;
	}
	
	/// <summary>
	/// Returns the cached instance. If there is none, it searches the scene, and if that also fails
	/// it creates a new GameObject carrying a MapManager.
	/// </summary>
	public static MapManager Instance {
		get {
			if ((MapManager.m_instance == null))
			{
				MapManager.m_instance = (FindObjectOfType(typeof(MapManager)) as MapManager);
				if (MapManager.m_instance == null)
				{
					GameObject obj = new GameObject("MapManager");
					MapManager.m_instance = obj.AddComponent<MapManager>();
				}
			}
			return MapManager.m_instance;
		}
	}
	
	private void Awake() {
	}
	
	private void Start () {
		
	}
	
	private void Update () {
		
	}
	
	/// <summary>
	/// The stage objects are plain classes, so they only advance through this dispatch. Simulate,
	/// New and None update nothing. LateUpdate runs after every Update of the frame.
	/// </summary>
	private void LateUpdate() {
		if (m_currantMapType == MapType.Stage)
			m_normalStage.Update();
		else if (m_currantMapType == MapType.Boss)
			m_bossStage.Update();
		else if (m_currantMapType == MapType.Mini)
			m_feverStage.Update();
		else if (m_currantMapType == MapType.Tutorial)
			m_tutorialStage.Update();
	}
	
	public void Blank()
	{
		
	}
	
	/// <summary>
	/// Used for the first game: stage 1 always takes the first asset of its list. Setting None
	/// stops all stage updates until EnterTutorial sets Tutorial.
	/// </summary>
	private void LoadFirstNormal() {
		m_normalStage = new NormalStage();
		m_bossStage = new BossStage();
		
		LoadFeverInfo();
		
		m_stageInfo.Load(m_1_stageInfoList[0]);
		m_stageInfo.Load(GetRandomStage(m_2_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_3_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_4_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_5_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_6_stageInfoList));
		
		ObjectManager.Instance.CleanObjectManager();
		
		m_currantMapType = MapManager.MapType.None;
	}
	
	private void LoadNormal() {
		m_normalStage = new NormalStage();
		m_feverStage = new FeverStage();
		m_bossStage = new BossStage();

		LoadFeverInfo();
		LoadStageInfo();

		ObjectManager.Instance.CleanObjectManager();
		
		m_currantMapType = MapManager.MapType.None;
	}

	private void LoadTutorial() {
		m_tutorialStage = new TutorialStage();
		m_tutorialInfo.Load(m_tutorialStageInfo);
		m_tutorialStage.LoadMap(m_tutorialInfo.GetStage(0));
		ObjectManager.Instance.CleanObjectManager();
	}

	/// <summary>
	/// The tutorial fever layout is loaded first, so it is index 0, followed by each asset of
	/// m_feverList. EnterFever depends on this order.
	/// </summary>
	private void LoadFeverInfo() {
		m_feverStage = new FeverStage();
		m_feverInfo.Load(m_tutorialFever);

		foreach (TextAsset data in m_feverList) {
			m_feverInfo.Load(data);
		}
	}

	private void LoadStageInfo() {
		m_stageInfo.Load(GetRandomStage(m_1_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_2_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_3_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_4_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_5_stageInfoList));
		m_stageInfo.Load(GetRandomStage(m_6_stageInfoList));
	}
	
	/// <summary>
	/// Returns null for a null or empty list. The int Range excludes its upper bound, so any index
	/// from 0 to Count-1 can be picked.
	/// </summary>
	private TextAsset GetRandomStage(List<TextAsset> List) {
		if (List == null || List.Count == 0)
			return null;
		int offset = Random.Range(0, List.Count);
		return List[offset];
	}
	
	/// <summary>
	/// No NormalStage is created here, so EndTutorial takes its lobby branch when m_normalStage is
	/// null.
	/// </summary>
	public void StartTutorial() {
		LoadTutorial();
		LoadFeverInfo();
		EnterTutorial();
	}
	
	public void StartFirstGame() {
		LoadTutorial();
		LoadFirstNormal();
		EnterTutorial();
	}
	
	public void StartGame() {
		LoadNormal();

		m_stageOffset = 0;
		m_backgroundOffset = BackgroundManager.Instance.GetStartBackgroundOffSet ();
		
		EnterNormal();
	}
	
	/// <summary>
	/// The tutorial always uses fever layout 0. Otherwise the index is random from 1 to
	/// m_feverList.Count. For example, with 3 fever assets it is 1, 2 or 3.
	/// </summary>
	public void EnterFever() {
		SoundManager.Instance.PlayBGM("bgm_game_fever");
		Player.Instance.m_feverMove.SetTIme(Player.Instance.m_playerCharacter.m_feverModeTime);

		int stageOffset = 0;
		if (!GameManager.Instance.m_isTutorial)
			stageOffset = Random.Range(1, m_feverList.Count + 1);
		m_feverStage.LoadMap(m_feverInfo.GetStage(stageOffset));
		m_currantMapType = MapManager.MapType.Mini;
	}

	public void EnterTutorial() {
		SoundManager.Instance.PlayBGM("bgm_game_normal");
		TimeManager.Instance.SetBaseTimeScale(0.85f);
		m_currantMapType = MapManager.MapType.Tutorial;
		Player.Instance.GetComponent<PlayerMove>().enabled = false;
		Player.Instance.GetComponent<GameTutorial>().enabled = true;
		Player.Instance.GetComponent<GameTutorial>().StartStage();
	}

	public void EndTutorial() {
		GameManager.Instance.m_isTutorial = false;
		if (m_normalStage != null) {
			GameManager.Instance.ResetGamePlayTime();
			ApplicationManager.Instance.m_gameNetClient.RequestGameStart (new GameNetClient.RequestInfo (OnGameStartRequest, false, false), 0, 0);
			
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.TUTORIAL_GAME_PLAY);
			EnterNormal();
			// With a normal stage present, play continues after the tutorial ground. For example,
			// if the last tutorial tile is at 900, the stage position becomes -945 plus this
			// frame's movement, and the spawn cursor is rewound to match.
			m_normalStage.SetStagePosition(-m_tutorialStage.GetLastTilePos() - 45f + Time.deltaTime * Player.Instance.GetMoveSpeedX());
		} else {
			Player.Instance.m_tutorialMove.OnEndTutorial();
			ApplicationManager.Instance.ChangeScene (ApplicationManager.SceneType.Lobby, null);
		}
	}

	private void OnGameStartRequest (Server.NetErrorDefine netErrorDefine) {
		GameManager.Instance.InitRelyPlayer();
	}
	
	/// <summary>
	/// Loads the layout and boss for m_stageOffset, then swaps the tutorial controller for
	/// PlayerMove. The map type is set last, so LateUpdate switches to the normal stage from here.
	/// </summary>
	public void EnterNormal() {
		SoundManager.Instance.PlayBGM("bgm_game_normal");
		m_normalStage.LoadMap(m_stageInfo.GetStage(m_stageOffset));
		BackgroundManager.Instance.ChangeBackground(MapType.Stage, m_backgroundOffset);
		LoadBoss();
		TimeManager.Instance.SetBaseTimeScale(0.85f);
		Player.Instance.GetComponent<GameTutorial>().enabled = false;
		Player.Instance.GetComponent<PlayerMove>().enabled = true;
		Player.Instance.GetComponent<PlayerMove>().StartStage(true);
		m_currantMapType = MapManager.MapType.Stage;
	}
	
	public void RestartGame() {
		StartCoroutine (Restart ());
	}

	private IEnumerator Restart() {
		yield return StartCoroutine(FadeOut(1));
		ApplicationManager.Instance.ChangeScene (ApplicationManager.SceneType.GamePlay, null);
	}
	
	/// <summary>
	/// Ignored during a boss map. With no boss loaded, the same layout reloads and continues from
	/// where it ended, and the base time scale rises by 0.1 on each repeat. For example, an initPos
	/// of -10 gives a position of 55. With a boss, the boss map starts instead.
	/// </summary>
	public void OnClearStage(float initPos) {
		if (m_currantMapType == MapType.Boss)
			return;
		
		if (m_bossStage.m_boss == null) {
			m_normalStage.LoadMap(m_stageInfo.GetStage(m_stageOffset));
			m_normalStage.SetStagePosition(-initPos + 45f);
			TimeManager.Instance.AddBaseTimeScale(0.1f);
		} else {
			OnEnterBossMap(initPos);
		}
	}
	
	public void OnEnterBossMap(float initPos) {
		BackgroundManager.Instance.OnBackgroundDark();

		SoundManager.Instance.PlayBGM("bgm_game_boss");

		GameManager.Instance.ShowBossWarning ();
		SoundManager.Instance.PlaySound ("boss_warning_001");

		// This is set before the boss stage loads, so LateUpdate updates the boss stage from now
		// on and OnClearStage returns early.
		m_currantMapType = MapManager.MapType.Boss;
		m_bossStage.LoadMap(m_stageInfo.GetStage(m_stageOffset));
		m_bossStage.AttachBossMap(initPos);
	}
	
	public void OnEndBossMap() {
		SoundManager.Instance.PlayBGM("bgm_game_normal");

		GameManager.Instance.OnBackgroundUnDark();
		// Offsets 0 to 4 each report their boss mission, and offset 4 also reports the all-bosses
		// mission.
		switch (m_stageOffset) {
		case 0:
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.CLEAR_BOSS_MOUSE);
			break;
		case 1:
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.CLEAR_BOSS_OTTER);
			break;
		case 2:
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.CLEAR_BOSS_FROG);
			break;
		case 3:
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.CLEAR_BOSS_GORILLA);
			break;
		case 4:
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.CLEAR_BOSS_OCTOPUS);
			MissionManager.Instance.RequestMissionAction (Server.MissionData.Condition.CLEAR_BOSS_ALL);
			break;
		}
		MoveNextStage();
	}
	
	private void MoveNextStage() {
		++m_stageOffset;
		// The offset is incremented first, so the layout and boss match the new index. LoadMap
		// zeroes the position before SetStagePosition adds to it, giving minus the boss ground's
		// last tile x, minus 135, plus this frame's movement.
		m_normalStage.LoadMap(m_stageInfo.GetStage(m_stageOffset));
		LoadBoss();
		m_normalStage.SetStagePosition(-m_bossStage.GetLastTilePos() - 135f + Time.deltaTime * Player.Instance.GetMoveSpeedX());
		AddPlayTimeScale();
		m_currantMapType = MapManager.MapType.Stage;
	}

	private void AddPlayTimeScale() {
		// Adds 0.1 when entering stages 1, 2 and 3, and 0.05 on stage 5. Any other index adds
		// nothing.
		switch (m_stageOffset) {
		case 1:
			TimeManager.Instance.AddBaseTimeScale(0.1f);
			break;
		case 2:
			TimeManager.Instance.AddBaseTimeScale(0.1f);
			break;
		case 3:
			TimeManager.Instance.AddBaseTimeScale(0.1f);
			break;
		case 5:
			TimeManager.Instance.AddBaseTimeScale(0.05f);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Destroys the previous boss and unloads unused assets, then asks the boss stage for the boss
	/// at m_stageOffset.
	/// </summary>
	private void LoadBoss()
	{
		if (m_bossStage.m_boss != null)
		{
			Destroy(m_bossStage.m_boss);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		m_bossStage.LoadBoss(m_stageOffset);
	}

	public void OnClearFever(float initPos) {
	}
	
	/// <summary>
	/// Fades to opaque white on the tk2dCamera object's CameraFade and waits fadeTime seconds. If
	/// that object has no CameraFade, it only waits.
	/// </summary>
	public IEnumerator FadeOut(float fadeTime = 1) {
		CameraFade fade = GameObject.Find("tk2dCamera").GetComponent<CameraFade>();
		if (fade != null) {
			fade.StartFade (new Color(1, 1, 1, 1), fadeTime);
		}
		yield return new WaitForSeconds(fadeTime);
	}
	
	public IEnumerator FadeIn(float fadeTime = 1) {
		CameraFade fade = GameObject.Find("tk2dCamera").GetComponent<CameraFade>();
		if (fade != null) {
			fade.StartFade (new Color(0, 0, 0, 0), fadeTime);
		}
		yield return new WaitForSeconds(fadeTime);
	}

	public bool isChangingGameMode {
		get;
		set;
	}

	public MapManager.MapType m_beforeMapType {
		get;
		internal set;
	}

	public MapManager.MapType m_currantMapType {
		get;
		internal set;
	}

	public MapManager.MiniGameType m_currantMiniGameType {
		get;
		internal set;
	}

	public void ChangeMiniGame(MapManager.MiniGameType type) {
		StartCoroutine (StartMiniGame (type));
	}

	/// <summary>
	/// isChangingGameMode stays true across the whole switch. Before the 0.95 second wait, the
	/// controller is paused, the player is moved and the background changes. After it, spawned
	/// objects are cleared and the mini game and a fever layout start.
	/// </summary>
	private IEnumerator StartMiniGame(MapManager.MiniGameType type) {
		isChangingGameMode = true;
		GameManager.Instance.OnEnterFever ();
		PauseStage ();
		StartCoroutine (MoveFever ());
		BackgroundManager.Instance.ChangeBackground (MapType.Mini, -1);
		yield return new WaitForSeconds (0.95f);
		ObjectManager.Instance.CleanObjectManager ();
		StartMini (type);
		EnterFever ();
		yield return null;
		isChangingGameMode = false;
	}

	private IEnumerator MoveFever() {
		Player.Instance.ClipChange ("jump", 10);
		do {
			// Moves the player 50 right and 200 up per second with the jump clip locked. The loop
			// continues until StartMini sets CatRider.
			Player.Instance.transform.Translate(new Vector3(0.25f * 200, 0.25f * 800, 0) * Time.deltaTime);
			yield return null;
		} while (m_currantMiniGameType != MiniGameType.CatRider);
		Player.Instance.ClipUnLock ("jump", 10);
	}

	public void ChangeStage(MapManager.MiniGameType type) {
		StartCoroutine (StartStageGame (type));
	}

	private IEnumerator StartStageGame(MapManager.MiniGameType type) {
		EndMiniGame (type);

		if (!GameManager.Instance.m_isTutorial) {
			BackgroundManager.Instance.ChangeBackground (MapType.Stage, m_backgroundOffset);
		} else {
			BackgroundManager.Instance.ChangeBackground (MapType.Tutorial, m_backgroundOffset);
		}
		ObjectManager.Instance.CleanObjectManager ();
		StartStage ();
		yield return null;
	}

	/// <summary>
	/// Resumes from the current position: SetStagePosition(0) only rewinds the spawn cursor, and
	/// SetRemoveEat hides fever tiles spawned on the next update.
	/// </summary>
	private void StartStage() {
		SoundManager.Instance.PlayBGM ("bgm_game_normal");
		if (!GameManager.Instance.m_isTutorial) {
			Player.Instance.GetComponent<PlayerMove>().enabled = true;
			Player.Instance.GetComponent<PlayerMove>().StartStage (false);
			Player.Instance.OnAvoid(3.0f);
			m_normalStage.SetStagePosition (0);
			m_normalStage.SetRemoveEat ();
			m_currantMapType = MapType.Stage;
		} else {
			Player.Instance.GetComponent<GameTutorial>().enabled = true;
			Player.Instance.GetComponent<GameTutorial>().StartStage (false);
			m_tutorialStage.SetStagePosition (0);
			m_tutorialStage.SetRemoveEat ();
			m_currantMapType = MapType.Tutorial;
		}
	}

	private void PauseStage() {
		if (!GameManager.Instance.m_isTutorial) {
			Player.Instance.GetComponent<PlayerMove>().enabled = false;
		} else {
			Player.Instance.GetComponent<GameTutorial>().enabled = false;
		}
	}

	private void StartMini(MiniGameType type) {
		// Only CatRider does anything. It stops camera following, enables the bird and
		// MiniCatRider, and sets both type fields, which ends MoveFever's loop.
		if (type == MiniGameType.CatRider) {
			Camera.main.GetComponent<FallowPlayer>().m_isFallowPlayer = false;
			Player.Instance.m_bird.gameObject.SetActive (true);
			Player.Instance.GetComponent<MiniCatRider>().enabled = true;
			m_currantMapType = MapType.Mini;
			m_currantMiniGameType = MiniGameType.CatRider;
		}
	}

	private void EndMiniGame(MiniGameType type) {
		GameManager.Instance.OnEndFever ();
		Camera.main.GetComponent<FallowPlayer> ().m_isFallowPlayer = true;
		m_currantMiniGameType = MiniGameType.None;
		if (type == MiniGameType.CatRider) {
			Player.Instance.m_bird.gameObject.SetActive (false);
			Player.Instance.GetComponent<MiniCatRider>().enabled = false;
			SoundManager.Instance.PlaySound("fever_end");
		}
	}

	public void SetBackgroundOffset(int mapOffset) {
		m_backgroundOffset = mapOffset;
	}
}
