using UnityEngine;

[System.Serializable]
public class curlingScript : MonoBehaviour {

	// set by addForceOnTouch: curlingAngle/120, the sign gives the side
	public float curlingAmount = 0f;

	// sideways acceleration at full curl
	public float curlingForce = 0.03f;

	public void FixedUpdate () {
		Vector3 velocity = rigidbody.velocity;
		velocity.y = 0;
		if(velocity.magnitude > 0.05f) {
			// across the velocity: a negative amount curls to the left (+z when sliding along +x)
			Vector3 side = Vector3.Cross(Vector3.up, velocity.normalized);
			rigidbody.AddForce(side * curlingAmount * curlingForce, ForceMode.Acceleration);
		}
	}

	// each sweep of the broom makes the curl smaller
	public void ReduceCurlingAmount () {
		curlingAmount *= 0.8f;
	}

	public void Main () {
	}
}
