/*
 * Holds only a coin label click handler, which writes a debug log message.
 */
using UnityEngine;

public class GamePanel : MonoBehaviour 
{
	public GamePanel()
	{
	}

	void Start () 
	{
	}

	void Update () 
	{
	}

	void OnCoinLabelClicked()
	{
		Debug.Log("OnClick");
	}
}
