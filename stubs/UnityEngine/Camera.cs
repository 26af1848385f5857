// Stand-in for the engine's Camera and CameraClearFlags: it keeps its settings and draws nothing (UnityEngine).
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.s_objects)
				{
					if (go.m_destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Plain orthographic mapping: the camera's position is the screen's centre, orthographicSize
		// world units are half the screen height.
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = (position - transform.position) / UnitsPerPixel;
			return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, position.z - transform.position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f) * UnitsPerPixel;
			return new Ray(transform.position + d, transform.rotation * Vector3.forward);
		}
	}
}
