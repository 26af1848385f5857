using UnityEngine;

/// <summary>
/// Attach beside a UILabel whose text is a localization key; translation runs each time the object
/// is enabled.
/// </summary>
public class MLocalization : MonoBehaviour 
{
    UILabel m_label;
	// Use this for initialization
	void Awake () 
    {
        // Without a UILabel on the same object, OnEnable does nothing.
        m_label = GetComponent<UILabel>();
	}

    void Start()
    {

    }

    void OnEnable()
    {
        if (m_label != null)
        {
            // This calls Instance, which creates the manager when none exists yet.
            LocalizationManager.Instance.SetText(m_label);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
