/*
 * Records one placed tile: its name, world position, scale, tk2d animation identifiers and
 * gameplay type. It is built from a scene object during stage conversion and stored through Write
 * and Read, which must keep the same field order.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class TileObjectInfo
{
  public string m_name;    // tileMap object name
  public Vector3 m_pos = new Vector3();   // Transform
  public Vector3 m_scale = new Vector3();   // sclae

  public int m_animationNameHash;  // tk2dAnimator
  public int m_clipID;       // tk2dAnimatedSprite
  public string m_clipName;       // tk2dAnimatedSprite
  public Tile.Type m_tileType;     // Eat, Board, Hurdle

  public TileObjectInfo() {}
  
  public TileObjectInfo(GameObject obj, float stagePos)
  {
    m_name = obj.name;
		m_pos = obj.transform.position;
    
    // Shifts x by the segment offset passed in, for example a tile at x 200 in the second segment
    // is stored at 1820.
    m_pos.x += stagePos;

    m_scale = obj.transform.localScale;

    tk2dAnimatedSprite animator = obj.GetComponent<tk2dAnimatedSprite>();
    if( animator != null )
    {
      // With an animator but no animation library, the constructor stops here, leaving the type
      // and animation fields at their defaults.
      if( animator.anim == null )
        return;
        
      // Patch!!
      if(obj.name == "Food0")
      {
        // An object named Food0 showing the food1 clip is switched to food0 on the scene object's
        // animator before its clip id is recorded.
        if( animator.clipId == animator.GetClipIdByName("food1") )
          animator.clipId = animator.GetClipIdByName("food0");
      }
      m_tileType = GetType(obj);
      m_animationNameHash = animator.anim.name.GetHashCode();
      m_clipID = animator.clipId;
      
      // Playing first lets CurrentClip match clipId before its name is read.
      animator.Play();
      m_clipName = animator.CurrentClip.name;
    }
	}
	
	// Check Type
	// Enimey - Eat, Board - Board, Hurdle - Hurdle
	private Tile.Type GetType(GameObject obj)
	{
	  // by tag
	  if( obj.tag == "Hurdle" || obj.name.Contains("Hurdle") || obj.name.Contains("Wall"))
	  {
      // Tag or name checks come first, so an object named "StoneWall" is a Hurdle even if its
      // animation name contains "Stage".
      return Tile.Type.Hurdle;
	  }
	  else if( obj.GetComponent<tk2dAnimatedSprite>()!=null && obj.GetComponent<tk2dAnimatedSprite>().anim.name.Contains("Stage"))
	  {
      return Tile.Type.Board;
	  }
	  
	  return Tile.Type.Eat;
	}
  
  public void Read(BinaryReader reader)
  {
    m_name = reader.ReadString();

    // Byte values that are not Board, Eat, Hurdle or TouchPoint are read as Eat.
    m_tileType = (Tile.Type)reader.ReadByte();
    // Error Check!!
    if( m_tileType != Tile.Type.Board && 
        m_tileType != Tile.Type.Eat && 
        m_tileType != Tile.Type.Hurdle && 
        m_tileType != Tile.Type.TouchPoint )
    {
      m_tileType = Tile.Type.Eat;
    }
    
    m_pos.x = reader.ReadSingle();
    m_pos.y = reader.ReadSingle();
    m_pos.z = reader.ReadSingle();
    
    m_scale.x = reader.ReadSingle();
    m_scale.y = reader.ReadSingle();
    // Only x and y scale are stored, so z is always restored as 1.
    m_scale.z = 1.0f;

    m_animationNameHash = reader.ReadInt32();
    
    m_clipID = reader.ReadInt32();
    m_clipName = reader.ReadString();
  }
  
  public void Write(BinaryWriter writer)
  {
    // Field order here must match Read: string, type byte, three position floats, two scale
    // floats, two int32s, string.
    writer.Write(m_name);
    writer.Write((byte)m_tileType);
    writer.Write(m_pos.x);
    writer.Write(m_pos.y);
    writer.Write(m_pos.z);

    writer.Write(m_scale.x);
    writer.Write(m_scale.y);
    
    writer.Write(m_animationNameHash);
    writer.Write(m_clipID);
    writer.Write(m_clipName);
  }
}
