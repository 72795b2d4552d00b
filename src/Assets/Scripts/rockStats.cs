/*
 * Keeps a rock's game flags and works with the GameController it finds by tag in Awake. It tracks
 * inTheHouse from trigger enter and exit on the controller's house collider. It zeroes the motion
 * of a slow or out-of-play rock, plays the controller's grind and hit sounds, and reports a free
 * guard zone fault when a protected guard leaves the game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rockStats : MonoBehaviour {

	// -1 team 1, 1 team 2
	public int team = 0;
	public int rockID = 0;

	public bool inTheGame = true;
	public bool inTheHouse = false;
	public bool inTheFGZ = false;
	public bool FGZProtected = false;
	public bool isMoving = false;

	// below this speed the rock has stopped
	public float stopSpeed = 0.05f;

	private GameControlScript gameController;

	public void Awake () {
		GameObject controller = GameObject.FindWithTag("GameController");
		if(controller) gameController = (GameControlScript) controller.GetComponent("GameControlScript");
	}

	public void CheckIfMoving () {
		// A rock out of the game is stopped whatever its speed. In play, a speed of 0.04 is under
		// the default 0.05 and is zeroed as well.
		if(rigidbody.velocity.magnitude < stopSpeed || !inTheGame) {
			isMoving = false;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		} else {
			isMoving = true;
		}
	}

	public Vector3 returnRelativePosition (Vector3 housePos) {
		// House minus rock: with the house at the origin and the rock at (-1, 0, 0), the result is
		// (1, 0, 0).
		return housePos - transform.position;
	}

	public float returnDistance (Vector3 housePos) {
		Vector3 relative = returnRelativePosition(housePos);
		// Height is dropped, so only the distance across the ice counts.
		relative.y = 0;
		return relative.magnitude;
	}

	// the rock left the arena: it is out of play and stops there
	public IEnumerator TakeOutOfTheGame (bool stopRock) {
		inTheGame = false;
		inTheHouse = false;
		if(stopRock) rigidbody.velocity = Vector3.zero;
		// Waiting one frame means the fault is reported only after the flags are cleared and the
		// rock is stopped.
		yield return null;
		// a protected guard was taken out: the free guard zone was broken
		if(FGZProtected && gameController) gameController.FGZFault();
	}

	public void DestroyRock () {
		Destroy(gameObject);
	}

	public void StartAudio () {
		if(gameController) audio.clip = gameController.grindSound;
		audio.loop = true;
		audio.Play();
	}

	public void FixedUpdate () {
		// Only the looping grind is stopped. One-shot hit sounds are left alone.
		if(audio && audio.isPlaying && audio.loop && rigidbody.velocity.magnitude < stopSpeed) audio.Stop();
	}

	public void OnTriggerEnter (Collider other) {
		if(gameController && other == gameController.house) inTheHouse = true;
	}

	public void OnTriggerExit (Collider other) {
		if(gameController && other == gameController.house) inTheHouse = false;
	}

	public void OnCollisionEnter (Collision collision) {
		if(gameController) audio.PlayOneShot(gameController.hitSound);
	}

	public void Main () {
	}
}
