/*
 * Holds a localized name and info text for one id, set only by the constructor.
 */
using UnityEngine;

public class ObjectBaseLocalization
{
    public ObjectBaseLocalization(string name, string info)
    {
        m_name = name;
        m_info = info;
    }

    public string m_name
    {
        get;
        private set;
    }

    public string m_info
    {
        get;
        private set;
    }
}
