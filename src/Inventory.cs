using UnityEngine;

public class Inventory : MonoBehaviour
{
	/// <summary>
	/// Starts as ALL, the enum's zero value, unless set in the Inspector or code.
	/// </summary>
	public Inventory.LineUP m_currentLineUp;

	public UIDraggablePanel2 DragPanel;

	public UIGrid Grid;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public enum LineUP
	{
		ALL,
		HAVE,
		MIX
	}
}
