using UnityEngine;

public class BoostBox : MonoBehaviour {
	ShopTag m_tag;
	public int m_type = 0;

	// Use this for initialization
	void Awake() 
	{
		// A child named "ShopTag" is required; without it, Awake throws.
		m_tag = transform.FindChild("ShopTag").GetComponent<ShopTag>();
	}

	void OnEnable () 
	{
		// Boost data must exist for m_type when the object is enabled.
		m_tag.SetType(Server.ServerData.Instance.m_boostsData.GetBoostData((short)m_type).GetDisplayType());
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
