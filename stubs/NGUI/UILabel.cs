// Stand-in for NGUI's UILabel (a text widget).
using UnityEngine;

public class UILabel : UIWidget
{
	public UIFont font;
	public string text = "";
}
