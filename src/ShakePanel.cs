/*
 * Lists users returned by a shake request. In READY, Update samples the accelerometer (or the Tab
 * key), and a strong enough change moves to FINDING, which sends a shake insert request. When that
 * answers, a coroutine waits five seconds and requests the shake list, whose answer moves to
 * RESULT and fills the draggable list from m_friends.m_friendShake. Retry returns to READY, and
 * each state change also updates ShakeAni and the retry button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Server;

public class ShakePanel : ButtonClickHandler {
	public enum StateType : int
	{
		READY = 0,
		FINDING = 1,
		RESULT = 2,
	};
	/// <summary>
	/// Seconds between acceleration samples.
	/// </summary>
	private float checkDelay = 0.1f;
	public UIDraggablePanel2 DragPanel;
	public UIGrid Grid;
	public ShakeAni m_shakeAni;
	public GameObject m_retryButton;
	private float currentDelay;
	private Vector3 lastAccelatePosition;
	private bool isCanCheckShack;
	private bool isShack;
	private float speed = 0.0f;
	/// <summary>
	/// Grace period after entering READY during which the last acceleration is only recorded and no
	/// shake is detected; reset to 0.5 on each READY.
	/// </summary>
	private float shakeStartDelay = 0.5f;

	public GameObject m_notFoundPanel;

	private StateType m_currentState;

	// Use this for initialization
	void Start () {
		RegisterButtonClickFuntion(m_retryButton,new OnClickFunction(OnClickRetryButton));
	}

	void OnEnable()
	{
		ChangeState(StateType.READY);
	}

	private void OnDisable()
	{
		m_retryButton.SetActive(false);
		m_notFoundPanel.SetActive(false);
	}

	void ChangeState(StateType stateType)
	{
		m_currentState = stateType;
		switch (m_currentState) {
		case StateType.READY:
			m_notFoundPanel.SetActive(false);
			shakeStartDelay = 0.5f;
			ClearList();
			m_shakeAni.SetState (m_currentState);
			m_retryButton.SetActive(false);
			break;
		case StateType.FINDING:
			RequestShakeInsert();
			ClearList();
			m_shakeAni.SetState (m_currentState);
			m_retryButton.SetActive(false);
			break;
		case StateType.RESULT:
			m_shakeAni.SetState (m_currentState);
			m_retryButton.SetActive(true);
			RepaintList();
			break;
		}
	}

	void OnClickRetryButton()
	{
		ChangeState(StateType.READY);
	}

	void RequestShakeInsert()
	{
		ApplicationManager.Instance.m_gameNetClient.RequestShakeInsert(new GameNetClient.RequestInfo(ShakeInsertRequestDelegate, false, false));
	}

	IEnumerator RequestList (float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		ApplicationManager.Instance.m_gameNetClient.RequestShakeList(new GameNetClient.RequestInfo(ShakeListRequestDelegate, false, false));
	}

	/// <summary>
	/// Moves to RESULT whatever the error code.
	/// </summary>
	private void ShakeListRequestDelegate(NetErrorDefine netErrorDefine)
	{	
		ChangeState(StateType.RESULT);
	}

	/// <summary>
	/// The error code is ignored; the list is requested five seconds later in every case.
	/// </summary>
	private void ShakeInsertRequestDelegate (NetErrorDefine netErrorDefine)
	{
		StartCoroutine(RequestList(5.0f));
	}

	// Update is called once per frame
	void Update () {
		
		switch (m_currentState) {
		case StateType.READY:
			if (shakeStartDelay > 0) {
				shakeStartDelay -= Time.deltaTime;
				lastAccelatePosition = Input.acceleration;
				return;
			}
			currentDelay += Time.deltaTime;
			if (currentDelay > checkDelay)
			{
				currentDelay = 0;
				Vector3 x = Input.acceleration;

				// Compares the summed axes of two samples about 0.1 s apart: a change from
				// (0,-1,0) to (2,1,0) gives |-1 - 3| = 4, above 3, so FINDING begins.
				speed = Mathf.Abs((lastAccelatePosition.x + lastAccelatePosition.y + lastAccelatePosition.z) - (x.x + x.y + x.z));
				if(speed > 3.0f)
				{					
					isShack = true;
					speed = 0f;
					ChangeState(StateType.FINDING);
				}
				lastAccelatePosition = x;
			}
			break;
		}
		
		// Tab starts FINDING too, but only from READY.
		if(Input.GetKeyDown(KeyCode.Tab))
		{
			switch (m_currentState) {
			case StateType.READY:
				ChangeState(StateType.FINDING);
				break;
			}
		}
	}

	/// <summary>
	/// Initialises the list with zero items, emptying it.
	/// </summary>
	void ClearList()
	{
		List<FriendInfo> recommendUserList = new List<FriendInfo>();

		DragPanel.Init(recommendUserList.Count, delegate(UIListItem item, int index) {
			FriendAddShakeItem info = item.Target.GetComponent<FriendAddShakeItem>();
			info.SetUserInfo(recommendUserList[index]);
		});

		Grid.Reposition();
		DragPanel.ResetPosition();	
	}

	public void RepaintList()
	{
		List<FriendInfo> recommendUserList = ApplicationManager.Instance.m_gameNetClient.m_friends.m_friendShake;
		
		// The callback reads the shared friend list at each index, so the list must not shrink
		// while items are bound.
		DragPanel.Init(recommendUserList.Count, delegate(UIListItem item, int index) {
			FriendAddShakeItem info = item.Target.GetComponent<FriendAddShakeItem>();
			info.SetUserInfo(recommendUserList[index]);
		});
		
		Grid.Reposition();
		DragPanel.ResetPosition();

		// An empty result shows the not-found panel; READY and OnDisable hide it again.
		if (recommendUserList.Count == 0) {
			m_notFoundPanel.SetActive(true);
		}
	}
}
