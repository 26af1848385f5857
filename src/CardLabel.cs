/*
 * Shows the largest frame time seen so far, then the last ten frame times with the newest first,
 * in the UILabel every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardLabel : MonoBehaviour 
{
	float deltaTime = 0.0f;

	LinkedList<string> m_deltaTimes = new LinkedList<string>();

	void Start()
	{
		// Ten placeholder entries fix the list length, because Update removes one entry and adds
		// one each frame.
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
		m_deltaTimes.AddFirst("0");
	}

	void Update()
	{
		string outStr = string.Empty;
		
		if(Time.deltaTime >= deltaTime)
		{
			deltaTime = Time.deltaTime;
		}

		outStr = deltaTime + "\n";
		
		m_deltaTimes.RemoveLast();
		m_deltaTimes.AddFirst(string.Empty + Time.deltaTime);
		foreach (string str in m_deltaTimes)  
		{  
			outStr += "\n" + str;
		} 

		GetComponent<UILabel>().text = outStr;
	}
}
