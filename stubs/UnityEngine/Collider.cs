// Stand-in for the engine's Collider and BoxCollider: plain boxes, no physics runs (UnityEngine).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}
}
