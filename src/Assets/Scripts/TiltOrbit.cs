using UnityEngine;

[System.Serializable]
public class TiltOrbit : MonoBehaviour {

	public Transform target;
	public float distanceCurrent = 6f;
	// degrees round the target
	public float x = 90f;
	// degrees above the ice
	public float y = 20f;
	// fixed: the game sets the view (x, distanceCurrent); nothing orbits it by touch, so the camera follows its target either way
	public bool @fixed = false;

	public void LateUpdate () {
		if(target) {
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			transform.rotation = rotation;
			transform.position = target.position + rotation * new Vector3(0, 0, -distanceCurrent);
		}
	}

	public void Main () {
	}
}
