// Stand-in for the engine's ParticleSystem: it keeps whether it was played and draws nothing (UnityEngine).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isStopped { get; private set; } = true;
		public void Play() { isStopped = false; }
		public void Play(bool withChildren) { isStopped = false; }
	}
}
