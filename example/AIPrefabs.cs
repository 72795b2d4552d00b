using UnityEngine;

// The AI's prefabs as Unity would load them: "AI" (AI and its three memories, read from Resources/AIMG, AIMN, AIMT.json
// as Unity reads a prefab's serialized fields) and the skips it shows where its throw will end.
public static class AIPrefabs
{
	public static void Register()
	{
		GameObject ai = Host.MakePrefab(new GameObject("AI"));
		AI brain = ai.AddComponent<AI>();
		brain.AIMG = Memory(ai, "AIMG");
		brain.AIMN = Memory(ai, "AIMN");
		brain.AIMT = Memory(ai, "AIMT");
		Host.RegisterPrefab("AI", ai);
		Skip("skip_left", new Color(0.2f, 0.4f, 1f, 0));
		Skip("skip_right", new Color(1f, 0.4f, 0.2f, 0));
		Skip("skip_takeout", new Color(1f, 0.1f, 0.1f, 0));
	}

	static AIMemory Memory(GameObject ai, string name)
	{
		AIMemory memory = ai.AddComponent<AIMemory>();
		TextAsset data = (TextAsset)Resources.Load(name, typeof(TextAsset));
		if (data != null) JsonUtility.FromJsonOverwrite(data.text, memory);
		return memory;
	}

	// skipControl fades the skip in and out through its renderer's material
	static void Skip(string name, Color color)
	{
		GameObject skip = Host.MakePrefab(new GameObject(name));
		skip.AddComponent<Renderer>().material = new Material { name = name, color = color };
		skip.AddComponent<skipControl>();
		Host.RegisterPrefab(name, skip);
	}
}
