/*
 * Keeps the guardian list and the current selection for the app. LoadGuardians rebuilds the list
 * from the net client's guardian angel records and clears the selection. GetSelectGuid turns the
 * selection into a Guid for callers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuardianManager : MonoBehaviour
{
	private static GuardianManager m_instance;
	private Guardian m_selectGuardian;
	
	public GuardianManager()
	{
	}

	/// <summary>
	/// Uses an existing GuardianManager in the scene if one is found, and otherwise creates a new
	/// GameObject carrying one. Awake marks it DontDestroyOnLoad so it survives scene changes.
	/// </summary>
	public static GuardianManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(GuardianManager)) as GuardianManager;

				if (m_instance == null)
				{
					m_instance = new GameObject("GuardianManager", typeof(GuardianManager)).GetComponent<GuardianManager>();
				}
			}

			return m_instance;
		}
	}

	public void Blank()
	{
	}
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Null until LoadGuardians runs, and replaced by a new list on each load.
	/// </summary>
	public List<Guardian> m_guardianList
	{
		get; private set;
	}

	public void LoadGuardians()
	{
		m_selectGuardian = null;
		List<Server.FriendInfo> glist = ApplicationManager.Instance.m_gameNetClient.m_guardianAngels.m_guardianAngelList;
		m_guardianList = new List<Guardian>();
		foreach (Server.FriendInfo finfo in glist)
		{
			m_guardianList.Add(new Guardian(finfo));
		}

	}
	
	public Guardian GetSelectGuardian()
	{
		return m_selectGuardian;
	}
	public void SetSelectGuardian(Guardian guardian)
	{
		m_selectGuardian = guardian;
	}

	/// <summary>
	/// Returns Guid.Empty when no guardian is selected.
	/// </summary>
	public System.Guid GetSelectGuid()
	{
		System.Guid guid = System.Guid.Empty;
		if (m_selectGuardian != null)
		{
			guid = m_selectGuardian.GetFriendInfo().m_guid;
		}
		return guid;
	}

}
