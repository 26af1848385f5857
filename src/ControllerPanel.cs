/*
 * Turns the jump and slide on-screen buttons into per-button touch states, and wires up the pause
 * and record buttons. Each Update polls the pressed flag of the first two buttons and moves an int
 * code per button through 1 for down, 2 for held, -1 for released and -2 for idle. Down and
 * released last one frame each. GetTouchState maps these codes to the State enum, either for one
 * button or combined across both.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerPanel : ButtonClickHandler
{
	public enum KeyType
	{
		Jump,
		Slide,
	}

	public struct KeyInput
	{
		public bool m_active;
		public int m_fingerId;
	}

	public enum State
	{
		DOWN,
		PRESS,
		UP,
		NONE
	}

	private KeyInput m_jumpKeyInput;
	private KeyInput m_slideKeyInput;

	PlayerMove m_playerMove;

	GameTutorial m_tutorial;

	public List<GameObject> m_controllButtons;
	public GameObject m_pauseButton;
	public GameObject m_recButton;

	private GameObject m_jumpButton;
	private GameObject m_slideButton;

	private static ControllerPanel m_instance;

	public static ControllerPanel Instance 
	{ 
		get {return m_instance;}
	}
	
	/// <summary>
	/// The constructor puts each new instance in the static field, so Instance returns the last one
	/// created.
	/// </summary>
	public ControllerPanel()
	{
		m_instance = this;
	}

	/// <summary>
	/// Holds one state code per control button, in m_controllButtons order: index 0 is jump and 1
	/// is slide.
	/// </summary>
	int[] touchState = new int[2];

	void Awake()
	{
		m_jumpButton = m_controllButtons[0];
		m_slideButton = m_controllButtons[1];

		RegisterButtonClickFuntion(m_jumpButton, OnClickJumpButton);
		RegisterButtonClickFuntion(m_slideButton, OnClickSlideButton);
		RegisterButtonClickFuntion(m_pauseButton, OnClickPauseButton);
		RegisterButtonClickFuntion(m_recButton,OnClickRecButton);

		// The record button is hidden when a network-client flag is set or recording is not
		// supported.
		if(ApplicationManager.Instance.m_gameNetClient.m_isIOSReview || !EveryplayManager.Instance.IsSupport())
		{
			m_recButton.SetActive(false);
		}

		m_jumpKeyInput = new KeyInput();
		m_jumpKeyInput.m_active = false;
		m_jumpKeyInput.m_fingerId = -1;

		m_slideKeyInput = new KeyInput();
		m_slideKeyInput.m_active = false;
		m_slideKeyInput.m_fingerId = -1;

		// For country code "ch" the two buttons swap screen positions, but their input indices
		// stay the same.
		if(LocalizationManager.Instance.GetContry() == "ch")
		{
			Vector3 temp = m_jumpButton.transform.position;
			m_jumpButton.transform.position = m_slideButton.transform.position;
			m_slideButton.transform.position = temp;
		}
	}

	void Start () 
	{
	}

	void OnDisable()
	{
		m_slideKeyInput.m_active = false;
	}

	void Update () 
	{	
		UpdateMobileInput();
	}

	private void OnClickJumpButton()
	{
	}
	
	private void OnClickSlideButton()
	{
	}
	
	private void OnClickPauseButton()
	{
		ApplicationManager.Instance.OnGamePause();
	}

	private void OnClickRecButton()
	{
		// Disabling the collider blocks more record clicks while recording runs.
		m_recButton.GetComponent<BoxCollider>().enabled = false;
		m_recButton.GetComponentInChildren<UISprite>().spriteName = "rec";
		m_recButton.GetComponentInChildren<UISprite>().MakePixelPerfect();

		m_recButton.GetComponentInChildren<Animator>().SetBool("rec", true);
		EveryplayManager.Instance.StartRecording();
	}

	public State GetTouchState(int index)
	{
		return GetState(touchState[index]);
	}

	State GetState(int i)
	{
		switch(i)
		{
		case 1:
			return ControllerPanel.State.DOWN;
		case 2:
			return ControllerPanel.State.PRESS;
		case -1:
			return ControllerPanel.State.UP;
		case -2:
			return ControllerPanel.State.NONE;
		default:
			return ControllerPanel.State.NONE;
		}
	}
	
	/// <summary>
	/// Returns DOWN or UP at once for the first one found in array order; otherwise PRESS wins over
	/// NONE. For example, codes {2, 1} give DOWN and {2, -2} give PRESS.
	/// </summary>
	public State GetTouchState( )
	{
		State state = State.NONE;
		foreach(int i in touchState)
		{
			if(GetState(i) == State.DOWN)
			{
				return State.DOWN;
			}
			else if(GetState(i) == State.UP)
			{
				return State.UP;
			}
			else if(GetState(i) == State.PRESS)
			{
				state = State.PRESS;
			}
		}

		return state;
	}

	void UpdatePCInput()
	{
		for(int i=0; i<touchState.Length; ++i)
		{
			if(touchState[i] == -1)
			{
				touchState[i] = -2;
			}

			if(touchState[i] == 1)
			{
				touchState[i] = 2;
			}
		}
		
		for(int i=0; i<touchState.Length; ++i)
		{
			if(Input.GetMouseButtonDown(i))
			{
				touchState[i] = 1;
			}
			
			if(Input.GetMouseButtonUp(i))
			{
				touchState[i] = -1;
			}
		}
	}

	void UpdateMobileInput()
	{
		// First ages last frame's one-frame codes, so released becomes idle and down becomes held.
		for(int i=0; i<touchState.Length; ++i)
		{
			if(touchState[i] == -1)
			{
				touchState[i] = -2;
			}
			
			if(touchState[i] == 1)
			{
				touchState[i] = 2;
			}
		}

		for(int i=0; i<touchState.Length; ++i)
		{	
			if(m_controllButtons[i].GetComponent<MImageButton>().m_isPressed)
			{
				// Only an idle or released button (code <= 0) starts a new press, so a held button
				// stays at 2.
				if(touchState[i] <= 0)
				{
					touchState[i] = 1;
				}
			}
			else
			{
				if(touchState[i] >= 0)
				{
					touchState[i] = -1;
				}
			}
		}
	}
}
