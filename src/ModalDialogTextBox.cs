/*
 * Each time it is enabled, switches the message panel between scrolling and a fixed layout based
 * on the label's height.
 */
using UnityEngine;

public class ModalDialogTextBox : MonoBehaviour
{
	UIPanel m_uiPanel;
	UIDraggablePanel dragPanel;
	UILabel label;

	Vector3 basePosition;
	// Use this for initialization
	void Awake()
	{
		dragPanel = GetComponent<UIDraggablePanel>();
		m_uiPanel = GetComponent<UIPanel>();
		label = transform.FindChild("InfoLabel").GetComponent<UILabel>();
		basePosition = transform.position;
	}

	void Start ()
	{
	}

	void OnEnable()
	{
		// Height is relative size times scale. For example, 12 × 20 = 240 against a clip height of
		// 200 turns on clipping and dragging, while shorter text stays unclipped with the label
		// fixed at y 40.
		if(label.relativeSize.y * label.transform.localScale.y > m_uiPanel.clipRange.w)
		{
			m_uiPanel.clipping = UIDrawCall.Clipping.AlphaClip;
			label.GetComponent<BoxCollider>().enabled = true;
			dragPanel.ResetPosition();
			label.GetComponent<BoxCollider>().size = label.relativeSize;
		}
		else
		{
			m_uiPanel.clipping = UIDrawCall.Clipping.None;
			label.GetComponent<BoxCollider>().enabled = false;
			transform.localPosition = Vector3.zero;
			Vector3 pos = label.transform.localPosition;
			pos.y = 40;
			label.transform.localPosition = pos;
		}
	}

	// Update is called once per frame
	void Update()
	{


	}

}
