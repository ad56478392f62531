// Stand-in for the engine's physics (UnityEngine), plain: a rigidbody keeps mass, drag, velocity
// and isKinematic; forces change its velocity at the next step; a step moves it, applies drag and
// a constant sliding friction on the ice, and puts it to sleep below 0.14 units/s.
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
		public bool useGravity = true;
		public bool freezeRotation;
		public Vector3 centerOfMass;
		public Vector3 angularVelocity;
		Vector3 v, force;
		bool sleeping, kinematic;

		public Vector3 velocity { get { return v; } set { v = value; if (value.magnitude >= SleepVelocity) sleeping = false; } }
		public bool isKinematic { get { return kinematic; } set { kinematic = value; } }
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; v = Vector3.zero; angularVelocity = Vector3.zero; force = Vector3.zero; }
		public void WakeUp() { sleeping = false; }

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
			v = v + force * (dt / mass);
			force = Vector3.zero;
			if (sleeping) return;
			transform.position = transform.position + v * dt;
			v = v * Math.Max(0f, 1f - drag * dt);
			float speed = v.magnitude, slowed = speed - Physics.slidingFriction * dt;
			v = slowed > 0 ? v * (slowed / speed) : Vector3.zero;
			angularVelocity = angularVelocity * Math.Max(0f, 1f - angularDrag * dt);
			if (!freezeRotation && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.Euler(angularVelocity * (dt * 57.29578f)) * transform.rotation;
			if (v.magnitude < SleepVelocity && angularVelocity.magnitude < SleepVelocity) Sleep();
		}
	}

	public class Collider : Component { }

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

		internal static void Step(float dt)
		{
			foreach (var o in Engine.objects.ToArray())
				if (o.active && !o.destroyed)
					foreach (var rb in o.components.OfType<Rigidbody>().ToArray()) rb.Step(dt);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			return false;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
	}
}
