// Stand-in for the Unity engine (see README.md): plain physics with no gravity and no vehicle
// simulation. Colliders are boxes around their objects, bodies move by their velocity, and
// overlaps send the trigger and collision messages. Also the camera's rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t is not null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
				return null;
			}
		}

		// The box: a BoxCollider's center and size, else the object's scale, around its position.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			var box = this as BoxCollider;
			Vector3 scale = transform.lossyScale, half = Vector3.Scale(box?.size ?? Vector3.one, scale) / 2;
			Vector3 center = transform.position + transform.rotation * Vector3.Scale(box?.center ?? Vector3.zero, scale);
			min = center - half;
			max = center + half;
		}

		internal static Vector3 Axis(int i) => new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0);

		// The contact is the middle of the shared box; the normal points out of the other box along the shallowest axis.
		internal bool Overlaps(Collider other, out Vector3 point, out Vector3 normal)
		{
			Bounds(out Vector3 amin, out Vector3 amax);
			other.Bounds(out Vector3 bmin, out Vector3 bmax);
			normal = Vector3.zero;
			float least = float.MaxValue;
			var middle = new float[3];
			for (int i = 0; i < 3; i++)
			{
				float low = Math.Max(amin[i], bmin[i]), high = Math.Min(amax[i], bmax[i]);
				if (low >= high) { point = default; return false; }
				if (high - low < least)
				{
					least = high - low;
					normal = amin[i] + amax[i] >= bmin[i] + bmax[i] ? Axis(i) : -Axis(i);
				}
				middle[i] = (low + high) / 2;
			}
			point = new Vector3(middle[0], middle[1], middle[2]);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, steerAngle;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float mass = 1, drag;
		internal Vector3 force;
		internal Vector3? target;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void MovePosition(Vector3 position) => target = position;
		public void AddForce(Vector3 force) => this.force += force;
		public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;

		// A push away from the centre, lifted by upwardsModifier, that falls off to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = position - (explosionPosition - Vector3.up * upwardsModifier);
			if (away.magnitude < explosionRadius) force += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public readonly Collider collider;
		public readonly ContactPoint[] contacts;

		internal Collision(Collider collider, Vector3 point, Vector3 normal)
		{
			this.collider = collider;
			contacts = new[] { new ContactPoint { point = point, normal = normal } };
		}

		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2) => Engine.ignored.Add((collider1, collider2));

		// The nearest active collider that the ray enters within the distance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = default;
			direction = direction.normalized;
			foreach (var c in Colliders())
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (Math.Abs(direction[i]) < 1e-7f)
					{
						if (origin[i] < min[i] || origin[i] > max[i]) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						normal = Collider.Axis(i) * -Math.Sign(direction[i]);
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > exit || enter < 0 || enter > distance) continue;
				distance = enter;
				hitInfo = new RaycastHit { point = origin + direction * enter, normal = normal, collider = c };
			}
			return hitInfo.collider is not null;
		}

		static List<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).ToList();

		internal static void Step()
		{
			foreach (var body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				body.velocity += body.force / body.mass * 0.02f;
				body.velocity *= Math.Max(0, 1 - body.drag * 0.02f);
				body.force = Vector3.zero;
				body.position = (body.target ?? body.position) + body.velocity * 0.02f;
				body.target = null;
			}
			Engine.Contacts(Colliders());
		}
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		// A perspective ray with a 60 degree vertical field of view; pixels from the bottom left.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(Math.PI / 6), aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
