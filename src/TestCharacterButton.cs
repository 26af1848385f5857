/*
 * Button that labels itself with its character enum name. When clicked, it stores that name under
 * "TEST_CHARACTER" in PlayerPrefs, then loads the game-loading scene.
 */
using UnityEngine;

public class TestCharacterButton : MonoBehaviour
{
	public enum CharacterType
	{
		Ch0 = 0,
		Ch1,
		Ch2,
		Ch3,
		Ch4,
		Ch5,
		Ch6,
		Ch7,
		Ch8,
		Ch9,
		Ch10
	}

	public CharacterType m_type;

	private UILabel m_lable;

	// Use this for initialization
	void Start()
	{
		// Requires a child named "Label" that carries a UILabel.
		m_lable = transform.FindChild( "Label" ).GetComponent<UILabel>();

		m_lable.text = m_type.ToString();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnClick()
	{
		Debug.Log( "응?" );
		PlayerPrefs.SetString( "TEST_CHARACTER", m_type.ToString() );
		ApplicationManager.Instance.ChangeScene( ApplicationManager.SceneType.GameLoading, null );
	}
}
