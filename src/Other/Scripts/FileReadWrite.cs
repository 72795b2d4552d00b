/*
 * Declares a component with no state and an empty Main method.
 */
using System;
using UnityEngine;

[Serializable]
public class FileReadWrite : MonoBehaviour
{
	public FileReadWrite()
	{
	}

	public void Main()
	{
	}
}
