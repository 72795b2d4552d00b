using UnityEngine;

// records a throw for the AI's memory (on the object "TEMP_RockMotionAnalyzer")
[System.Serializable]
public class TEMP_rockMotionAnalyzationScript : MonoBehaviour {

	// handed on by addForceOnTouch at each throw
	public Vector3 AoTav;
	public float AoTfs;
	public float AoTca;

	public void Main () {
	}
}
