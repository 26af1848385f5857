using UnityEngine;

public class LoadingTipLabel : MonoBehaviour
{
    int count = 0;
	// Use this for initialization
	void Start ()
    {
        count = LocalizationManager.Instance.m_languageDictionaryTip.Count;

        // Tip keys are the numbers 0 to count minus 1; the upper bound of the int overload is
        // exclusive.
        GetComponent<UILabel>().text = LocalizationManager.Instance.GetTip("" + Random.Range(0, count));        		
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
