using UnityEngine;

public class GambleButton : MonoBehaviour
{
	public UILabel m_costLabel;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The localized text must keep a {0} slot, which receives the cost.
	/// </summary>
	public void SetCost(int value)
	{
		m_costLabel.text = string.Format(LocalizationManager.Instance.GetText("{0}개로 한번더 뽑기"), value);
	}

}
