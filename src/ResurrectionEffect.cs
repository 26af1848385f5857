using UnityEngine;

public class ResurrectionEffect : MonoBehaviour {

	public GameObject m_resurrectionEffect;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Forwards the trigger to GameManager; OnFinish only hides the effect.
	/// </summary>
	public void OnResurrectionPlayer()
	{
		GameManager.Instance.OnTriggerResurrectionEffect();
	}

	public void OnFinish()
	{
		m_resurrectionEffect.SetActive(false);
	}
}
