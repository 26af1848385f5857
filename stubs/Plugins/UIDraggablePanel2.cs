// Stand-in for UIDraggablePanel2, the NGUI community extension that fills a scroll list from a template item.
using System.Collections.Generic;
using UnityEngine;

public class UIDraggablePanel2 : UIDraggablePanel
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);

	// The item the scene gives the list; each row is a copy of it.
	public GameObject TemplatePrefab;
	// Where the rows go: the grid under the panel (found in Awake when the scene leaves it empty).
	public UIGrid Grid;

	public List<UIListItem> List = new List<UIListItem>();

	public void Awake()
	{
		if (Grid == null) Grid = GetComponentInChildren<UIGrid>();
	}

	// Replaces the rows with count copies of the template, under the grid, and hands each
	// one to the delegate with its index in order.
	public void Init(int count, ChangeIndexDelegate onChangeIndex)
	{
		RemoveAll();
		Transform parent = Grid != null ? Grid.transform : transform;
		for (int i = 0; i < count; ++i)
		{
			GameObject go = (GameObject)Instantiate(TemplatePrefab);
			go.transform.parent = parent;
			go.SetActive(true);
			UIListItem item = new UIListItem();
			item.Target = go;
			item.SetIndex(i);
			List.Add(item);
			onChangeIndex(item, i);
		}
	}

	public void RemoveAll()
	{
		foreach (UIListItem item in List) NGUITools.Destroy(item.Target);
		List.Clear();
	}
}
