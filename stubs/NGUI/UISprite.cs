// Stand-in for NGUI's UISprite and UISlicedSprite (sprites taken from an atlas by name).
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled }

	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;

	public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}
