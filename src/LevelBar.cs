using UnityEngine;
using System.Collections.Generic;

public class LevelBar : MonoBehaviour
{
    public List<GameObject> m_levelbarList;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Level n turns on n - 1 bars, so level 1 shows none; the list must hold at least level - 1
    /// entries.
    /// </summary>
    public void SetLevel(int value)
    {
        foreach (GameObject levelbar in m_levelbarList)
        {
            levelbar.SetActive(false);
        }

        for (int i = 0; i < value - 1; i++)
        {
            m_levelbarList[i].SetActive(true);
        }
    }
}
