// Stand-in for NGUI's UIWidget, the base of the drawn UI elements.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Left, Center, Right }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public Material material;
	// Size in the widget's own units (the transform's scale carries the pixels); nothing is measured here.
	public Vector2 relativeSize = new Vector2(1f, 1f);

	// Nothing is drawn, so there is no pixel size to snap to.
	public virtual void MakePixelPerfect() { }

	// The widget's geometry would be rebuilt here; nothing is drawn, so there is nothing to rebuild.
	public virtual void Update() { }
}
