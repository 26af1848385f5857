using UnityEngine;

/// <summary>
/// This script uses a tricky math to force the attached camera to only display what's between the two objects,
/// as defined by their X and Z positions. It's generally used in 3rd or 1st person games to simulate a 2D side 
/// scroller mode, while keeping the 3D mesh active at all times. It's still rendered, but just isn't visible.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera"), RequireComponent(typeof(Camera)), ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The source camera whose viewport will be affected.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left limit transform.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Bottom-right limit transform.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// What orthographic size should pertain to the world space distance between two objects if they
	/// end up occupying the full screen. The default value is 1, meaning a distance of 1 in world
	/// space means 1 unit of orhographic size. Painfully obvious, I know, but you can always adjust it.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		// When no source camera is assigned, the main camera is used.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the rect and orthographic size.
	/// </summary>

	void LateUpdate ()
	{
		// Both markers are required; without them the camera keeps its last rect and size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 min = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 max = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the rect's bottom. Example: 1000x500
			// screen, min (100,400), max (600,150) gives rect (0.1, 0.3, 0.5, 0.5).
			Rect rect = new Rect(min.x / Screen.width, max.y / Screen.height, (max.x - min.x) / Screen.width, (min.y - max.y) / Screen.height);
			float size = fullSize * rect.height;

			// Values are written only when they change.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
