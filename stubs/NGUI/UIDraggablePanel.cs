// Stand-in for NGUI's UIDraggablePanel (a scrolling panel).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	// Nothing is dragged or scrolled here, so there is no scroll offset to put back.
	public void ResetPosition() { }
}
