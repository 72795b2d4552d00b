// Plain stand-in for the Unity engine, written from the scripts' calls: rigidbodies, colliders and the fixed physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag = 0f, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;
		internal Vector3 pendingAccel;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { pendingAccel += mode == ForceMode.Force ? force / mass : force; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal Vector3 Center(Vector3 c) { Vector3 s = transform.lossyScale, p = transform.position; return new Vector3(p.x + c.x * s.x, p.y + c.y * s.y, p.z + c.z * s.z); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return Center(center); } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal Vector3 WorldCenter { get { return Center(center); } }
		internal Vector3 HalfExtents { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f; } }
	}

	/// <summary>
	/// Carries no data here; Unity's Collision gives the other collider, the contact points and the
	/// relative velocity.
	/// </summary>
	public class Collision
	{
	}

	internal static class PhysicsWorld
	{
		/// <summary>
		/// A fixed bounce of 0.9 applies to every sphere pair, while Unity takes bounciness from
		/// the colliders' physic materials, which default to zero.
		/// </summary>
		const float Restitution = 0.9f, ContactSlop = 1e-3f;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>(); // (trigger, body collider)

		public static void Step(float dt)
		{
			List<Rigidbody> bodies = Engine.Active<Rigidbody>();
			foreach (Rigidbody rb in bodies) Integrate(rb, dt);

			var byObject = new Dictionary<GameObject, Rigidbody>();
			foreach (Rigidbody rb in bodies) if (!byObject.ContainsKey(rb.gameObject)) byObject[rb.gameObject] = rb;
			List<Collider> colliders = Engine.Active<Collider>();
			var attached = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in colliders) attached[c] = Attached(c, byObject);

			// Only non-trigger sphere pairs collide, and only across the horizontal plane, whereas
			// Unity also collides boxes and other shapes along all three axes.
			var spheres = colliders.OfType<SphereCollider>().Where(c => !c.isTrigger).ToList();
			var events = new List<Action>();
			var nowContacts = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++)
				{
					SphereCollider a = spheres[i], b = spheres[j];
					Rigidbody ra = attached[a], rb = attached[b];
					if ((ra == null && rb == null) || ra == rb) continue;
					if (Collide(a, b, ra, rb, contacts.Contains((a, b)) || contacts.Contains((b, a)), events)) nowContacts.Add((a, b));
				}
			contacts = nowContacts;

			var live = new HashSet<Collider>(colliders);
			var nowTriggers = new HashSet<(Collider, Collider)>();
			foreach (Collider t in colliders)
			{
				if (!t.isTrigger) continue;
				foreach (Collider c in colliders)
				{
					// The non-trigger collider must itself lie under a rigidbody, while Unity also
					// fires when only the trigger's object has one; OnTriggerStay is never sent,
					// as Unity does.
					if (c.isTrigger || attached[c] == null || attached[c] == attached[t] || !Overlaps(t, c)) continue;
					nowTriggers.Add((t, c));
					if (!triggerPairs.Contains((t, c))) events.Add(() => Pair("OnTriggerEnter", t, c));
				}
			}
			foreach (var p in triggerPairs)
				if (!nowTriggers.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)) events.Add(() => Pair("OnTriggerExit", p.Item1, p.Item2));
			triggerPairs = nowTriggers;

			foreach (Action e in events) e();
		}

		/// <summary>
		/// No gravity is added here, while Unity pulls each rigidbody that has useGravity on (the
		/// default) by Physics.gravity.
		/// </summary>
		static void Integrate(Rigidbody rb, float dt)
		{
			rb.velocity += rb.pendingAccel * dt;
			rb.pendingAccel = Vector3.zero;
			rb.velocity *= 1f / (1f + rb.drag * dt);
			rb.angularVelocity *= 1f / (1f + rb.angularDrag * dt);
			if (rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
			float w = rb.angularVelocity.magnitude;
			if (w > 1e-6f) rb.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
		}

		static Rigidbody Attached(Collider c, Dictionary<GameObject, Rigidbody> byObject)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Rigidbody rb;
				if (byObject.TryGetValue(t.gameObject, out rb)) return rb;
			}
			return null;
		}

		// Separates two overlapping spheres, exchanges momentum along the normal; returns whether they touch.
		static bool Collide(SphereCollider a, SphereCollider b, Rigidbody ra, Rigidbody rb, bool wasTouching, List<Action> events)
		{
			Vector3 pa = a.WorldCenter, pb = b.WorldCenter, d = pb - pa;
			d.y = 0; // rocks slide on the ice plane: they push each other along it only
			float sum = a.WorldRadius + b.WorldRadius, dist = d.magnitude;
			if (dist > sum + ContactSlop) return false;
			if (dist >= sum) return wasTouching;
			Vector3 n = dist > 1e-6f ? d / dist : Vector3.right;
			float ia = ra != null ? 1f / ra.mass : 0f, ib = rb != null ? 1f / rb.mass : 0f;
			Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
			float pen = sum - dist;
			if (pen > 0)
			{
				if (ra != null) ra.transform.position -= n * (pen * ia / (ia + ib));
				if (rb != null) rb.transform.position += n * (pen * ib / (ia + ib));
			}
			float vn = Vector3.Dot(vb - va, n);
			if (vn < 0)
			{
				float j = -(1f + Restitution) * vn / (ia + ib);
				if (ra != null) ra.velocity -= n * (j * ia);
				if (rb != null) rb.velocity += n * (j * ib);
			}
			// Only OnCollisionEnter is sent; Unity also sends OnCollisionStay and OnCollisionExit.
			if (!wasTouching)
			{
				events.Add(() => a.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver));
				events.Add(() => b.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver));
			}
			return true;
		}

		// Unity-like: any overlap of the body's collider with the trigger's volume (axis-aligned boxes, rotation ignored).
		static bool Overlaps(Collider trigger, Collider body)
		{
			Vector3 p; float r;
			// A box body counts only as its center point, and other collider shapes never overlap,
			// whereas Unity tests the whole volumes.
			if (body is SphereCollider) { p = ((SphereCollider)body).WorldCenter; r = ((SphereCollider)body).WorldRadius; }
			else if (body is BoxCollider) { p = ((BoxCollider)body).WorldCenter; r = 0f; }
			else return false;
			if (trigger is SphereCollider)
			{
				var s = (SphereCollider)trigger;
				return (p - s.WorldCenter).magnitude < s.WorldRadius + r;
			}
			if (trigger is BoxCollider)
			{
				var b = (BoxCollider)trigger;
				Vector3 c = b.WorldCenter, h = b.HalfExtents;
				Vector3 q = new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
				return (p - q).magnitude < r || (r == 0f && p == q);
			}
			return false;
		}

		static void Pair(string message, Collider trigger, Collider body)
		{
			if (trigger == null || body == null) return;
			trigger.gameObject.SendMessage(message, body, SendMessageOptions.DontRequireReceiver);
			if (body == null || trigger == null) return;
			body.gameObject.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
		}
	}
}
