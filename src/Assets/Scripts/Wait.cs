/*
 * Waits a number of real seconds by yielding once per frame, ignoring Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class Wait : MonoBehaviour
{
	
	public static IEnumerator WaitForSecRealtime(float sec) {
		float time = Time.realtimeSinceStartup + sec;
		while(Time.realtimeSinceStartup < time) {
			yield return null;
		}
	}
	
	public void Main ()
	{
	}
}
