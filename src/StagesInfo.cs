/*
 * Holds the list of stage tile layouts in m_stageList, which every method here reads or rebuilds.
 * Convert builds the list from scene objects carrying a StageMap, and Save writes it as an int32
 * stage count followed by each stage's own Write output. The Load overloads rebuild it from binary
 * data or from a ready tile list. Callers then look stages up by index or by name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class StagesInfo
{
  public List<StageObjectsInfo> m_stageList = new List<StageObjectsInfo>();
  
  public StagesInfo()
	{
	}
	
	public void Init()
  {
    m_stageList.Clear();
  }	
	
	/// <summary>
	/// Sums the tile counts of every stage; an empty list gives 0.
	/// </summary>
	public int GetTotalObjectCount()
	{
	  int totalCount = 0;
	  
	  foreach( StageObjectsInfo stageObjectInfo in m_stageList )
	  {
	    totalCount += stageObjectInfo.m_tileObjectList.Count;
	  }
	  
	  return totalCount;
	}
	
	/// <summary>
	/// Returns the first stage whose name matches exactly, or null. Stages made from null entries
	/// in Convert have no name set.
	/// </summary>
	public StageObjectsInfo FindStage(string name)
	{
	  foreach( StageObjectsInfo stageObjectInfo in m_stageList )
	  {
	    if( stageObjectInfo.m_name == name )
	      return stageObjectInfo;
	  }
	  
	  return null;
	}
	
	/// <summary>
	/// Indices outside 0 to Count-1 give null rather than throwing.
	/// </summary>
	public StageObjectsInfo GetStage(int stageNumber)
	{
	  if( stageNumber < 0 || stageNumber >= m_stageList.Count )
	    return null;
	  
	  return m_stageList[stageNumber];
	}
	
	/**
	 * Convert to MapTileObjectList
	 * 
	 * @param stageList
	 *
	 */
	public void Convert(GameObject[] stageList)
	{
	  // Clears the list first, so each call replaces earlier contents.
	  Init();
	  
	  foreach( GameObject stage in stageList )
	  {
      // A stage entry is added before the null and StageMap checks, so stage indices stay aligned
      // with the input array even for empty entries.
      StageObjectsInfo stageObject = new StageObjectsInfo(StageObjectsInfo.PositionType.X);
      m_stageList.Add( stageObject );

	    if( stage == null )
	      continue;
	      
      stageObject.m_name = stage.name;
      
      StageMap stageMap = stage.GetComponent<StageMap>();
      
      if( stageMap == null )
        continue;

      float stagePos = 0.0f;
      
      foreach( GameObject mapTile in stageMap.m_mapTileList )
      {
        stageObject.PraseObject(mapTile, stagePos);
        
        // Each map tile segment is offset 1620 units further along x: the first is at 0, the
        // second at 1620, the third at 3240, so all segments form one continuous strip.
        stagePos += 1620.0f;
      }
    }
 	}
 	
 	public void Save(string saveFileName)
 	{
    // Writes the stage count, then each stage in list order; Load(string) reads them back in the
    // same order.
    FileStream stream = new FileStream(saveFileName, FileMode.OpenOrCreate, FileAccess.Write);
    BinaryWriter writer = new BinaryWriter(stream);
    
    // Write stage count
    writer.Write(m_stageList.Count);
 	  
 	  foreach( StageObjectsInfo stageObjectInfo in m_stageList )
      stageObjectInfo.Write(writer);

    writer.Close();
    stream.Close();
 	}
 	
 	public void Load(TextAsset stage)
 	{
    if( stage == null )
      return;

    MemoryStream stream = new MemoryStream(stage.bytes);
    BinaryReader reader = new BinaryReader(stream);
    
    // Read stage count
    int stageCount = reader.ReadInt32();
    
    StageObjectsInfo stageObject = new StageObjectsInfo(StageObjectsInfo.PositionType.X);
    m_stageList.Add(stageObject);    
    stageObject.Read(reader);
    
    reader.Close();
    stream.Close();
 	}
 	
	public void Load(string loadAssetName)
	{
	  // Clears the list, then creates one stage per count read from the header, each consuming its
	  // bytes from the stream in sequence.
	  Init();

    TextAsset stage = Resources.Load(loadAssetName, typeof(TextAsset)) as TextAsset;
    MemoryStream stream = new MemoryStream(stage.bytes);
    BinaryReader reader = new BinaryReader(stream);
    
    // Read stage count
    int stageCount = reader.ReadInt32();
    
    for( int count = 0; count < stageCount; ++count )
    {
	    StageObjectsInfo stageObject = new StageObjectsInfo(StageObjectsInfo.PositionType.X);
	    m_stageList.Add(stageObject);    
      
      stageObject.Read(reader);
    }
    
    reader.Close();
    stream.Close();
  }
  
	public void Load(List<TileObjectInfo> stageList)
	{
    StageObjectsInfo stageObject = new StageObjectsInfo(StageObjectsInfo.PositionType.X);
    m_stageList.Add(stageObject);
    
    // The passed list becomes this stage's tile list by reference, not by copy.
    stageObject.m_tileObjectList = stageList;
  }
}
