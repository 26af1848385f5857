/*
 * Shows or hides m_redDot to mirror KTPlayManager's red-dot flag, rechecking every half second
 * while active.
 */
using System.Collections;
using UnityEngine;

// KTPlay를 위한 버튼
public class KTPlayButton : MonoBehaviour
{
	public GameObject m_redDot;
	
    void Start()
    {
        
    }

    void OnEnable()
    {
		// Each enable starts a new polling loop.
		StartCoroutine(CheckRedDot());
    }
    
    IEnumerator CheckRedDot()
    {
        while (true)
        {
			m_redDot.SetActive(KTPlayManager.Instance.isShowRedDot);
			yield return new WaitForSeconds(0.5f);
        }
    }



    // Update is called once per frame
    void Update()
    {

    }
}
