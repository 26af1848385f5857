// Stand-in for the HiResScreenShots script (writes screenshots to files).
using UnityEngine;

// Nothing is drawn, so no picture is written: a shot keeps only the file it was asked for.
public class HiResScreenShots : MonoBehaviour
{
	static HiResScreenShots s_instance;
	public string lastShotFile;

	// The one in the scene, or a new one when there is none.
	public static HiResScreenShots Instance
	{
		get
		{
			if (s_instance == null) s_instance = FindObjectOfType(typeof(HiResScreenShots)) as HiResScreenShots;
			if (s_instance == null) s_instance = new GameObject("HiResScreenShots").AddComponent<HiResScreenShots>();
			return s_instance;
		}
	}

	public void TakeHiResShotNow(string file) { lastShotFile = file; }
	public void TakeRandomShot(string file) { lastShotFile = file; }
}
