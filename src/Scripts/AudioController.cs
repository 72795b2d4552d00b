/*
 * The last AudioController to wake becomes instance. PlaySound ignores ids past the array and
 * empty entries.
 */
using UnityEngine;

[System.Serializable]
public class AudioController : MonoBehaviour {

	static public AudioController instance;

	public AudioClip[] sounds = new AudioClip[1];

	public void Awake () {
		instance = this;
	}

	public void PlaySound (int id) {
		if(id < sounds.Length && sounds[id]) audio.PlayOneShot(sounds[id]);
	}

	public void Main () {
	}
}
