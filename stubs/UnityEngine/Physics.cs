// Stand-in for the game engine's physics, plain: axis-aligned boxes, rigid bodies with gravity, drag,
// forces and wheel drive, push-out from static boxes, trigger and collision messages on new overlaps,
// ray casts and sphere overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal Vector3 lastMin, lastMax;
		internal bool seen;

		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.go.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!Box(out var min, out var max) || !Physics.RayBox(ray.origin, ray.direction, min, max, out float d, out Vector3 n) || d > maxDistance)
				return false;
			hit = new RaycastHit { point = ray.origin + ray.direction * d, normal = n, distance = d, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box here is axis-aligned and takes no account of the transform's rotation, whereas
		/// the engine's box collider turns with its object.
		/// </summary>
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 h = Vector3.Scale(size, s) * 0.5f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h;
			max = c + h;
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		public float rpm { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 velocity { get; set; }
		internal Vector3 angularVelocity;

		public Vector3 position => transform.position;
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
		public void AddForce(Vector3 force, ForceMode mode) { if (mode == ForceMode.VelocityChange) velocity += force; else AddForce(force); }
		/// <summary>
		/// Torque is divided by mass here; the engine divides it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity = Vector3.ClampMagnitude(angularVelocity + torque / mass * 0.02f, 7f); }
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		public void AddExplosionForce(float force, Vector3 at, float radius)
		{
			Vector3 away = position - at;
			if (away.magnitude > radius) return;
			Vector3 dir = away.magnitude < 1e-3f ? Vector3.up : away.normalized;
			AddForce(dir * force * (1f - away.magnitude / radius));
		}
	}

	public static class Physics
	{
		internal static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

		static List<Collider> Boxes(int mask) => Scene.objects.Where(o => o.activeInHierarchy && ((1 << o.layer) & mask) != 0)
			.SelectMany(o => o.comps.OfType<Collider>()).Where(c => c.Box(out _, out _)).ToList();

		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float dist, out Vector3 normal)
		{
			dist = 0; normal = Vector3.zero;
			if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z) return false;
			float tNear = float.MinValue, tFar = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tNear) { tNear = t1; axis = i; }
				tFar = Math.Min(tFar, t2);
			}
			if (tNear > tFar || tNear < 0) return false;
			dist = tNear;
			float sign = -Math.Sign(ds[axis]);
			normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
			return true;
		}

		/// <summary>
		/// Every layer is searched here, while the engine's default mask leaves out the Ignore
		/// Raycast layer.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) =>
			Raycast(new Ray(origin, direction), out hit, maxDistance, ~0);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
			Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray, out _, maxDistance, ~0);

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			bool found = false;
			foreach (var c in Boxes(layerMask))
				if (c.Raycast(ray, out var h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Boxes(layerMask).Where(c =>
			{
				c.Box(out var min, out var max);
				var p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (p - position).magnitude <= radius;
			}).ToArray();
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) =>
			amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;

		static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

		static void Drive(Rigidbody body, float dt)
		{
			var wheels = body.go.GetComponentsInChildren<WheelCollider>();
			if (wheels.Length == 0) return;
			Vector3 v = body.velocity;
			Quaternion rot = body.transform.rotation;
			float steer = 0; int steered = 0;
			foreach (var w in wheels)
			{
				Vector3 dir = rot * Quaternion.Euler(0, w.steerAngle, 0) * Vector3.forward;
				dir = new Vector3(dir.x, 0, dir.z).normalized;
				v += dir * (w.motorTorque / w.radius / body.mass * dt);
				float along = Vector3.Dot(v, dir), slow = w.brakeTorque / w.radius / body.mass * dt;
				if (slow > 0) v += dir * ((Math.Abs(along) <= slow ? 0 : along - Math.Sign(along) * slow) - along);
				if (w.steerAngle != 0) { steer += w.steerAngle; steered++; }
			}
			Vector3 fwd = rot * Vector3.forward;
			fwd = new Vector3(fwd.x, 0, fwd.z).normalized;
			if (steered > 0)
			{
				// The body turns about the line of its fixed wheels (its centre if all steer), so the
				// wheelbase is how far the steered wheels stand ahead of that line.
				float Ahead(IEnumerable<WheelCollider> ws) => ws.Any() ? ws.Average(w => Vector3.Dot(w.transform.position - body.position, fwd)) : 0f;
				float wheelBase = Ahead(wheels.Where(w => w.steerAngle != 0)) - Ahead(wheels.Where(w => w.steerAngle == 0));
				float yaw = Vector3.Dot(v, fwd) * (float)Math.Tan(steer / steered * Mathf.Deg2Rad) / wheelBase * dt / Mathf.Deg2Rad;
				Quaternion turn = Quaternion.Euler(0, yaw, 0);
				body.transform.rotation = turn * rot;
				fwd = turn * fwd;
			}
			v = fwd * Vector3.Dot(v, fwd) + new Vector3(0, v.y, 0);
			body.velocity = v;
			foreach (var w in wheels)
				w.rpm = Vector3.Dot(v, body.transform.rotation * Quaternion.Euler(0, w.steerAngle, 0) * Vector3.forward) / (2 * Mathf.PI * w.radius) * 60f;
		}

		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			var bodies = Scene.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<Rigidbody>()).ToList();
			foreach (var b in bodies.Where(b => !b.isKinematic && !b.IsDead))
			{
				Drive(b, dt);
				Vector3 v = b.velocity;
				if (b.useGravity) v.y -= 9.81f * dt;
				b.velocity = v * Math.Max(0f, 1f - b.drag * dt);
				// The constraints property is never read, so FreezeRotation does not stop this
				// turn as it would in the engine.
				if (b.angularVelocity.magnitude > 1e-4f)
				{
					b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity.magnitude * dt / Mathf.Deg2Rad, b.angularVelocity) * b.transform.rotation;
					b.angularVelocity = b.angularVelocity * Math.Max(0f, 1f - 0.05f * dt);
				}
				b.transform.position += b.velocity * dt;
			}

			var cols = Boxes(~0);
			var now = new List<(Collider c, Rigidbody body, Vector3 min, Vector3 max)>();
			foreach (var c in cols)
			{
				c.Box(out var min, out var max);
				if (!c.seen) { c.lastMin = min; c.lastMax = max; c.seen = true; }
				now.Add((c, c.Body, Min(min, c.lastMin), Max(max, c.lastMax)));
			}
			var touching = new HashSet<(int, int)>();
			var events = new List<(Collider a, Collider b)>();
			for (int i = 0; i < now.Count; i++)
				for (int j = i + 1; j < now.Count; j++)
				{
					var a = now[i]; var b = now[j];
					if (a.body == null && b.body == null || a.body == b.body || a.c.go == b.c.go) continue;
					if (!Overlap(a.min, a.max, b.min, b.max)) continue;
					var key = a.c.id < b.c.id ? (a.c.id, b.c.id) : (b.c.id, a.c.id);
					touching.Add(key);
					if (!contacts.Contains(key)) events.Add((a.c, b.c));
					if (a.c.isTrigger || b.c.isTrigger) continue;
					// Only a body against a box without a body is pushed apart here; two bodies
					// overlap freely, where the engine separates them.
					if (a.body == null && !b.body.isKinematic) PushOut(b.c, b.body, a.c);
					else if (b.body == null && !a.body.isKinematic) PushOut(a.c, a.body, b.c);
				}
			contacts = touching;
			foreach (var c in cols) { c.Box(out c.lastMin, out c.lastMax); }
			// Only entering messages are sent here; the engine also sends stay and exit messages.
			foreach (var (a, b) in events)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Tell(a.go, trigger, b);
				Tell(b.go, trigger, a);
			}
		}

		static void Tell(GameObject go, bool trigger, Collider other)
		{
			if (go.destroyed) return;
			foreach (var m in go.comps.OfType<MonoBehaviour>().ToList())
				if (trigger) Scene.Send(m, "OnTriggerEnter", other);
				else Scene.Send(m, "OnCollisionEnter", new Collision { gameObject = other.go });
		}

		// Moves the body out of the static box the shortest way and takes away its speed along it.
		static void PushOut(Collider mover, Rigidbody body, Collider wall)
		{
			mover.Box(out var a0, out var a1);
			wall.Box(out var b0, out var b1);
			if (!Overlap(a0, a1, b0, b1)) return;
			float[] push = { b1.x - a0.x, a1.x - b0.x, b1.y - a0.y, a1.y - b0.y, b1.z - a0.z, a1.z - b0.z };
			int k = Array.IndexOf(push, push.Min());
			Vector3 axis = k < 2 ? Vector3.right : k < 4 ? Vector3.up : Vector3.forward;
			float sign = k % 2 == 0 ? 1f : -1f;
			body.transform.position += axis * (push[k] * sign);
			float into = Vector3.Dot(body.velocity, axis) * sign;
			if (into < 0) body.velocity -= axis * (into * sign);
		}
	}
}
