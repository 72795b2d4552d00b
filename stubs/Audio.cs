// Plain stand-in for the Unity engine, written from the scripts' calls: AudioClip and AudioSource (nothing is heard; the state is kept).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		internal AudioClip lastOneShot;   // read by the host (Host.LastOneShot)

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}
}
