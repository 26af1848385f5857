// Stand-in for NGUI's UIPanel and UIDrawCall.Clipping (a panel's clipping of its widgets).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, AlphaClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange;
}
