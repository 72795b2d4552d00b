/*
 * Unity component exposing a serialized GameControlScript field; its Update and Main methods have
 * empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class Cheat_putUp15Rocks : MonoBehaviour
{
	public GameControlScript GameControlScript;

	public Cheat_putUp15Rocks()
	{
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
