/*
 * Holds one stage layout as tile records along one axis, plus a cursor into them. PraseObject
 * builds the records from an object tree, and Write sorts them by that axis before serializing.
 * Read loads them back in the stored order. During play, GetCurrentTile hands out records as the
 * position reaches them, and IsEndOfStage reports when the cursor has passed the last one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class StageObjectsInfo {
	public enum PositionType {
		X,
		Y
	};
	
	public List<TileObjectInfo> m_tileObjectList = new List<TileObjectInfo>();
	public string m_name = string.Empty;
	public List<string> m_backgroundPathList = new List<string>();
	public List<GameObject> m_backgroundObjectList = new List<GameObject>();
	public string m_bossPath = string.Empty;
	public GameObject m_boss;
	
	private int m_currentOffset = 0;
	
	/// <summary>
	/// Selects whether the x or the y coordinate is used in every search, sort and end calculation.
	/// </summary>
	private PositionType m_positionType;
	
	public StageObjectsInfo(PositionType positionType) {
		m_positionType = positionType;
	}
	
	public void Init ()
	{
		m_tileObjectList.Clear ();
		m_currentOffset = 0;
	}
	
	public void ResetGame() {
		m_currentOffset = 0;
	}
	
	/// <summary>
	/// Finds the first record at or past stagePos and steps back one. For example, with records at
	/// 0, 90 and 180 and stagePos 100, the cursor becomes 1. If no record qualifies, the cursor is
	/// unchanged.
	/// </summary>
	public void ResetFromStagePosition(float stagePos) {
		for (int offset = 0; offset < m_tileObjectList.Count; ++offset) {
			bool isActive = false;
			if (m_positionType == PositionType.X) {
				if (m_tileObjectList[offset].m_pos.x >= stagePos) {
					isActive = true;
				}
			} else if (m_positionType == PositionType.Y) {
				if (m_tileObjectList[offset].m_pos.y >= stagePos) {
					isActive = true;
				}
			}
			if (isActive) {
				if (offset > 0) {
					--offset;
				}
				m_currentOffset = offset;
				break;
			}
		}
	}
	
	/// <summary>
	/// Walks obj and all its descendants, after CheckComponent runs on each. Every object with a
	/// Tile becomes a record at stagePos.
	/// </summary>
	public void PraseObject(GameObject obj, float stagePos) {
		if (obj == null)
			return;
		
		CheckComponent (obj);
		
		bool isInsert = false;
		
		if (obj.GetComponent<Tile>() != null) {
			isInsert = true;
		}
		if (isInsert) {
			TileObjectInfo tileObjectInfo = new TileObjectInfo(obj, stagePos);
			m_tileObjectList.Add(tileObjectInfo);
		}
		
		for (int offset = 0; offset < obj.transform.GetChildCount(); offset++) {
			Transform child = obj.transform.GetChild(offset);
			PraseObject(child.gameObject, stagePos);
		}
	}
	
	public void InsertBackgroundPath(string path)
	{
		m_backgroundPathList.Add(path);
	}
	
	/// <summary>
	/// For the Ground, Coin, Food, Item and Hurdle tags, adds a component by name when the object
	/// has no Tile. Other tags are left alone.
	/// </summary>
	private void CheckComponent(GameObject obj) {
		if (obj.tag == "Ground") {
			if (obj.GetComponent<Tile>() == null) {
				obj.AddComponent("MBoard");
			}
		} else if (obj.tag == "Coin") {
			if (obj.GetComponent<Tile>() == null) {
				obj.AddComponent("MEat");
			}
		} else if (obj.tag == "Food") {
			if (obj.GetComponent<Tile>() == null) {
				obj.AddComponent("MEat");
			}
		} else if (obj.tag == "Item") {
			if (obj.GetComponent<Tile>() == null) {
				obj.AddComponent("MEat");
			}
		} else if (obj.tag == "Hurdle") {
			if (obj.GetComponent<Tile>() == null) {
				obj.AddComponent("MHurdle");
			}
		
		} 
	}
	
	/// <summary>
	/// Returns the record at the cursor and advances past it when its coordinate is within 1020 of
	/// mapPos on x, or 660 on y. Otherwise it returns null. Callers loop until null; with sorted
	/// records and mapPos 100 on x, records up to 1120 are handed out.
	/// </summary>
	public TileObjectInfo GetCurrentTile(float mapPos) {
		if (m_currentOffset >= m_tileObjectList.Count)
			return null;
			
		TileObjectInfo checkTileObjectInfo = m_tileObjectList[m_currentOffset];
		bool flag = false;
		if (m_positionType == PositionType.X) {
			if (checkTileObjectInfo.m_pos.x <= mapPos + 1020f) {
				flag = true;
			}
		} else if (m_positionType == PositionType.Y) {
			if (checkTileObjectInfo.m_pos.y <= mapPos + 660f) {
				flag = true;
			}
		}
		
		if (flag) {
			++m_currentOffset;
			return checkTileObjectInfo;
		}
		return null;
	}
	
	public bool IsEndOfStage() {
		if (m_currentOffset >= m_tileObjectList.Count)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// The end is 90 past the last record's coordinate, or 0 for an empty list. For example, a last
	/// record at x 900 gives 990.
	/// </summary>
	public float GetStageEndPosition() {
		if (m_tileObjectList.Count == 0)
			return 0;
		if (m_positionType == PositionType.X)
			return m_tileObjectList[m_tileObjectList.Count - 1].m_pos.x + 90f;
		else
			return m_tileObjectList[m_tileObjectList.Count - 1].m_pos.y + 90f;
	}

	public List<float> GetStageStaminaPosition() {
		List<float> l_stamina = new List<float> ();
		foreach (TileObjectInfo tileObjectInfo in m_tileObjectList) {
			if (tileObjectInfo.m_clipName.Contains("stamina")) {
				l_stamina.Add (m_positionType == PositionType.X ? tileObjectInfo.m_pos.x : tileObjectInfo.m_pos.y);
			}
		}
		return l_stamina;
	}
	
	/// <summary>
	/// Replaces the record list with a count-prefixed sequence. The cursor and position type are
	/// left unchanged.
	/// </summary>
	public void Read(BinaryReader reader) {
		m_name = reader.ReadString ();
		int tileObjectListCount = reader.ReadInt32 ();
		
		m_tileObjectList = new System.Collections.Generic.List<TileObjectInfo> (tileObjectListCount);
		for (int offset = 0; offset < tileObjectListCount; ++offset) {
			TileObjectInfo tileObjectInfo = new TileObjectInfo ();
			tileObjectInfo.Read (reader);
			m_tileObjectList.Add (tileObjectInfo);
		}
	}
	
	public void Write(BinaryWriter writer) {
		if (m_positionType == PositionType.X) {
			m_tileObjectList.Sort(delegate(TileObjectInfo left, TileObjectInfo right) {
				if (left.m_pos.x > right.m_pos.x)
					return 1;
				else if (left.m_pos.x < right.m_pos.x)
					return -1;
				return 0;
			});
		} else if (m_positionType == PositionType.Y) {
			m_tileObjectList.Sort(delegate(TileObjectInfo left, TileObjectInfo right) {
				if (left.m_pos.y > right.m_pos.y)
					return 1;
				else if (left.m_pos.y < right.m_pos.y)
					return -1;
				return 0;
			});		
		}
		writer.Write(m_name);
		writer.Write(m_tileObjectList.Count);
		foreach (TileObjectInfo tileObjectInfo in m_tileObjectList) {
			tileObjectInfo.Write(writer);
		}
	}
}
