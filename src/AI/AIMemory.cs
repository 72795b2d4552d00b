using UnityEngine;

// one entry per remembered throw, in parallel arrays
[System.Serializable]
public class AIMemory : MonoBehaviour {

	// z cell (0..6) where the rock crossed rows A, B, C, D; -1 when it never entered that row
	public int[] pathA = new int[0];
	public int[] pathB = new int[0];
	public int[] pathC = new int[0];
	public int[] pathD = new int[0];
	// z cell where it came to rest
	public int[] pathF = new int[0];

	// the throw: acceleration vector, force strength, curling angle
	public Vector3[] AoTav = new Vector3[0];
	public float[] AoTfs = new float[0];
	public float[] AoTca = new float[0];

	// position at rest, relative to the house
	public Vector3[] finalPos = new Vector3[0];

	// the rock's state when skipAIRockPath takes over
	public Vector3[] AoTpos = new Vector3[0];
	public Vector3[] AoTlpos = new Vector3[0];
	public Vector3[] AoTvel = new Vector3[0];
	public Vector3[] AoTavel = new Vector3[0];

	public void Main () {
	}
}
