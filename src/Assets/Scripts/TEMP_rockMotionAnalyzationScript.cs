using UnityEngine;

// records a throw for the AI's memory (on the object "TEMP_RockMotionAnalyzer")
[System.Serializable]
public class TEMP_rockMotionAnalyzationScript : MonoBehaviour {

	// handed on by addForceOnTouch at each throw
	public Vector3 AoTav;
	public float AoTfs;
	public float AoTca;

	// physics steps after the throw when skipAIRockPath takes over (the AI fires 1 sec after preparing, the skip acts 2 sec after preparing)
	public int takeOverSteps = 49;

	private GameControlScript gameController;
	private Transform rock;
	private Transform recorded;
	private int steps = 0;
	private Vector3 lastPos;
	private Vector3 AoTpos, AoTlpos, AoTvel, AoTavel;
	// z cell in rows A, B, C, D of AI.AnalyzeSituation's grid, -1 when never entered
	private int[] path = new int[4];
	private float[] rowEnd = new float[] { 6.7f, 2.04f, 0.75f, -0.75f, -2.2f };

	public void Start () {
		gameController = (GameControlScript)GameObject.FindWithTag("GameController").GetComponent("GameControlScript");
	}

	// the z cell as AI.AnalyzeSituation reads it
	public int Cell (Vector3 pos) {
		float[] limits = new float[] { -1.571f, -0.943f, -0.314f, 0.314f, 0.986f, 1.643f, 2.300f };
		for (int n = 0; n < 7; n++) if (pos.z < limits[n]) return n;
		return 0;
	}

	public void FixedUpdate () {
		if (!rock) {
			GameObject active = GameObject.FindWithTag("ActiveRock");
			if (!active || active.transform == recorded) return;
			rock = active.transform;
			steps = 0;
			for (int i = 0; i < 4; i++) path[i] = -1;
		}
		rockStats stats = (rockStats)rock.GetComponent("rockStats");
		Vector3 rel = stats.returnRelativePosition(gameController.housePos);
		if (steps == 0 && rock.rigidbody.velocity == Vector3.zero) { lastPos = rock.position; return; }
		steps++;
		if (steps == takeOverSteps) {
			AoTpos = rock.position;
			AoTlpos = lastPos;
			AoTvel = rock.rigidbody.velocity;
			AoTavel = rock.rigidbody.angularVelocity;
		}
		lastPos = rock.position;
		for (int r = 0; r < 4; r++) if (rel.x >= rowEnd[r + 1] && rel.x < rowEnd[r]) path[r] = Cell(rel);
		if (steps <= takeOverSteps || rock.rigidbody.velocity != Vector3.zero) return;

		// at rest (or out of play): one throw in the memory data's format
		print("{\"pathA\":[" + path[0] + "],\"pathB\":[" + path[1] + "],\"pathC\":[" + path[2] + "],\"pathD\":[" + path[3] + "],\"pathF\":[" + Cell(rel)
			+ "],\"AoTav\":[" + V(AoTav) + "],\"AoTfs\":[" + F(AoTfs) + "],\"AoTca\":[" + F(AoTca) + "],\"finalPos\":[" + V(rel)
			+ "],\"AoTpos\":[" + V(AoTpos) + "],\"AoTlpos\":[" + V(AoTlpos) + "],\"AoTvel\":[" + V(AoTvel) + "],\"AoTavel\":[" + V(AoTavel) + "]}");
		recorded = rock;
		rock = null;
	}

	string F (float f) { return f.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
	string V (Vector3 v) { return "{\"x\":" + F(v.x) + ",\"y\":" + F(v.y) + ",\"z\":" + F(v.z) + "}"; }

	public void Main () {
	}
}
