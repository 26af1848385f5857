/*
 * Shows one heart object per heart the player has, activating the first entries of m_heartList and
 * hiding the rest. Update redraws only when the count changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Heart : MonoBehaviour {

    public List<GameObject> m_heartList;
    private int m_heartCount;

    // Use this for initialization
    void Start()
    {
        // Forced because m_heartCount starts at 0, so with zero hearts the check would skip and
        // leave the objects as the scene set them.
        DrawHeart(true);
    }

    // Update is called once per frame
    void Update()
    {
        DrawHeart();
    }

    private void DrawHeart(bool force = false)
    {
        if (!force && m_heartCount == ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart)
        {
            return;
        }

        m_heartCount = ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart;

        int index = 0;

        foreach (GameObject heart in m_heartList)
        {
            // Post-increment compares the zero-based position: with 3 hearts, entries 0 to 2 show
            // and later ones hide.
            if (index++ < m_heartCount)
            {
                heart.SetActive(true);
            }
            else
            {
                heart.SetActive(false);
            }
        }
    }
}
