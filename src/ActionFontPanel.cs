/*
 * Restarts the animation on this object whenever ShowEffect is called, and keeps the requested
 * action type. The static Instance property gives access to the most recently constructed panel.
 */
using UnityEngine;

public class ActionFontPanel : MonoBehaviour {

    public enum ActionType {
        HURDLE_SIDE,
        FAST,
        MAGNET,
        GIANT,
        MAGIC_FOOD,
        MAGIC_COIN,
        GLITTER_FOOD,
        GLITTER_COIN,
    }

    private ActionType m_currentType;
    public UISprite m_sprite;


    private static ActionFontPanel m_instance;

    public ActionFontPanel() : base() {
        // Each construction overwrites the static reference, so only the last panel created is
        // reachable through Instance.
        m_instance = this;
    }

    public static ActionFontPanel Instance
    {
        get
        {
            return m_instance;
        }
    }

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void ShowEffect(ActionType type)
    {
        m_currentType = type;
        // Stopping before playing makes each call start the default clip again.
        gameObject.animation.Stop();
        gameObject.animation.Play();
    }
}
