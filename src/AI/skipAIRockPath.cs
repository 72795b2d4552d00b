/*
 * After sec seconds, ActivateInSec moves its object to rPos, gives its Rigidbody rVel and rAVel,
 * and removes this component.
 */
using UnityEngine;
using System.Collections;

// puts the AI's rock on the path it remembers
[System.Serializable]
public class skipAIRockPath : MonoBehaviour {

	public Vector3 rPos;
	public Vector3 rLastPos;
	public Vector3 rVel;
	public Vector3 rAVel;
	public GUI_HUD GUI_HUD;

	public IEnumerator ActivateInSec (float sec) {
		yield return new WaitForSeconds(sec);
		transform.position = rPos;
		rigidbody.velocity = rVel;
		rigidbody.angularVelocity = rAVel;
		Destroy(this);
	}

	public void Main () {
	}
}
