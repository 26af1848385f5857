/*
 * Holds one run's results (distance, score, coins, experience, the cash flag and the last
 * background) and sends them through ApplicationManager's GameNetClient. SetTakeStatus and
 * SetLastBackground fill the values that SendResult and SendPauseOnPlay then read, so they must be
 * called first.
 */
using System.Xml.XPath;

public class PlayerInfoEx
{
	public int m_takeDistance { get; protected set; }
	public long m_takeScore { get; protected set; }
	/// <summary>
	/// No method here sets the bonus properties, so they keep their defaults unless a subclass
	/// assigns them.
	/// </summary>
	public float m_scoreBonus { get; protected set; }
	public long m_takeCoin { get; protected set; }
	public float m_coinBonus { get; protected set; }
	public long m_takeExperiance { get; protected set; }
	public float m_expBonus { get; protected set; }
    public bool m_isTakeCash { get; protected set; }

    private BackgroundManager.BackgroundName m_lastBackgroundName;

    public void SetTakeStatus(int distance, long score, long coin, long exp, bool isTakeCash)
	{
		this.m_takeDistance = distance;
		this.m_takeScore = score;
		this.m_takeCoin = coin;
		this.m_takeExperiance = exp;
        this.m_isTakeCash = isTakeCash;
	}

    public void SetLastBackground(BackgroundManager.BackgroundName background)
    {
        this.m_lastBackgroundName = background;
    }

	public void SendResult(GameNetClient.RequestDelegate requestDelegate)
	{
        // For this request the score is narrowed to int and the background to byte, so a score
        // beyond int range does not arrive intact. SendPauseOnPlay instead sends the score as a
        // long and in a different argument order.
        ApplicationManager.Instance.m_gameNetClient.RequestGameResult(
            new GameNetClient.RequestInfo(requestDelegate, true, true), 
            this.m_takeDistance, 
            (int)this.m_takeScore, 
            this.m_takeCoin, 
            this.m_takeExperiance,
            (byte)this.m_lastBackgroundName,
            this.m_isTakeCash);
	}

    public void SendPauseOnPlay()
    {
        ApplicationManager.Instance.m_gameNetClient.RequestGameInfoOnPlaying(
            this.m_takeScore,
            this.m_takeCoin,
            this.m_takeExperiance,
            this.m_takeDistance,
            (byte)m_lastBackgroundName,
            this.m_isTakeCash);
    }

	private void reset()
	{
		this.m_takeDistance = 0;
		this.m_takeScore = 0;
		this.m_takeCoin = 0;
		this.m_takeExperiance = 0;
        this.m_lastBackgroundName = BackgroundManager.BackgroundName.NONE;
	}
}
