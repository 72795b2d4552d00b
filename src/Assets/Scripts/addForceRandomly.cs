using UnityEngine;

public class addForceRandomly : MonoBehaviour {

    public void FixedUpdate()
    {
    	// About a 0.5% chance per physics step. The push has x and z in [-500, 500] and no
    	// vertical part.
    	if(Random.value < 0.005f)
		// create a random vector direction and multiple how many times longer[500...] than that RandomVector
		rigidbody.AddForce(new Vector3(Random.value * 2 - 1, 0, Random.value * 2 - 1) * 500);
    }

	public void Main () {
	}
}
