// Stand-in for NGUI's NGUITools helpers.
using UnityEngine;

public static class NGUITools
{
	// A GameObject leaves its parent at once, so a grid laid out straight after no longer counts it;
	// the engine destroys it at the end of the frame.
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
}
