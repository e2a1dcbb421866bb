// Stand-in for Unity's 3D physics, plain: colliders are world boxes (their size times the scale,
// rotation ignored); each step finds the overlapping pairs where one side has a Rigidbody and sends
// the trigger and collision messages; impulses move non-kinematic bodies until friction stops them,
// and a solid box without a body pushes a non-kinematic body back out on the ground plane; rays hit
// the nearest box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Step first moves each moving body by its velocity, then tests every pair of enabled
	/// colliders on active objects. The static touching set carries the overlapping pairs from one
	/// step to the next, so Enter messages go only to new pairs and OnTriggerExit only to trigger
	/// pairs that have stopped overlapping. Raycast tests the same colliders through Bounds and
	/// Hit.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector3 center { get; set; }

		// Half the box's size before scaling.
		internal virtual Vector3 Extents() { return new Vector3(0.5f, 0.5f, 0.5f); }

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s), e = Vector3.Scale(Extents(), s);
			e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
			min = c - e;
			max = c + e;
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
		internal override Vector3 Extents() { return size * 0.5f; }
	}

	public sealed class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		internal override Vector3 Extents() { return new Vector3(radius, radius, radius); }
	}

	public sealed class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public int direction { get; set; } = 1;

		internal override Vector3 Extents()
		{
			float h = Math.Max(height / 2, radius);
			return new Vector3(direction == 0 ? h : radius, direction == 1 ? h : radius, direction == 2 ? h : radius);
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		internal Vector3 velocity;

		/// <summary>
		/// Both modes add the force straight to velocity and ignore mass, unlike Unity, which
		/// scales Force by mass and step time and Impulse by mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	public enum ForceMode { Force = 0, Impulse = 1 }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public Vector3 point { get; set; }
	}

	public class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		// The project's layer collision matrix: pairs of layers that never meet.
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((layer1, layer2));
			ignored.Add((layer2, layer1));
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled) list.Add(col);
			return list;
		}

		internal static void Step()
		{
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.GetComponent<Rigidbody>() is Rigidbody r && (r.velocity.x != 0 || r.velocity.y != 0 || r.velocity.z != 0))
				{
					if (!r.isKinematic) go.transform.position = go.transform.position + r.velocity * Engine.FrameTime;
					// Friction with the ground halves a body's speed each step: a push slides it a little way.
					r.velocity = r.velocity * 0.5f;
				}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				all[i].Bounds(out Vector3 amin, out Vector3 amax);
				Rigidbody ra = all[i].attachedRigidbody;
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody rb = b.attachedRigidbody;
					if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					b.Bounds(out Vector3 bmin, out Vector3 bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (!a.isTrigger && !b.isTrigger && (ra == null ^ rb == null)) PushOut(ra == null ? b : a, ra == null ? a : b);
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a.gameObject, "OnTriggerEnter", b);
						Tell(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Tell(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Tell(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && !a.destroyed && !b.destroyed && a.enabled && b.enabled
					&& a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					Tell(a.gameObject, "OnTriggerExit", b);
					Tell(b.gameObject, "OnTriggerExit", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		// Moves the body out of the solid box along x or z, whichever is the shorter way.
		static void PushOut(Collider own, Collider wall)
		{
			Rigidbody body = own.attachedRigidbody;
			if (body.isKinematic) return;
			own.Bounds(out Vector3 amin, out Vector3 amax);
			wall.Bounds(out Vector3 bmin, out Vector3 bmax);
			float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.z - bmin.z, up = bmax.z - amin.z;
			float dx = left < right ? -left : right, dz = down < up ? -down : up;
			body.transform.position = body.transform.position + (Math.Abs(dx) < Math.Abs(dz) ? new Vector3(dx, 0, 0) : new Vector3(0, 0, dz));
		}

		static void Tell(GameObject go, string message, object arg)
		{
			// Only enabled, awakened behaviours get the message here, unlike Unity, which also
			// sends trigger and collision messages to disabled behaviours.
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && m.enabled && m.awakened) Engine.Send(m, message, arg);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				float t = Hit(ray, min, max);
				if (t >= 0 && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			float m = direction.magnitude;
			return Raycast(new Ray(origin, m == 0 ? direction : direction * (1 / m)), out hitInfo, maxDistance, layerMask);
		}

		// Distance along the ray to the box, or -1 when it misses.
		static float Hit(Ray ray, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1;
			}
			// A ray that starts inside a box hits it at distance 0 here, unlike Unity, which does
			// not report colliders the ray starts inside.
			return near;
		}
	}
}
