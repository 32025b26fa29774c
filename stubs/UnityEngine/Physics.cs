// Stand-in for the Unity engine: bodies, colliders, wheels and contacts with plain physics. It is
// not Unity's physics: bodies move by their velocity and stop at flat ground at y = 0, gravity pulls
// them down, and grounded wheels push and brake their body along its forward. Contacts are the host's to report.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CollisionDetectionMode { Discrete, Continuous }

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public CollisionDetectionMode collisionDetectionMode;
		internal Vector3 force;

		public void AddForce(Vector3 force) { this.force += force; }

		/// <summary>Pushes away from the explosion, lifted by upwardsModifier, weaker with distance
		/// and nothing past the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance <= explosionRadius)
				force += (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized * explosionForce * (1 - distance / explosionRadius);
		}
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm, radius = 0.4f;
		/// <summary>The collider under the wheel while the wheel is at the ground (set by the host).</summary>
		public Collider ground;

		internal bool grounded { get { return ground && transform.position.y <= radius + 0.01f; } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { collider = grounded ? ground : null };
			return grounded;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider;

		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider) { this.point = point; this.normal = normal; this.thisCollider = thisCollider; }
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }

		public Collision(Collider collider, ContactPoint[] contacts) { this.collider = collider; this.contacts = contacts; }
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Engine.Active<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (WheelCollider wheel in Engine.Active<WheelCollider>().Where(w => w.grounded))
			{
				Rigidbody body = BodyOf(wheel.transform);
				if (body is null || body.isKinematic)
					continue;
				Vector3 forward = body.transform.forward;
				float along = Dot(body.velocity, forward);
				float next = along + wheel.motorTorque / wheel.radius / body.mass * dt;
				float brake = wheel.brakeTorque / wheel.radius / body.mass * dt;
				next = next > 0 ? Math.Max(0, next - brake) : Math.Min(0, next + brake);
				body.velocity += forward * (next - along);
				wheel.rpm = next / (2 * (float)Math.PI * wheel.radius) * 60;
			}
			foreach (Rigidbody body in Engine.Active<Rigidbody>())
			{
				if (body.isKinematic)
					continue;
				body.velocity += body.force / body.mass * dt;
				body.force = Vector3.zero;
				if (body.useGravity)
					body.velocity -= Vector3.up * 9.81f * dt;
				body.transform.position += body.velocity * dt;
				Vector3 p = body.transform.position;
				if (p.y < 0)
				{
					body.transform.position = new Vector3(p.x, 0, p.z);
					body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
				}
			}
		}

		static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		static Rigidbody BodyOf(Transform t)
		{
			for (; !(t is null); t = t.parent)
			{
				Rigidbody body = t.GetComponent<Rigidbody>();
				if (body)
					return body;
			}
			return null;
		}
	}
}
