// Stand-in for the engine's AudioSource, AudioClip and AudioListener: they keep their values and play nothing (UnityEngine).
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play() { }
		public void Stop() { }
	}
}
