/*
 * Destroys the whole GameObject secondsToGo seconds after this component starts.
 */
using UnityEngine;

[System.Serializable]
public class selfDestructionTimer : MonoBehaviour {

	public float secondsToGo=5;

	public void Start () {
		Destroy(gameObject, secondsToGo);
	}
	public void Update () {
	}
	public void Main () {
	}
}
