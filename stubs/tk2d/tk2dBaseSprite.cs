// Stand-in for 2D Toolkit's tk2dBaseSprite and tk2dSprite (a sprite from a sprite collection).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	// The sprite last set by name; there is no collection to look it up in.
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }

	// Mirrors the sprite along x by negating the x scale.
	public void FlipX() { scale = new Vector3(-scale.x, scale.y, scale.z); }

	// Nothing is drawn, so there is no pixel size to snap to.
	public void MakePixelPerfect() { }
}

public class tk2dSprite : tk2dBaseSprite
{
}
