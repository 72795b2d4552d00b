// Plain stand-in for the Unity engine, written from the scripts' calls: coroutines (Coroutine, WaitForSeconds) and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	internal static class Coroutines
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle = new Coroutine();
			public Coroutine waitFor;
			public double until;
			public int frame;
		}

		static List<Routine> running = new List<Routine>();

		public static void Reset() { running.Clear(); }

		public static Coroutine Start(MonoBehaviour owner, IEnumerator body)
		{
			if (body == null) return null;
			GameObject go = owner.gameObjectRef;
			if (go.prefab || !go.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + go.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, body = body };
			running.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			r.frame = Runtime.frame;
			bool more;
			Runtime.live++;
			try { more = r.body.MoveNext(); }
			catch (Exception ex) { Runtime.Report(ex); more = false; }
			finally { Runtime.live--; }
			if (!more) { Finish(r); return; }
			object y = r.body.Current;
			r.waitFor = null;
			r.until = 0;
			if (y is WaitForSeconds) r.until = Time.now + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) r.waitFor = (Coroutine)y;
			else if (y is IEnumerator) r.waitFor = Start(r.owner, (IEnumerator)y);
		}

		static void Finish(Routine r)
		{
			r.handle.done = true;
			running.Remove(r);
		}

		// After Update: resume every routine that is due (at most once a frame each).
		public static void Resume()
		{
			bool progress = true;
			while (progress)
			{
				progress = false;
				foreach (Routine r in running.ToArray())
				{
					if (r.handle.done || r.frame >= Runtime.frame) continue;
					if (r.owner.destroyed || !r.owner.gameObjectRef.activeInHierarchy) { Finish(r); continue; }
					if (r.waitFor != null && !r.waitFor.done) continue;
					if (Time.now + 1e-6 < r.until) continue;
					Advance(r);
					progress = true;
				}
			}
		}

		public static void StopAll(MonoBehaviour owner)
		{
			foreach (Routine r in running.ToArray()) if (ReferenceEquals(r.owner, owner)) Finish(r);
		}
	}
}
