using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a stage prefab and lists its map tiles in order; StagesInfo.Convert lays them out 1620
/// units apart.
/// </summary>
public class StageMap : MonoBehaviour
{
	public List<GameObject> m_mapTileList = new List<GameObject>();
}
