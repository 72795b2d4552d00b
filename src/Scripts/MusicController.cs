/*
 * The last one to wake becomes instance, and Start loops its clip. FadeOutMusic lowers the volume
 * linearly to 0 over the given seconds and then stops; with 0 seconds it stops at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicController : MonoBehaviour {

	static public MusicController instance;

	public void Awake () {
		instance = this;
	}

	public void Start () {
		audio.loop = true;
		audio.Play();
	}

	public IEnumerator FadeOutMusic (float seconds) {
		float startVolume = audio.volume;
		for(float t = 0f; t < seconds; t += Time.deltaTime) {
			audio.volume = Mathf.Lerp(startVolume, 0f, t / seconds);
			yield return null;
		}
		audio.volume = 0f;
		audio.Stop();
	}

	public void Main () {
	}
}
