/*
 * Scene singleton: whichever of Awake or the instance getter finds an object first stores it and
 * calls Init once, and later copies don't replace it. With none in the scene, the getter logs an
 * error and returns null. Quitting clears the reference.
 */
using UnityEngine;

public abstract class MonoSingleton <T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;

	public static T instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if (m_Instance == null)
                    Debug.LogError("No instance of " + typeof(T).ToString());
                else
                    m_Instance.Init();
            }

            return m_Instance;
        }
    }
	
	void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this as T;
            m_Instance.Init();
        }
    }

    public virtual void Init()
    {
    }
    
    void OnApplicationQuit()
    {
        m_Instance = null;
    }
}
