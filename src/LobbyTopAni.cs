using UnityEngine;

public class LobbyTopCashIcon : MonoBehaviour {
	public float m_startDelay;		//시작 딜레이
	public MNGUISpriteAnimation m_spriteAni;
	// Use this for initialization
	void Start () {
		// Six frames at 0.1 s each, so one loop takes 0.6 s.
		int[] idxArray = {0,1,2,3,4,5};
		float[] timeArray = { 0.1f , 0.1f ,0.1f, 0.1f, 0.1f, 0.1f};
		// The sprite name prefix selects the gem icon frames; the other icons differ only in this
		// prefix.
		m_spriteAni.SetAnimationData(new MNGUIAnimationData("lobby_top_cash" , idxArray , timeArray , 5));
		// The inspector delay lets the three icons start out of step.
		m_spriteAni.StartAni(m_startDelay);
	}

	// Update is called once per frame
	void Update () {
	}
}

public class LobbyTopCoinIcon : MonoBehaviour {
	public float m_startDelay;		//시작 딜레이
	public MNGUISpriteAnimation m_spriteAni;
	// Use this for initialization
	void Start () {
		int[] idxArray = {0,1,2,3,4,5};
		float[] timeArray = { 0.1f , 0.1f ,0.1f, 0.1f, 0.1f, 0.1f};
		m_spriteAni.SetAnimationData(new MNGUIAnimationData("lobby_top_coin" , idxArray , timeArray , 5));
		m_spriteAni.StartAni(m_startDelay);
	}

	// Update is called once per frame
	void Update () {
	}
}

public class LobbyTopHeartIcon : MonoBehaviour {
	public float m_startDelay;		//시작 딜레이
	public MNGUISpriteAnimation m_spriteAni;
	// Use this for initialization
	void Start () {
		int[] idxArray = {0,1,2,3,4,5};
		float[] timeArray = { 0.1f , 0.1f ,0.1f, 0.1f, 0.1f, 0.1f};
		m_spriteAni.SetAnimationData(new MNGUIAnimationData("lobby_top_heart" , idxArray , timeArray , 5));
		m_spriteAni.StartAni(m_startDelay);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
