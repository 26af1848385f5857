// Stand-in for the engine's Renderer and MeshRenderer: they keep their values and draw nothing (UnityEngine).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }
}
