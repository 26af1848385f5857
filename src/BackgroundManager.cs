/*
 * Keeps one set of instantiated background layers for each resource folder and switches which set
 * is shown. LoadAllBackground builds the six stage sets and the fever set once, each hidden by a
 * forced fade-out. ChangeBackground fades out the current set, records the new folder and fades it
 * in. A stage change also stores the background name in player info, shows the map title and
 * reports a stage-start mission. The On... methods send one command to every layer of the current
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using Server;

public class BackgroundManager : MonoBehaviour
{
	public enum BackgroundName
	{
		NONE = -1,
		CASTLE,
		VILLAGE,
		FIELD,
		FOREST,
		BEACH,
		SKY,
	}

	private static BackgroundManager m_instance = null;

	public static BackgroundManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(BackgroundManager)) as BackgroundManager;
				if (m_instance == null)
				{
					m_instance = new GameObject("BackgroundManager", typeof(BackgroundManager)).GetComponent<BackgroundManager>();
				}
			}

			return m_instance;
		}
	}

	/// <summary>
	/// Maps a folder such as Map/Background/Stage2 to its layers in load order, farthest first.
	/// </summary>
	private Dictionary<string, List<Background>> m_backgroundDictionary = new Dictionary<string, List<Background>>();
	/// <summary>
	/// Folder of the set on screen; it starts empty, so the first change has nothing to fade out.
	/// </summary>
	private string m_currentBackgroundPath = string.Empty;

	/// <summary>
	/// Starts as CASTLE, since an unset enum is 0; a first OnChangeBackground therefore never picks
	/// stage 0.
	/// </summary>
	public BackgroundName m_currentBackgroundName { get; private set; }

	void Awake()
	{
	}

	public void LoadAllBackground()
	{
		// Stage0 to Stage5, matching the six stage numbers ChangeBackground maps to names.
		for (int i = 0; i < 6; i++)
		{
			LoadBackground("Map/Background/Stage" + i);
		}

		LoadBackground("Map/Background/Fever");
	}

	private void LoadBackground(string path)
	{
		// A path that is already loaded is skipped, so repeated calls create no duplicate layers.
		if (!m_backgroundDictionary.ContainsKey(path))
		{
			List<Background> backgroundList = new List<Background>();

			// A missing layer prefab is left out, so a set holds between zero and seven layers.
			UnityEngine.Object farBackgroundPrefab = Resources.Load(path + "/FarBackground");
			if (farBackgroundPrefab != null)
			{
				// Each layer prefab must carry a Background component.
				backgroundList.Add((Instantiate(farBackgroundPrefab) as GameObject).GetComponent<Background>());
			}

			UnityEngine.Object middleBackgroundPrefab = Resources.Load(path + "/MiddleBackground");
			if (middleBackgroundPrefab != null)
			{
				backgroundList.Add((Instantiate(middleBackgroundPrefab) as GameObject).GetComponent<Background>());
			}

			UnityEngine.Object middleBackground1Prefab = Resources.Load(path + "/MiddleBackground1");
			if (middleBackground1Prefab != null)
			{
				backgroundList.Add((Instantiate(middleBackground1Prefab) as GameObject).GetComponent<Background>());
			}

			UnityEngine.Object nearBackgroundPrefab = Resources.Load(path + "/NearBackground");
			if (nearBackgroundPrefab != null)
			{
				backgroundList.Add((Instantiate(nearBackgroundPrefab) as GameObject).GetComponent<Background>());
			}

			UnityEngine.Object nearBackground1Prefab = Resources.Load(path + "/NearBackground1");
			if (nearBackground1Prefab != null)
			{
				backgroundList.Add((Instantiate(nearBackground1Prefab) as GameObject).GetComponent<Background>());
			}

			UnityEngine.Object nearstBackgroundPrefab = Resources.Load(path + "/NearstBackground");
			if (nearstBackgroundPrefab != null)
			{
				backgroundList.Add((Instantiate(nearstBackgroundPrefab) as GameObject).GetComponent<Background>());
			}

			UnityEngine.Object nearstBackground1Prefab = Resources.Load(path + "/NearstBackground1");
			if (nearstBackground1Prefab != null)
			{
				backgroundList.Add((Instantiate(nearstBackground1Prefab) as GameObject).GetComponent<Background>());
			}

			foreach (Background background in backgroundList)
			{
				// Hides every new layer at once; they stay loaded and inactive until they are
				// faded in.
				background.OnForceFadeOut();
			}

			m_backgroundDictionary.Add(path, backgroundList);
		}
	}

	public void OnChangeBackground()
	{
		int stageIndex = 0;
		do
		{
			// Random.Range with ints excludes 6, giving 0 to 5. Draws repeat until they differ
			// from the current stage; e.g. while BEACH (4) is shown, only 0, 1, 2, 3 or 5 can be
			// used.
			stageIndex = Random.Range(0, 6);
		} while (stageIndex == (int)m_currentBackgroundName);

		ChangeBackground(MapManager.MapType.Stage, stageIndex);

		MapManager.Instance.SetBackgroundOffset(stageIndex);
	}

	public void ChangeBackground(MapManager.MapType type, int stageNumber = -1)
	{
		if (type == MapManager.MapType.Stage)
		{
			// Only numbers 0 to 5 set a name, and the mission switch below uses the same numbers;
			// any other number keeps the previous name, and GetMapTitle returns its fallback text.
			switch (stageNumber)
			{
			case 0: m_currentBackgroundName = BackgroundName.CASTLE; break;
			case 1: m_currentBackgroundName = BackgroundName.VILLAGE; break;
			case 2: m_currentBackgroundName = BackgroundName.FIELD; break;
			case 3: m_currentBackgroundName = BackgroundName.FOREST; break;
			case 4: m_currentBackgroundName = BackgroundName.BEACH; break;
			case 5: m_currentBackgroundName = BackgroundName.SKY; break;
			}

			ApplicationManager.Instance.m_playerInfoEx.SetLastBackground(m_currentBackgroundName);

			GameManager.Instance.ShowMapTitle(GetMapTitle(stageNumber));

			switch(stageNumber)
			{
			case 0: MissionManager.Instance.RequestMissionAction(MissionData.Condition.START_STAGE_CASTLE); break;
			case 1: MissionManager.Instance.RequestMissionAction(MissionData.Condition.START_STAGE_VILLAGE); break;
			case 2: MissionManager.Instance.RequestMissionAction(MissionData.Condition.START_STAGE_FIELD); break;
			case 3: MissionManager.Instance.RequestMissionAction(MissionData.Condition.START_STAGE_FOREST); break;
			case 4: MissionManager.Instance.RequestMissionAction(MissionData.Condition.START_STAGE_BEACH); break;
			case 5: MissionManager.Instance.RequestMissionAction(MissionData.Condition.START_STAGE_SKY); break;
			}

			ChangeBackground("Map/Background/Stage" + stageNumber);
			OnBackgroundFadeIn();
		}
		else if (type == MapManager.MapType.Mini)
		{
			ChangeBackground("Map/Background/Fever");
			OnBackgroundFadeIn();
		}
		else if (type == MapManager.MapType.Tutorial)
		{
			if (m_currentBackgroundPath.Length > 0)
			{
				List<Background> backgroundList = null;
				if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
				{
					foreach (Background background in backgroundList)
					{
						background.OnFadeOut();
					}
				}
			}
		}

		// Boss maps dim the current set after whichever branch ran above.
		if (MapManager.Instance.m_currantMapType == MapManager.MapType.Boss)
		{
			OnBackgroundDark();
		}
	}

	/// <summary>
	/// Returns early for the path already shown, so neither ChangeTile nor a fade runs twice.
	/// Otherwise it changes tiles, fades out the old set and stores the new path for the caller to
	/// fade in.
	/// </summary>
	private void ChangeBackground(string path)
	{
		if (m_currentBackgroundPath == path)
		{
			return;
		}

		ObjectManager.Instance.ChangeTile();

		if (m_currentBackgroundPath.Length > 0)
		{
			List<Background> backgroundList = null;
			if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
			{
				foreach (Background background in backgroundList)
				{
					background.OnFadeOut();
				}
			}
		}

		m_currentBackgroundPath = path;
	}

	/// <summary>
	/// These methods act only on the current set; while the path is still empty the lookup fails
	/// and they do nothing.
	/// </summary>
	public void OnBackgroundSetActive(bool value)
	{
		List<Background> backgroundList = null;
		if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
		{
			foreach (Background background in backgroundList)
			{
				background.gameObject.SetActive(value);
			}
		}
	}

	public void OnBackgroundForceDark()
	{
		List<Background> backgroundList = null;
		if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
		{
			foreach (Background background in backgroundList)
			{
				background.OnForceDark();
			}
		}
	}

	public void OnBackgroundFadeIn()
	{
		List<Background> backgroundList = null;
		if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
		{
			foreach (Background background in backgroundList)
			{
				background.OnFadeIn();
			}
		}
	}

	public void OnBackgroundDark()
	{
		List<Background> backgroundList = null;
		if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
		{
			foreach (Background background in backgroundList)
			{
				background.OnDark();
			}
		}
	}

	public void OnBackgroundUnDark()
	{
		List<Background> backgroundList = null;
		if (m_backgroundDictionary.TryGetValue(m_currentBackgroundPath, out backgroundList))
		{
			foreach (Background background in backgroundList)
			{
				background.OnUnDark();
			}
		}
	}

	/// <summary>
	/// Stores a start offset and marks it as pending; GetStartBackgroundOffSet consumes it once.
	/// </summary>
	public void SetStartBackgroundPref(int offSet)
	{
		PlayerPrefs.SetInt("START_BACKGROUND", offSet);
		PlayerPrefs.SetInt("USE_MAP_BOOST", 1);
	}
	
	public int GetStartBackgroundOffSet()
	{
		// When the mark is set, this adds boost 3 to the bottom panel, clears the mark so it
		// applies only once, and returns the stored offset, which falls back to the last played
		// map. Without the mark it returns the last played map.
		if(PlayerPrefs.GetInt("USE_MAP_BOOST", 0) == 1)
		{
			PanelManager.Instance.GetGameObjectInHierachy("BottomPanel").GetComponent<BottomPanel>().AddBoost(BoostManager.Instance.GetBoost(3));
			PlayerPrefs.SetInt("USE_MAP_BOOST", 0);
			return PlayerPrefs.GetInt("START_BACKGROUND", ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_lastPlayMap);
		}
		else
		{
			return ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_lastPlayMap;
		}
	}

	/// <summary>
	/// Indexes 0 to 5 follow the stage numbers; any other index returns fixed text that is not
	/// passed through localization.
	/// </summary>
	public string GetMapTitle(int index){
		switch (index) {
		
		case 0: return LocalizationManager.Instance.GetText("마녀의 성");
		case 1: return LocalizationManager.Instance.GetText("여정의 마을");
		case 2: return LocalizationManager.Instance.GetText("꿈꾸는 정원");
		case 3: return LocalizationManager.Instance.GetText("낭만의 숲");
		case 4: return LocalizationManager.Instance.GetText("파란빛깔 해변");
		case 5: return LocalizationManager.Instance.GetText("몽상가 하늘정원");
	
		default:
			return "정보가 없습니다";
		}

	}

}
