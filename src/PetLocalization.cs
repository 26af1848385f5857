/*
 * Holds a localized name and two info texts for one pet or jewelry id, set only by the constructor
 * and read-only afterwards.
 */
using UnityEngine;

public class PetLocalization
{
    public PetLocalization(string name, string info1, string info2)
    {
        m_name = name;
        m_info1 = info1;
        m_info2 = info2;
    }

    public string m_name
    {
        get;
        private set;
    }

    public string m_info1
    {
        get;
        private set;
    }

    public string m_info2
    {
        get;
        private set;
    }
}
