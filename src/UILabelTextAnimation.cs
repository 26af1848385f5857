using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class UILabelTextAnimation : MonoBehaviour 
{
	private UILabel m_label;
	public List<string> aniStrings;
	public float clipTIme = 0f;

	// Use this for initialization
	void Start () {
		m_label = GetComponent<UILabel>();
		if(m_label != null)
		{
			// Started here the first time; OnEnable restarts it after OnDisable stops it.
			StartCoroutine(StartAnimation());
		}
	}

	void OnEnable(){
		if(m_label != null)
		{
			StartCoroutine(StartAnimation());
		}
	}

	void OnDisable(){
		StopAllCoroutines();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows each string for clipTIme seconds and loops forever. A null or empty list ends at once,
	/// and a clipTIme of 0 changes the text every frame.
	/// </summary>
	IEnumerator StartAnimation(){
		if(aniStrings != null && aniStrings.Count > 0){
			int i = 0;
			while (true)
			{
				if(i >= aniStrings.Count)
				{
					i = 0;
				}

				m_label.text = aniStrings[i++];

				yield return new WaitForSeconds(clipTIme);
			}
		}
	}

}
