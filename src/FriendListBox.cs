/*
 * Keeps a FriendPanel and exposes the most recently constructed instance through the static
 * Instance, so other code can call RepaintFriendList to rebuild the list.
 */
using UnityEngine;

// 서버가 주는 포인트대로 표시하여 준다.
// 그러하니 계산하지 말도록...
public class FriendListBox : MonoBehaviour
{
    public FriendPanel m_panel;
    private static FriendListBox m_instance;
    public FriendListBox()
    {
        m_instance = this;
    }
    public static FriendListBox Instance
    {
        get { return m_instance; }
    }
    void Start()
    {
        
    }
        
    void Update()
    {
        
    }

    public void RepaintFriendList()
    {
        m_panel.RepaintList();
    }
    
}
