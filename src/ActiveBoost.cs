/*
 * Holds up to two boosts for one icon and shows one of them at a time. SetBoost fills the first
 * slot and draws it at once. AddBoost fills the second slot without drawing it. ChangeBoost
 * switches the icon between the two slots. Each slot accepts a boost only once, and later calls
 * return false.
 */
using UnityEngine;

public class ActiveBoost : MonoBehaviour {

    public UISprite m_icon;

    private Boost m_boost;
    private Boost m_boostSecond;

    private Boost m_currentBoost;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool SetBoost(Boost boost)
    {
        if (m_boost != null )
        {
            return false;
        }

        m_boost = boost;
        DrawBoost(m_boost);

        return true;
    }

    public bool AddBoost(Boost boost)
    {
        if (m_boostSecond != null)
        {
            return false;
        }

        m_boostSecond = boost;

        return true;
    }

    public void ChangeBoost()
    {
        // The toggle compares against the first slot. If nothing has been drawn and the first slot
        // is empty, both values are null and the second slot is drawn.
        if (m_currentBoost == m_boost)
        {
            DrawBoost(m_boostSecond);
        }
        else
        {
            DrawBoost(m_boost);
        }
    }


    private void DrawBoost(Boost boost)
    {
        m_currentBoost = boost;

        // A null boost hides the icon and leaves its sprite name unchanged.
        if (m_currentBoost == null)
        {
            m_icon.enabled = false;
        }
        else
        {
            m_icon.enabled = true;
            // The sprite name ends with the boost type's numeric value, so a type of 3 gives
            // ingame_boost_3.
            m_icon.spriteName = string.Format("ingame_boost_{0}", (short)m_currentBoost.m_boostType);
            m_icon.MakePixelPerfect();
        }

    }



}
