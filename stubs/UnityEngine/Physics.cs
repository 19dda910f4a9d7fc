// Stand-in for the Unity engine (UnityEngine.dll), which cannot run here and no registry serves:
// plain physics, with only the members the game's scripts call. Bodies move by their velocity and
// the forces of the last frame, with no gravity and no push-back; colliders are axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		Vector3 force;
		public Vector3 velocity;
		public float mass = 1;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		// Acts as a force over the next step.
		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

		// Falls off linearly to nothing at the radius; the upwards modifier lowers the apparent centre.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(position, explosionPosition);
			// A radius of zero gives no force here, where Unity applies the full force at any
			// distance.
			if (distance >= explosionRadius) return;
			Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(direction * (explosionForce * (1 - distance / explosionRadius)));
		}

		/// <summary>
		/// Moves the body at once, where Unity moves it during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) => position = p;

		internal void Move(float deltaTime)
		{
			velocity += force * (deltaTime / mass);
			force = Vector3.zero;
			position += velocity * deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		// The box's size around its object's position (BoxCollider's size in Unity).
		public Vector3 size = Vector3.one;

		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;

		internal Vector3 ClosestPoint(Vector3 p) => new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));

		internal bool Touches(Collider other) =>
			min.x <= other.max.x && other.min.x <= max.x && min.y <= other.max.y && other.min.y <= max.y && min.z <= other.max.z && other.min.z <= max.z;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			if (Math.Abs(along) < 1e-6f) { enter = 0; return false; }
			enter = (-Vector3.Dot(ray.origin, normal) - distance) / along;
			return enter > 0;
		}
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// A perspective camera looking along its transform's forward axis.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders() => Host.objects.Where(o => o.live).SelectMany(o => o.components.OfType<Collider>());

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = distance };
			bool found = false;
			foreach (Collider c in Colliders())
			{
				// Because near starts at zero, a ray from inside a box hits that box at distance
				// zero, where Unity's raycasts miss colliders they start inside.
				float near = 0, far = hitInfo.distance;
				if (!Slab(ray.origin.x, ray.direction.x, c.min.x, c.max.x, ref near, ref far)
					|| !Slab(ray.origin.y, ray.direction.y, c.min.y, c.max.y, ref near, ref far)
					|| !Slab(ray.origin.z, ray.direction.z, c.min.z, c.max.z, ref near, ref far)) continue;
				hitInfo = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
				found = true;
			}
			return found;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-9f) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		// Moves the bodies, then sends the contact messages to both sides of each touching pair
		// where one side has a Rigidbody.
		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody body in Host.objects.Where(o => o.live).SelectMany(o => o.components.OfType<Rigidbody>()).ToList()) body.Move(deltaTime);
			List<Collider> colliders = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.rigidbody || b.rigidbody) && a.Touches(b)) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now) Contact(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
				if (a && b) Contact(a, b, "Exit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Host.Send(a.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? b : new Collision { collider = b });
			Host.Send(b.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? a : new Collision { collider = a });
		}

		internal static void Forget() => touching.Clear();
	}
}
