// Plain stand-in for the Unity engine, written from the scripts' calls: AudioClip and AudioSource (nothing is heard; the state is kept).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		double startedAt;

		public bool isPlaying
		{
			get { return playing && (loop || clip == null || clip.length <= 0 || Time.now < startedAt + clip.length); }
		}
		public void Play() { playing = clip != null; startedAt = Time.now; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
