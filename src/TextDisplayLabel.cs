/*
 * Scrolls one message at a time leftward across a ticker label. Each message comes from the
 * TextDisplaymanager on the label's grandparent, and a fixed fallback message is used when that
 * queue is empty.
 */
using UnityEngine;

public class DisplayMessege
{
	public string text;
	public string name;

	public string GetMessege()
	{
		return "[" + name + "]" + text ;
	}
}

public class TextDisplayLabel : MonoBehaviour {
	UILabel label;
	TextDisplaymanager manager;
	DisplayMessege m_messege;
	float m_width;
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();
		manager = transform.parent.parent.GetComponent<TextDisplaymanager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_messege != null)
		{
			transform.Translate(-50*Time.deltaTime,0,0);
			// A message ends once its right edge, estimated as relative width times font size,
			// passes x = 0; the next Update then fetches another and resets x to 470.
			if(transform.position.x + m_width < 0)
			{
				m_messege = null;
			}
		}
		else
		{
			GetMessege();	
		}
	}

	void GetMessege()
	{
		m_messege = manager.GetMessege();

		if(m_messege == null)
		{
			m_messege = new DisplayMessege();
			m_messege.name = "운영자";
			m_messege.text = "전광판 좀 이용해주세요!!! ";
		}
		label.text = m_messege.GetMessege();
		//크기 재계산
		Vector2 value = label.relativeSize;
		int fontSize = label.font.size;
		
		m_width = value.x * fontSize;

		Vector3 pos = transform.position;
		pos.x = 470;
		transform.position = pos;
	}
}
