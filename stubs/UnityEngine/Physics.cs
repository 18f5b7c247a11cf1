// Stand-in for the Unity engine's physics (UnityEngine 4.x), with boxes only: colliders are axis-aligned
// boxes, rays and spheres are tested against them, triggers and collisions send their messages after
// Update, rigidbodies move by their velocity, and the CharacterController stops on solid colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>Overlap by more than a thin skin, so boxes that only touch do not count.</summary>
		internal bool Overlaps(Bounds o)
		{
			const float skin = 1e-3f;
			for (int i = 0; i < 3; i++)
				if (min[i] >= o.max[i] - skin || max[i] <= o.min[i] + skin) return false;
			return true;
		}

		/// <summary>Distance along a unit ray to where it enters the box, with the face's normal; a ray that starts inside misses it.</summary>
		internal bool IntersectRay(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			float tMin = float.MinValue, tMax = float.MaxValue;
			normal = -dir;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
				float sign = -1;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1; }
				if (t1 > tMin) { tMin = t1; normal = Vector3.zero; normal[i] = sign; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) { distance = 0; return false; }
			}
			distance = tMin;
			return tMin >= 0;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The box ignores rotation and uses only the world position and scale, so a
				// rotated collider keeps an unrotated box; Unity's bounds enclose the rotated
				// shape.
				return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Math.Abs(s.x * LocalSize.x), Math.Abs(s.y * LocalSize.y), Math.Abs(s.z * LocalSize.z)));
			}
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}

		internal bool Solid { get { return Active && !isTrigger; } }
		internal bool Active { get { return enabled && !destroyed && !gameObject.destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force / mass * Physics.step;
		}
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// The position is ignored, so no torque is applied; Unity also spins the body when the
		/// force is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius) : 1;
			AddForce(away.normalized * explosionForce * falloff, ForceMode.Force);
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

		/// <summary>Moves along each axis in turn and stops at the first solid collider in the way; each
		/// collider met is reported by OnControllerColliderHit before isGrounded and velocity change.</summary>
		public void Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			bool grounded = false;
			// The controller is a box moved along y, then x, then z, each axis stopping at the
			// nearest solid box; Unity sweeps a capsule and handles slopes and steps.
			foreach (int axis in new[] { 1, 0, 2 })
			{
				if (motion[axis] == 0) continue;
				Bounds b = bounds;
				Bounds moved = b;
				Vector3 shift = Vector3.zero; shift[axis] = motion[axis];
				moved.center += shift;
				float allowed = motion[axis];
				Collider blocker = null;
				foreach (Collider other in Physics.Colliders())
				{
					if (!other.Solid || other.gameObject == gameObject) continue;
					Bounds o = other.bounds;
					if (!moved.Overlaps(o) || b.Overlaps(o)) continue;
					float limit = motion[axis] > 0 ? Math.Max(0, o.min[axis] - b.max[axis]) : Math.Min(0, o.max[axis] - b.min[axis]);
					if (Math.Abs(limit) <= Math.Abs(allowed)) { allowed = limit; blocker = other; }
				}
				if (blocker != null)
				{
					hits.Add(new ControllerColliderHit { collider = blocker });
					if (axis == 1 && motion.y < 0) grounded = true;
				}
				Vector3 step = Vector3.zero; step[axis] = allowed;
				transform.position += step;
			}
			foreach (ControllerColliderHit hit in hits)
				foreach (Component c in gameObject.components.ToArray())
					if (c is MonoBehaviour) Engine.Call(c, "OnControllerColliderHit", hit);
			isGrounded = grounded;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
		}
	}

	public static class Physics
	{
		internal const float step = 0.02f;
		internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>(), nowContacts;

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).Active) list.Add((Collider)c);
			return list;
		}

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach (Collider c in Colliders())
			{
				float d; Vector3 n;
				// Triggers are always skipped here, while Unity's raycasts hit triggers by
				// default.
				if (!c.isTrigger && InMask(c, layerMask) && c.bounds.IntersectRay(origin, dir, out d, out n) && d <= distance)
					hits.Add(new RaycastHit { collider = c, distance = d, point = origin + dir * d, normal = n });
			}
			// Hits are sorted nearest first; Unity's RaycastAll gives no order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return RaycastAll(origin, direction, distance, layerMask).Length > 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				Vector3 nearest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				if (InMask(c, layerMask) && Vector3.Distance(nearest, position) <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		static void Send(Collider to, string message, object arg)
		{
			if (to.destroyed || to.gameObject.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Engine.Call(c, message, arg);
		}

		/// <summary>Runs after Update each frame: rigidbodies move, then trigger and collision messages go out.</summary>
		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			List<Collider> colliders = Colliders();
			nowContacts = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider c in colliders.ToArray())
			{
				Rigidbody body = c.gameObject.rigidbody;
				if (body == null || !c.Active) continue;
				MoveBody(body, c, colliders, dt);
			}
			contacts = nowContacts;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.rigidbody;
				if (body != null && go.collider == null && go.activeInHierarchy)
				{
					if (body.useGravity) body.velocity += gravity * dt;
					go.transform.position += body.velocity * dt;
				}
			}

			colliders = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Pairs need a trigger on one side but no rigidbody, so two static colliders
					// still exchange trigger messages; Unity sends them only when a rigidbody or
					// CharacterController is involved.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (a.bounds.Overlaps(b.bounds)) now.Add(Tuple.Create(a, b));
				}
			foreach (Tuple<Collider, Collider> p in now)
			{
				string message = touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(p.Item1, message, p.Item2);
				Send(p.Item2, message, p.Item1);
			}
			foreach (Tuple<Collider, Collider> p in touching)
				if (!now.Contains(p))
				{
					Send(p.Item1, "OnTriggerExit", p.Item2);
					Send(p.Item2, "OnTriggerExit", p.Item1);
				}
			touching = now;
		}

		/// <summary>Moves in short steps so that thin boxes are not passed through; on meeting a solid
		/// collider the body stops along that axis, and both sides get OnCollisionEnter unless they
		/// touched already.</summary>
		static void MoveBody(Rigidbody body, Collider self, List<Collider> colliders, float dt)
		{
			if (body.useGravity) body.velocity += gravity * dt;
			Vector3 motion = body.velocity * dt;
			int steps = Math.Max(1, (int)Math.Ceiling(motion.magnitude / 0.25f));
			for (int s = 0; s < steps; s++)
			{
				Bounds before = self.bounds;
				self.transform.position += motion / steps;
				if (self.isTrigger) continue;
				foreach (Collider other in colliders)
				{
					if (other == self || !other.Solid || !self.Active || other.gameObject == self.gameObject) continue;
					if (self.bounds.Overlaps(other.bounds) && !before.Overlaps(other.bounds))
					{
						Vector3 relative = body.velocity - (other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector3.zero);
						// The body stops along the axis it came in by and keeps sliding along the others.
						Bounds o = other.bounds;
						int axis = 0;
						while (axis < 2 && before.min[axis] < o.max[axis] - 1e-3f && before.max[axis] > o.min[axis] + 1e-3f) axis++;
						Vector3 back = Vector3.zero;
						back[axis] = motion[axis] / steps;
						self.transform.position -= back;
						Vector3 v = body.velocity;
						v[axis] = 0;
						body.velocity = v;
						Tuple<Collider, Collider> pair = Tuple.Create(self, other);
						nowContacts.Add(pair);
						if (contacts.Contains(pair)) return;
						// Only OnCollisionEnter is sent; OnCollisionStay and OnCollisionExit,
						// which Unity also sends, never go out here.
						Send(self, "OnCollisionEnter", new Collision { collider = other, relativeVelocity = relative });
						Send(other, "OnCollisionEnter", new Collision { collider = self, relativeVelocity = relative });
						return;
					}
				}
			}
			// A body that came to rest within a substep of a collider still touches it.
			Bounds near = self.bounds;
			near.size += Vector3.one * 0.6f;
			foreach (Collider other in colliders)
				if (contacts.Contains(Tuple.Create(self, other)) && near.Overlaps(other.bounds)) nowContacts.Add(Tuple.Create(self, other));
		}

		internal static void Reset() { touching.Clear(); contacts.Clear(); }
	}
}
