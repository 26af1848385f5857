// Stand-in for NGUI's UIGrid (lays its children out in a row).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	// Places the active children one cell apart along x, in child order; y and z stay as they are.
	public void Reposition()
	{
		int cell = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			Vector3 pos = child.localPosition;
			child.localPosition = new Vector3(cell++ * cellWidth, pos.y, pos.z);
		}
	}
}
