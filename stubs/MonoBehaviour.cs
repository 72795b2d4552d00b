// Plain stand-in for the Unity engine, written from the scripts' calls: MonoBehaviour (coroutines, print).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Coroutines.Start(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}
}
