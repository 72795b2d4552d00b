/*
 * Destroys the target component, or this GameObject if no target is set, on the first left click
 * once startDelay seconds have passed since Start. destroyOnDown chooses whether the press or the
 * release triggers it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DestroyOnTouch : MonoBehaviour
{
	private float startTime;

	public float startDelay;

	public MonoBehaviour target;

	public bool destroyOnDown;

	public bool on;

	public DestroyOnTouch()
	{
		startDelay = 0.2f;
		destroyOnDown = false;
		on = false;
	}

	public void Start()
	{
		startTime = Time.time;
	}

	public IEnumerator Progress()
	{
		if (on)
		{
			// Cleared before the wait so another click during the 0.02 s pause cannot start a
			// second destroy.
			on = false;
			yield return new WaitForSeconds(0.02f);
			if (target)
			{
				UnityEngine.Object.Destroy(target);
			}
			else
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public void Update()
	{
		if (on)
		{
			if (!destroyOnDown)
			{
				if (Input.GetMouseButtonUp(0))
				{
					StartCoroutine_Auto(Progress());
				}
				return;
			}
			if (Input.GetMouseButtonDown(0))
			{
				StartCoroutine_Auto(Progress());
			}
		}
		else if (Time.time > startTime + startDelay)
		{
			on = true;
			// Moves the arming time far ahead so this branch cannot set on back to true after
			// Progress clears it.
			startDelay = 1000000f;
		}
	}

	public void Main()
	{
	}
}
