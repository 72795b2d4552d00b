/*
 * When a stone tagged RockTeam1, RockTeam2 or ActiveRock leaves this trigger, it is no longer
 * counted as moving or in the house, and it is taken out of the game if it was still in play.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyStonesOutsideArena : MonoBehaviour
{
	public DestroyStonesOutsideArena()
	{
	}

	public void OnTriggerExit(Collider other)
	{
		rockStats rockStats;
		if (other.tag == "RockTeam1" || other.tag == "RockTeam2" || other.tag == "ActiveRock")
		{
			rockStats = (rockStats)other.GetComponent("rockStats");
			rockStats.isMoving = false;
			if (rockStats.inTheGame)
			{
				rockStats.StartCoroutine_Auto(rockStats.TakeOutOfTheGame(true));
			}
			rockStats.inTheHouse = false;
		}
	}

	public void Main()
	{
	}
}
