/*
 * Marks stones tagged "ActiveRock" as inside or outside this trigger zone by setting inTheFGZ on
 * their rockStats component when they enter and leave.
 */
using System;
using UnityEngine;

[Serializable]
public class FreeGuardZoneScript : MonoBehaviour
{
	public GameControlScript gameController;

	public bool isActive;

	public FreeGuardZoneScript()
	{
		isActive = true;
	}

	public void Start()
	{
		// Needs an object tagged GameController that carries a GameControlScript to exist when
		// Start runs, because the lookup is dereferenced straight away.
		gameController = (GameControlScript)GameObject.FindWithTag("GameController").GetComponent("GameControlScript");
	}

	public void Update()
	{
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "ActiveRock")
		{
			rockStats rockStats = (rockStats)other.gameObject.GetComponent("rockStats");
			rockStats.inTheFGZ = true;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.tag == "ActiveRock")
		{
			rockStats rockStats = (rockStats)other.gameObject.GetComponent("rockStats");
			rockStats.inTheFGZ = false;
		}
	}

	public void Main()
	{
	}
}
