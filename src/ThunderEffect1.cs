using UnityEngine;
using System.Collections;

/// <summary>
/// Hides itself 0.5 seconds after it first starts.
/// </summary>
public class ThunderEffect1 : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("PlayEffect");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Start runs only once, so a reused object is not hidden again by this routine.
	/// </summary>
	IEnumerator PlayEffect()
	{
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}
}
