/*
 * Lobby labels that read a value from the shared network client each frame: cash, coin, hearts,
 * level or the mail count. Each hands that value to the base class's OnChangeValue before running
 * its Update, and DrawValue overrides decide the text. LobbyHeartTimeLabel works apart from
 * PointLabel and redraws the time until the next heart on its own 0.1 second timer.
 */
using UnityEngine;

public class LobbyCashLabel : PointLabel {
	// Use this for initialization
	public LobbyCashLabel () {
	}
	public override void Start () {
		base.Start();
		
	}
	
	public override void Update () {
		base.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_cash);
		base.Update ();
	}

	public override void DrawValue (long value)
	{
		base.DrawValue (value);
	}
}

public class LobbyCoinLabel : PointLabel {
	// Use this for initialization
	public LobbyCoinLabel () {
	}

	public override void Start () {
		base.Start();
		
	}
	
	public override void Update () {
		base.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_coin);
		base.Update ();
	}
	
	public override void DrawValue (long value)
	{
		base.DrawValue (value);
	}
}

public class LobbyHeartLabel : PointLabel {
	// Use this for initialization
	public LobbyHeartLabel () {
	}
	
	public override void Start () {
		base.Start();
		
	}
	
	public override void Update () {
		base.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_heart);
		base.Update ();
	}

	/// <summary>
	/// Five hearts is the displayed cap: 7 gives "+2", 5 gives "max", and anything below 5 gives
	/// "+0".
	/// </summary>
	public override void DrawValue (long value)
	{
		if(value > 5)
		{
			uiLabel.text = "+"+(value-5);
		}
		else if(value == 5)
		{
			uiLabel.text = "max";
		}
		else
		{
			uiLabel.text = "+"+0;
		}
	}

}

public class LobbyHeartTimeLabel : MonoBehaviour {
	private UILabel m_uiLabel;
	private float m_elapsedTime;
	public void Start()
	{
		m_uiLabel = GetComponent<UILabel>();
		DrawValue ();
	}
	public void Update()
	{
		m_elapsedTime += Time.deltaTime;
		// The counter restarts at zero after each redraw, so at low frame rates redraws happen
		// once per frame rather than catching up.
		if(m_elapsedTime >= 0.1f)
		{
			DrawValue();	
			m_elapsedTime = 0;
		}
	}

	public void DrawValue()
	{
		System.TimeSpan span= ApplicationManager.Instance.m_gameNetClient.m_playerInfo.GetRemainReceiveHeart();
		// TimeSpan.MaxValue from GetRemainReceiveHeart blanks the label; any other span shows
		// two-digit minutes and seconds, e.g. 3 min 5 s as "03:05".
		if(span == System.TimeSpan.MaxValue)
		{
			m_uiLabel.text = string.Format("");
		}
		else
		{
			m_uiLabel.text = string.Format("{0:00}:{1:00}",span.Minutes,span.Seconds);
		}
	}
}

public class LobbyLevelLabel : PointLabel {
	// Use this for initialization
	public LobbyLevelLabel () {

	}
	
	public override void Start () {
		base.Start();
		
	}
	
	public override void Update () {
		base.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_playerInfo.m_level);
		base.Update ();
	}
	
	public override void DrawValue (long value)
	{
		uiLabel.text = string.Empty+value;
	}
}

public class LobbyPostLabel : PointLabel {
	public string m_leftText;		//앞에 붙는 텍스트
	public string m_rightText;		//뒤에 붙는 텍스트
	// Use this for initialization
	public LobbyPostLabel () {

	}
	
	public override void Start () {
		base.Start();
		
	}
	
	public override void Update () {
		base.OnChangeValue(ApplicationManager.Instance.m_gameNetClient.m_mails.m_mailList.Count);
		base.Update ();
	}
	
	public override void DrawValue (long value)
	{
		// Wraps the count in the inspector-set prefix and suffix, e.g. "(" + 3 + ")" gives "(3)".
		uiLabel.text = m_leftText + value + m_rightText;
	}
}
