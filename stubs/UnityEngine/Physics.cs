// Stand-in for the engine's physics (UnityEngine), plain: a rigidbody keeps mass, drag, velocity
// and isKinematic; forces change its velocity at the next step; a step moves it, applies drag and a
// constant sliding friction on the ice, and puts it to sleep below 0.14 units/s, turning below 0.14
// radians/s, in a step with no force. Colliders are spheres: two that overlap, one of them on a
// moving rigidbody, send OnCollisionEnter, Stay and Exit to both, and two rigidbodies push apart by
// an exchange of velocity along the line between their centres; a kinematic body or a collider
// without one is immovable, and a rigidbody bounces off it (a sphere on an object with a box, such
// as a ramp, only tells of the touch). Raycast and OverlapSphere test the same spheres, and a ray
// also meets boxes. Gravity pulls only a body whose useGravity the scene sets (off by default
// here), and a box collider is a floor: a body that comes down onto its top rests on it, and one
// that slides into a tilted box's top runs up it as up a ramp. The sliding friction slows a body's
// spin as it slows its speed, so a stone that stops on the ice also stops turning.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public const float SleepVelocity = 0.14f;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity;
		public bool freezeRotation;
		public Vector3 centerOfMass;
		public Vector3 angularVelocity;
		Vector3 v, force;
		bool sleeping, kinematic;

		public Vector3 velocity { get { return v; } set { v = value; if (value.magnitude >= SleepVelocity) sleeping = false; } }
		public bool isKinematic { get { return kinematic; } set { kinematic = value; } }
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; v = Vector3.zero; angularVelocity = Vector3.zero; force = Vector3.zero; }

		public void AddForce(Vector3 f) { force = force + f; sleeping = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>A force away from the point, weaker with distance and none beyond the radius; upwards lifts the push.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			var away = transform.position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (explosionRadius > 0 && distance > explosionRadius) return;
			float strength = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
			AddForce(away.normalized * (explosionForce * strength));
		}
		public void AddTorque(float x, float y, float z) { angularVelocity = angularVelocity + new Vector3(x, y, z) * (Time.deltaTime / mass); sleeping = false; }
		public void AddRelativeTorque(float x, float y, float z) { AddTorque(x, y, z); }

		internal void Step(float dt)
		{
			if (kinematic) { force = Vector3.zero; return; }
			bool pushed = force != Vector3.zero;
			v = v + force * (dt / mass);
			force = Vector3.zero;
			if (sleeping) return;
			if (useGravity) v = v + Physics.gravity * dt;
			transform.position = transform.position + v * dt;
			Physics.Land(this);
			v = v * Math.Max(0f, 1f - drag * dt);
			v = Slowed(v, Physics.slidingFriction * dt);
			angularVelocity = Slowed(angularVelocity * Math.Max(0f, 1f - angularDrag * dt), Physics.slidingFriction * dt);
			if (!freezeRotation && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.Euler(angularVelocity * (dt * 57.29578f)) * transform.rotation;
			if (!pushed && v.magnitude < SleepVelocity && angularVelocity.magnitude < SleepVelocity) Sleep();
		}

		static Vector3 Slowed(Vector3 x, float by) { float m = x.magnitude; return m > by ? x * ((m - by) / m) : Vector3.zero; }
	}

	public class Collider : Component
	{
		/// <summary>The rigidbody this collider moves with, or null.</summary>
		public new Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	/// <summary>A sphere around the object's position; its radius is scene data.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal Vector3 centre { get { return transform.position; } }
		internal float size { get { return radius * Math.Abs(transform.localScale.x); } }
		internal bool moving
		{
			get { var rb = rigidbody; return rb != null && !rb.isKinematic && !rb.IsSleeping(); }
		}
	}

	/// <summary>A box around the object's position that turns with it as a floor (a ray meets it unturned); its centre and size are scene data.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
	}
	public class FixedJoint : Joint { }

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>Deceleration of a sliding body on the ice, in units/s².</summary>
		public static float slidingFriction = 0.5f;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static BoxCollider[] floors = new BoxCollider[0];

		static readonly HashSet<KeyValuePair<SphereCollider, SphereCollider>> touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();

		internal static void Step(float dt)
		{
			floors = Colliders<BoxCollider>().ToArray();
			foreach (var o in Engine.objects.ToArray())
				if (o.active && !o.destroyed)
					foreach (var rb in o.components.OfType<Rigidbody>().ToArray()) rb.Step(dt);
			var spheres = Colliders<SphereCollider>().ToArray();
			for (int i = 0; i < spheres.Length; i++)
				for (int j = i + 1; j < spheres.Length; j++) Contact(spheres[i], spheres[j]);
			foreach (var pair in touching.ToArray())
				if (!Engine.Live(pair.Key) || !Engine.Live(pair.Value) || !Overlap(pair.Key, pair.Value))
				{
					touching.Remove(pair);
					if (Engine.Live(pair.Key) && Engine.Live(pair.Value)) Tell(pair.Key, pair.Value, "OnCollisionExit");
				}
		}

		/// <summary>A body over a box that has sunk into its top (its centre still in the box's upper half) is set on the top and stops
		/// moving into it. The box turns with its object, so a tilted box is a ramp; a body over two boxes is set on each in turn.</summary>
		internal static void Land(Rigidbody rb)
		{
			var sphere = rb.gameObject.GetComponent<SphereCollider>();
			float r = sphere == null ? 0 : sphere.size;
			foreach (var box in floors)
			{
				var turn = box.transform.rotation;
				var p = Quaternion.Inverse(turn) * (rb.transform.position - box.transform.position) - box.center;
				var half = Vector3.Scale(box.size, box.transform.localScale) * 0.5f;
				if (box.gameObject == rb.gameObject || Math.Abs(p.x) > half.x || Math.Abs(p.z) > half.z || p.y < 0 || p.y - r >= half.y) continue;
				rb.transform.position = box.transform.position + turn * (box.center + new Vector3(p.x, half.y + r, p.z));
				var up = turn * Vector3.up;
				float into = Vector3.Dot(rb.velocity, up);
				if (into < 0) rb.velocity = rb.velocity - up * into;
			}
		}

		static IEnumerable<T> Colliders<T>() where T : Collider
		{
			return Engine.objects.Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<T>());
		}

		/// <summary>How far along the ray it enters the box, or -1 when it misses the box or starts inside it.</summary>
		static float Enter(BoxCollider box, Vector3 origin, Vector3 dir)
		{
			var c = box.transform.position + box.center;
			var half = Vector3.Scale(box.size, box.transform.localScale) * 0.5f;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, h = { half.x, half.y, half.z };
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0) { if (Math.Abs(o[i]) > h[i]) return -1; continue; }
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near > 0 && near <= far ? near : -1;
		}

		static bool Overlap(SphereCollider a, SphereCollider b)
		{
			return Vector3.Distance(a.centre, b.centre) < a.size + b.size + 0.001f;
		}

		static void Contact(SphereCollider a, SphereCollider b)
		{
			if (!(a.moving || b.moving) || a.gameObject == b.gameObject || !Overlap(a, b)) return;
			var pair = new KeyValuePair<SphereCollider, SphereCollider>(a, b);
			bool entered = touching.Add(pair);
			Tell(a, b, entered ? "OnCollisionEnter" : "OnCollisionStay");
			// A sphere on an object whose shape is its box (a ramp) only tells of the touch: a body meets the box.
			if (a.gameObject.GetComponent<BoxCollider>() == null && b.gameObject.GetComponent<BoxCollider>() == null) Bounce(a.rigidbody, b.rigidbody, a, b);
		}

		/// <summary>Two dynamic bodies that approach each other exchange velocity along the line between their centres, and are set apart.
		/// A kinematic body or a collider without one is immovable: a dynamic body bounces off it and is set out of it.</summary>
		static void Bounce(Rigidbody ra, Rigidbody rb, SphereCollider a, SphereCollider b)
		{
			bool fixedA = ra == null || ra.isKinematic, fixedB = rb == null || rb.isKinematic;
			if (fixedA && fixedB) return;
			var normal = (b.centre - a.centre).normalized;
			float approach = Vector3.Dot((fixedA ? Vector3.zero : ra.velocity) - (fixedB ? Vector3.zero : rb.velocity), normal);
			if (approach <= 0) return;
			// Each takes the other's share of the mass; an immovable body has all of it.
			float shareA = fixedA ? 0 : fixedB ? 1 : rb.mass / (ra.mass + rb.mass);
			if (!fixedA) ra.velocity = ra.velocity - normal * (2 * shareA * approach);
			if (!fixedB) rb.velocity = rb.velocity + normal * (2 * (1 - shareA) * approach);
			float gap = a.size + b.size - Vector3.Distance(a.centre, b.centre);
			if (gap > 0 && fixedB) a.transform.position = a.transform.position - normal * gap;
			else if (gap > 0) b.transform.position = b.transform.position + normal * gap;
		}

		static void Tell(SphereCollider a, SphereCollider b, string message)
		{
			var va = a.rigidbody == null ? Vector3.zero : a.rigidbody.velocity;
			var vb = b.rigidbody == null ? Vector3.zero : b.rigidbody.velocity;
			var point = a.centre + (b.centre - a.centre).normalized * a.size;
			Deliver(a, new Collision { gameObject = b.gameObject, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = point } } }, message);
			Deliver(b, new Collision { gameObject = a.gameObject, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point } } }, message);
		}

		static void Deliver(Collider to, Collision collision, string message)
		{
			foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (Engine.Live(mb) && mb.enabled && Engine.Live(to))
				{
					Engine.EnsureStarted(mb);
					Engine.Send(mb, message, collision);
				}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity); }

		/// <summary>The nearest sphere or box along the ray; one that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			var dir = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (var s in Colliders<SphereCollider>())
			{
				var toCentre = s.centre - origin;
				if (toCentre.magnitude <= s.size) continue;
				float along = Vector3.Dot(toCentre, dir), miss = toCentre.sqrMagnitude - along * along;
				if (along < 0 || miss > s.size * s.size) continue;
				float t = along - (float)Math.Sqrt(s.size * s.size - miss);
				if (t > best) continue;
				best = t;
				found = true;
				hit = new RaycastHit { point = origin + dir * t, transform = s.transform };
			}
			foreach (var box in Colliders<BoxCollider>())
			{
				float t = Enter(box, origin, dir);
				if (t < 0 || t > best) continue;
				best = t;
				found = true;
				hit = new RaycastHit { point = origin + dir * t, transform = box.transform };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders<SphereCollider>().Where(s => Vector3.Distance(s.centre, position) <= s.size + radius).ToArray();
		}
	}
}
