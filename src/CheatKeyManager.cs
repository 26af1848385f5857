/// <summary>
/// Provides keyboard shortcuts and one on-screen button that trigger game actions directly. Each
/// frame, Update polls a list of keys that are checked independently. Each pressed key calls into
/// the GameManager, MapManager, Player, camera or BackgroundManager instances. The button only
/// raises a flag in its callback, and Update handles that flag the same way as the Tab key.
/// </summary>
public class CheatKeyManager : ButtonClickHandler
{
	public UnityEngine.GameObject m_passButton;

	/// <summary>
	/// Set by OnTap and consumed in Update, so a button press takes effect on the next Update
	/// rather than inside the click callback.
	/// </summary>
	private bool isOnTap;

	private void Awake()
	{
		// Registered in Awake so the button is wired before any Update runs.
		RegisterButtonClickFuntion(m_passButton, OnTap);
	}

	private void Start()
	{
	}

	private void OnTap()
	{
		isOnTap = true;
	}

	private void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Z))
		{
			GameManager.Instance.m_gameScore.SetValue(24000L);
		}
		// Every key test in Update stands alone, so several keys pressed in the same frame all
		// fire, in the order written.
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Tab) || isOnTap)
		{
			// The flag is cleared before acting so that one tap produces one pass, whichever
			// branch runs below.
			isOnTap = false;
			// The map type decides what a pass means: a stage is cleared directly, while a boss
			// map deals damage to the boss.
			if (MapManager.Instance.m_currantMapType == MapManager.MapType.Stage)
			{
				MapManager.Instance.OnClearStage(0f);
			}
			else if (MapManager.Instance.m_currantMapType == MapManager.MapType.Boss)
			{
				// The boss object may carry either a Boss or a BossSkeleton component; if Boss is
				// missing, the code assumes BossSkeleton is present.
				if (MapManager.Instance.m_bossStage.m_boss.GetComponent<Boss>() != null)
				{
					MapManager.Instance.m_bossStage.m_boss.GetComponent<Boss>().OnDamage(999999f);
				}
				else
				{
					MapManager.Instance.m_bossStage.m_boss.GetComponent<BossSkeleton>().OnDamage(999999f);
				}
			}
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha1))
		{
			Player.Instance.GetComponent<MiniCatRider>().OnFlyPoint();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha2))
		{
			Player.Instance.GetComponent<MiniCatRider>().OnUnFlyPoint();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha3))
		{
			Player.Instance.GetComponent<MiniCatRider>().OnTabPoint();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.T))
		{
			Player.Instance.GetComponent<GameTutorial>().OnTabPoint();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Q))
		{
			UnityEngine.Camera.mainCamera.GetComponent<Quake>().OnQuake(1f, 4f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F1))
		{
			GameManager.Instance.OnFastBoost();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.D))
		{
			Player.Instance.m_playerCharacter.m_stamina = 1f;
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F3))
		{
			BackgroundManager.Instance.OnChangeBackground();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.B))
		{
			Player.Instance.OnFever();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S))
		{
			Player.Instance.m_shield.GetComponent<Shield>().AddShield();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.H))
		{
			Player.Instance.m_playerCharacter.OnHeal(-1f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.J))
		{
			Player.Instance.OnSpringJump();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.G))
		{
			Player.Instance.OnGiant(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.M))
		{
			Player.Instance.OnMagnet(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
		{
			Player.Instance.OnFast(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.V))
		{
			Player.Instance.OnAvoid(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.R))
		{
			Player.Instance.OnRain(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F9))
		{
			Player.Instance.OnMagicFood(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F10))
		{
			Player.Instance.OnMagicCoin(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F11))
		{
			Player.Instance.OnGlitterFood(0f);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F12))
		{
			Player.Instance.OnGlitterCoin(0f);
		}
	}
}
