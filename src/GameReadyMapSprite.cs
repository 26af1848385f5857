/*
 * Each frame sets the treasure-map icon: the chosen map's sprite when a treasure map boost (list
 * index 3) is owned, otherwise a default ready icon.
 */
using UnityEngine;
using Server;

public class GameReadyMapSprite : MonoBehaviour
{
    public UISprite m_mapSpriteIcon;


	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (BoostManager.Instance.m_boostList[3].m_boostInfo.m_boostCount > 0)
        {
            // The stored index is zero-based, so 0 gives "map01" and 4 gives "map05".
            m_mapSpriteIcon.spriteName = string.Format("map{0:00}",PlayerPrefs.GetInt("BOOST_MAP")+1);
            m_mapSpriteIcon.MakePixelPerfect();
        }
        else
        {
            m_mapSpriteIcon.spriteName = "ready_icon4";
            m_mapSpriteIcon.MakePixelPerfect();
        }

    }
}
