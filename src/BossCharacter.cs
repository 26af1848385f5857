/*
 * Plain data holder for a boss's hit points, positions and clear points.
 */
using UnityEngine;

public class BossCharacter {
    public float m_HP_max;
    public float m_HP;

    public Vector3 m_heartPosition;
    public Vector3 m_Position;

    public int m_bossClearPoint;

    public BossCharacter(){
    }
}
