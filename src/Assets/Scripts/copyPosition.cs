using UnityEngine;

public class copyPosition : MonoBehaviour {

	// usage: Attach this script to a game object that should be displaced (Eg: A shadow behind a moving ball).
	
	public GameObject target;
	public Vector3 offset = Vector3.zero;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		transform.position = target.transform.position + offset;
	}

	void Main () {
	}
}
