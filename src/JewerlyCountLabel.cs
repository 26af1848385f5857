/*
 * Displays the owned and total jewelry counts as "have/total" in the UILabel on the same object,
 * and rewrites the text only when the owned count changes.
 */
using UnityEngine;

public class JewerlyCountLabel : MonoBehaviour
{
    UILabel m_label;
    int m_count;

    public JewerlyCountLabel()
    {
    }
    // Use this for initialization
    void Start()
    {
        m_label = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        // m_count starts at 0, so while the owned count is 0 the label is never written and keeps
        // its scene text.
        if (m_count != JewelryManager.Instance.GetHaveCount())
        {
            m_count = JewelryManager.Instance.GetHaveCount();
            m_label.text = string.Format("{0}/{1}",
                JewelryManager.Instance.GetHaveCount(),
                JewelryManager.Instance.GetTotalCount()); 
        }
    }
}
