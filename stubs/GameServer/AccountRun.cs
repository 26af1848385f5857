// Stand-in for the game's server: the account's run, the unfinished run saved at a pause and the cheat reports.
using System.Collections.Generic;

public partial class Account
{
	// The run under way: the character and pet GAME_START named, and whether it may take a sapphire.
	public short m_runCharacter, m_runPet;
	public bool m_runTakeCash;

	// The run saved by GAMEINFO_ONPLAYING and not yet resulted; LAST_GAME_PLAY sends it at login.
	public bool m_unfinished;
	public long m_unfinishedPoint, m_unfinishedCoin, m_unfinishedExperience;
	public int m_unfinishedDistance;
	public bool m_unfinishedCash;

	// The logs HACKING reported.
	public readonly List<string> m_hackingLogs = new List<string>();
}
