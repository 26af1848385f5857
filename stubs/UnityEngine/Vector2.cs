// Stand-in for the engine's Vector2 and Vector4 (UnityEngine).
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector4
	{
		public float w;
	}
}
