using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rain item: while it runs, every pickup that comes on screen drops down onto the boards below
/// (Tile.OnRain), so the runner can take it without jumping.
/// </summary>
public class PlayerEffectRain : TimeBasedController
{
	// Pickups already sent falling in this effect, so each one starts its fall once.
	private List<GameObject> m_rainList = new List<GameObject>();

	public override void Start()
	{
		base.Start();
	}

	public override void OnEnable()
	{
		base.OnEnable();
	}

	public override void OnDisable()
	{
		base.OnDisable();

		m_rainList.Clear();
	}

	public override void Update()
	{
		base.Update();

		if (!ObjectManager.Instance.m_activeGameObjectDictionary.ContainsKey(Tile.Type.Eat))
		{
			return;
		}

		foreach (GameObject eat in ObjectManager.Instance.m_activeGameObjectDictionary[Tile.Type.Eat])
		{
			// 854 is the right edge of the screen.
			if (!eat.activeInHierarchy || eat.transform.position.x > 854 || m_rainList.Contains(eat))
			{
				continue;
			}

			m_rainList.Add(eat);
			eat.GetComponent<Tile>().OnRain();
		}
	}
}
