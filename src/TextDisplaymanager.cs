/*
 * Keeps a first-in, first-out queue of ticker messages for TextDisplayLabel. While enabled, a
 * coroutine asks the server for display board data every 60 seconds and raises m_isSendRequest.
 * Update then waits for the client's received flag and copies the board list into the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server;

public class TextDisplaymanager : MonoBehaviour {

	LinkedList<DisplayMessege> m_messeges;
	bool isStartCorutine;
	//메신저 요청한 상태

	bool m_isSendRequest = true;
	//60초마다 갱신
	// Use this for initialization
	void Start () {
		m_messeges = new LinkedList<DisplayMessege>();
	}
	
	// Update is called once per frame
	void Update () {
		//수신 시. 
		if(m_isSendRequest && ApplicationManager.Instance.m_gameNetClient.m_receivedDisplayText)
		{
			m_isSendRequest = false;
			GetMesseges();
		}
	}

	void OnEnable()
	{
		// OnDisable clears this flag, so the next enable starts a fresh request loop.
		if (!isStartCorutine) {
			isStartCorutine = true;
			StartCoroutine(OnGetMesseges());
		}
	}
	void OnDisable()
	{
		isStartCorutine = false;
	}

	void GetMesseges()
	{
		LinkedList<DisplayInfo> messges = ServerData.Instance.m_displayBoard.m_displayInfoList;

		// Every entry is appended on each copy, with no check against messages already queued.
		foreach(DisplayInfo varData in messges)
		{
			DisplayMessege newMessage = new DisplayMessege();
			newMessage.text = varData.m_message;
			newMessage.name = varData.m_userNickname;

			m_messeges.AddLast(newMessage);
		}
	}

	void RequestMesseges()
	{		
		m_isSendRequest = true;
		ApplicationManager.Instance.m_gameNetClient.RequestDisplayBoardInfo();
	}

	IEnumerator OnGetMesseges()
	{
		while(true)
		{
			yield return new WaitForSeconds(60);
			RequestMesseges();
			//메신저 받아옴
		}

	}

	public DisplayMessege GetMessege()
	{		
		//비었다면 
		if(m_messeges.Count == 0)
		{
			return null;
		}
		DisplayMessege newMessege = m_messeges.First.Value;
		m_messeges.RemoveFirst();
		return newMessege;
	}
}
