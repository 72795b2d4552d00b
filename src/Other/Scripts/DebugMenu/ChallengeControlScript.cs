/*
 * Unity component with no fields, whose Update and Main methods have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class ChallengeControlScript : MonoBehaviour
{
	public ChallengeControlScript()
	{
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
