/*
 * Fills the draggable recommendation list from the client's cached recommended friends, binding
 * each row's FriendAddItem to one entry, on Start and on each RepaintList call.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecommendPanel : MonoBehaviour {
	public UIDraggablePanel2 DragPanel;
	public UIGrid Grid;

	// Use this for initialization
	void Start () {
		RepaintList ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
	}

	public void RepaintList()
	{
		List<Server.FriendInfo> recommendUserList = ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendRecommand;
		
		DragPanel.Init (recommendUserList.Count, delegate(UIListItem item, int index) {
			// A null entry is only logged and keeps the row's previous content.
			if (recommendUserList[index] == null) {
				Debug.Log("널이네");
			} else {
				FriendAddItem friendItem = item.Target.GetComponent<FriendAddItem> ();
				friendItem.SetUserInfo (recommendUserList [index]);
			}
		});
		
		Grid.Reposition ();
		DragPanel.ResetPosition ();
	}

}
