/*
 * Shows or hides a shop tag badge for a display type. Hot, Recommand and New set localized text
 * and a box sprite and show the tag, while None or any other value hides it.
 */
using UnityEngine;
using Server;

public class ShopTag : MonoBehaviour
{
    public UILabel m_label;
    public UISprite m_icon;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {        
    }

    public void SetType(Display.DisplayType type)
    {
        bool hasEvent = false;

        switch (type)
        {
            case Display.DisplayType.None:
                {
                    hasEvent = false;
                }break;
            case Display.DisplayType.Hot:
                {
                    m_label.text = LocalizationManager.Instance.GetText("hot");
                    // Hot and New share the tag_box_1 sprite and differ only in their text;
                    // Recommand uses tag_box_0.
                    m_icon.spriteName = "tag_box_1";
                    hasEvent = true;
                }break;
            case Display.DisplayType.Recommand:
                {
                    m_label.text = LocalizationManager.Instance.GetText("추천");                    
                    m_icon.spriteName = "tag_box_0";
                    hasEvent = true;
                }break;
            case Display.DisplayType.New:
                {
                    m_label.text = LocalizationManager.Instance.GetText("new");                    
                    m_icon.spriteName = "tag_box_1";
                    hasEvent = true;
                }break;
            default:
                hasEvent = false; break;
        }        

        // The label and icon are left unchanged when the tag is hidden.
        gameObject.SetActive(hasEvent);
    }
    
}
