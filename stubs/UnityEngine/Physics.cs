// Stand-in for the Unity engine: Rigidbody, box/sphere colliders as axis-aligned boxes, collisions, triggers, Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>
		/// Every collider is treated as an axis-aligned box that ignores rotation, and a sphere as
		/// the cube around it, unlike Unity's real shapes.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Abs(transform.lossyScale);
				float d = 2 * radius * Math.Max(s.x, Math.Max(s.y, s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		internal Vector3 v, w, acc, tacc;
		internal bool asleep, kin;
		public Vector3 velocity { get => v; set { v = value; asleep = false; } }
		public Vector3 angularVelocity { get => w; set => w = value; }
		public bool isKinematic { get => kin; set { kin = value; if (value) v = w = Vector3.zero; } }
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 f, ForceMode m = ForceMode.Force) => Add(ref v, ref acc, f, m);
		public void AddForce(float x, float y, float z, ForceMode m = ForceMode.Force) => AddForce(new Vector3(x, y, z), m);
		public void AddTorque(Vector3 t, ForceMode m = ForceMode.Force) => Add(ref w, ref tacc, t, m);
		void Add(ref Vector3 vel, ref Vector3 a, Vector3 f, ForceMode m)
		{
			if (kin) return;
			asleep = false;
			if (m == ForceMode.Force) a += f / mass;
			else if (m == ForceMode.Acceleration) a += f;
			else vel += m == ForceMode.Impulse ? f / mass : f;
		}
		public void Sleep() { v = w = acc = tacc = Vector3.zero; asleep = true; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		internal static void Step(float dt)
		{
			var cols = new List<Collider>();
			foreach (GameObject g in Host.objects)
				if (!g.dead && g.activeInHierarchy) foreach (Component c in g.comps) if (c is Collider k && k.enabled) cols.Add(k);
			pairs.RemoveWhere(p => !cols.Contains(p.Item1) || !cols.Contains(p.Item2));
			foreach (GameObject g in Host.objects.ToArray())
			{
				Rigidbody rb = g.dead || !g.activeInHierarchy ? null : g.rigidbody;
				if (rb != null && !rb.kin && !rb.asleep) Move(rb, cols, dt);
			}
		}

		static void Move(Rigidbody rb, List<Collider> cols, float dt)
		{
			rb.v += rb.acc * dt;
			if (rb.useGravity) rb.v += gravity * dt;
			rb.w += rb.tacc * dt;
			rb.acc = rb.tacc = Vector3.zero;
			if (rb.w.magnitude > 7) rb.w = rb.w.normalized * 7;
			Transform t = rb.transform;
			if (rb.w.sqrMagnitude > 0) t.rotation = Quaternion.AngleAxis(rb.w.magnitude * dt * Mathf.Rad2Deg, rb.w) * t.rotation;
			Vector3 pos = t.position, d = rb.v * dt;
			Collider own = rb.collider;
			// A body without a solid collider of its own passes through everything but the ground.
			bool solid = own != null && own.enabled && !own.isTrigger;
			Bounds b = own != null ? own.bounds : new Bounds(pos, Vector3.zero);
			Vector3 e = b.extents, c0 = b.center;
			float hit = 1;
			int axis = -1;
			Collider hc = null;
			var entered = new List<(Collider c, float t)>();
			foreach (Collider c in cols)
			{
				if (!solid || c.dead || !c.enabled || c.transform.IsChildOf(t)) continue;
				Bounds o = c.bounds;
				if (!Sweep(c0, d, o.min - e, o.max + e, out float te, out int ax)) continue;
				if (c.isTrigger) entered.Add((c, te));
				else if (ax >= 0 && te < hit) { hit = te; axis = ax; hc = c; }
			}
			Vector3 c1 = c0 + d * hit;
			// A hit only reverses the velocity along the hit axis at half speed, with no friction
			// or physics materials as in Unity.
			if (hc != null) { c1[axis] -= Math.Sign(d[axis]) * 1e-4f; rb.v[axis] *= -0.5f; }
			// An invisible floor at y = 0 stops every body, which Unity does not have.
			if (c1.y - e.y < 0) { c1.y = e.y; if (rb.v.y < 0) rb.v.y = 0; }
			if (c1.y - e.y <= 1e-3f) { rb.v.x *= 0.98f; rb.v.z *= 0.98f; }
			t.position = c1 - (c0 - pos);
			foreach (var (c, te) in entered)
				if (te <= hit && pairs.Add((own, c)))
				{
					Host.Send(rb.gameObject, "OnTriggerEnter", c, true, false);
					Host.Send(c.gameObject, "OnTriggerEnter", own, true, false);
				}
			// A trigger that caught the body (made it kinematic or switched its collider off) ends the step.
			if (hc != null && own.enabled && !rb.kin && pairs.Add((own, hc)))
			{
				Host.Send(rb.gameObject, "OnCollisionEnter", new Collision { collider = hc }, true, false);
				Host.Send(hc.gameObject, "OnCollisionEnter", new Collision { collider = own }, true, false);
			}
			var fb = new Bounds(c1, e * 2 + Vector3.one * 0.02f);
			// A pair is dropped silently once the boxes part: no OnTriggerExit or OnCollisionExit
			// is ever sent, unlike Unity.
			pairs.RemoveWhere(p => ReferenceEquals(p.Item1, own) && !fb.Intersects(p.Item2.bounds));
		}

		// Segment o..o+d against the box mn..mx: entry fraction te, entry axis ax (-1 when o starts inside).
		static bool Sweep(Vector3 o, Vector3 d, Vector3 mn, Vector3 mx, out float te, out int ax)
		{
			te = 0; ax = -1;
			float tx = 1;
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(d[k]) < 1e-9f) { if (o[k] < mn[k] || o[k] > mx[k]) return false; continue; }
				float a = (mn[k] - o[k]) / d[k], b = (mx[k] - o[k]) / d[k];
				if (a > b) (a, b) = (b, a);
				if (a > te) { te = a; ax = k; }
				if (b < tx) tx = b;
				if (te > tx) return false;
			}
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1)
		{
			hit = new RaycastHit();
			float dist = Math.Min(distance, 1e5f);
			foreach (GameObject g in Host.objects)
				if (!g.dead && g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
					foreach (Component c in g.comps)
					{
						if (!(c is Collider k) || !k.enabled) continue;
						Bounds b = k.bounds;
						if (!Sweep(ray.origin, ray.direction * dist, b.min, b.max, out float te, out int ax) || ax < 0) continue;
						if (hit.collider != null && te * dist >= hit.distance) continue;
						hit = new RaycastHit { collider = k, distance = te * dist };
					}
			return hit.collider != null;
		}
	}
}
