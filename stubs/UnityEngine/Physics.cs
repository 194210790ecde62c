// Stand-in for the Unity 4 engine: physics (layers, raycasts against box colliders and character
// controllers, rigidbody motion, OnCollisionEnter) and the camera's projection.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; }
				return null;
			}
		}
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		// The capsule is taken as its bounding box.
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius); } }
		/// <summary>
		/// Moves by the full motion with no collision, unlike Unity, where a CharacterController
		/// stops at or slides along colliders in its way.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public float drag;
		/// <summary>
		/// Ignores the position and the body's mass, so no spin is added and every body reacts
		/// alike, unlike Unity, which divides by mass and adds torque from the offset.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity += force * Time.fixedDeltaTime; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : (rigidbody ?? (Component)collider).transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform;
		public ContactPoint[] contacts;
		internal Rigidbody body;
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static bool[,] ignored = new bool[32, 32];
		static HashSet<(Rigidbody, Collider)> touching = new HashSet<(Rigidbody, Collider)>();

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored = new bool[32, 32];
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Host.components.OfType<Collider>().Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				var m = c.transform.worldToLocalMatrix;
				Vector3 o = m.MultiplyPoint3x4(ray.origin), d = m.MultiplyVector(ray.direction);
				Vector3 min = c.Center - c.Size / 2, max = c.Center + c.Size / 2;
				float near = 0, far = distance;
				bool hit = true;
				for (int a = 0; a < 3 && hit; a++)
				{
					float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
					float lo = a == 0 ? min.x : a == 1 ? min.y : min.z, hi = a == 0 ? max.x : a == 1 ? max.y : max.z;
					if (Mathf.Abs(da) < 1e-9f) { hit = oa >= lo && oa <= hi; continue; }
					float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
					hit = near <= far;
				}
				// A ray that starts inside a collider does not hit it, as in Unity.
				if (hit && near > 0) hits.Add(new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) });
			}
			return hits.ToArray();
		}

		/// <summary>
		/// Bodies pass through one another and an overlap only raises OnCollisionEnter, unlike
		/// Unity, which also pushes them apart and sends stay and exit messages.
		/// </summary>
		internal static void Step(float dt)
		{
			if (dt <= 0) return;
			var bodies = Host.components.OfType<Rigidbody>().Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList();
			foreach (var b in bodies)
			{
				if (b.useGravity) b.velocity += gravity * dt;
				b.velocity *= Mathf.Clamp01(1 - b.drag * dt);
				b.transform.position += b.velocity * dt;
				if (b.angularVelocity != Vector3.zero)
					b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity.magnitude * dt * Mathf.Rad2Deg, b.angularVelocity.normalized) * b.transform.rotation;
			}
			if (bodies.Count == 0) { touching.Clear(); return; }
			var colliders = Host.components.OfType<Collider>().Where(c => c.Live).Select(c => (c, c.attachedRigidbody, Bounds(c))).ToList();
			var now = new HashSet<(Rigidbody, Collider)>();
			var enter = new List<Collision>();
			foreach (var mine in colliders.Where(x => x.Item2 != null))
				foreach (var other in colliders)
				{
					if (other.Item2 == mine.Item2 || ignored[mine.Item1.gameObject.layer, other.Item1.gameObject.layer]) continue;
					if (!Overlap(mine.Item3, other.Item3) || !now.Add((mine.Item2, other.Item1)) || touching.Contains((mine.Item2, other.Item1))) continue;
					Vector3 a = (mine.Item3.Item1 + mine.Item3.Item2) / 2, o = (other.Item3.Item1 + other.Item3.Item2) / 2;
					var point = (Max(mine.Item3.Item1, other.Item3.Item1) + Min(mine.Item3.Item2, other.Item3.Item2)) / 2;
					enter.Add(new Collision
					{
						collider = other.Item1,
						transform = other.Item2 != null ? other.Item2.transform : other.Item1.transform,
						contacts = new[] { new ContactPoint { point = point, normal = (a - o).normalized } },
						body = mine.Item2
					});
				}
			touching = now;
			foreach (var c in enter) if (!c.body.destroyed) Host.Deliver(c.body.gameObject, "OnCollisionEnter", c);
		}

		static (Vector3, Vector3) Bounds(Collider c)
		{
			var m = c.transform.localToWorldMatrix;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = c.Center + Vector3.Scale(c.Size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				var w = m.MultiplyPoint3x4(corner);
				min = Min(min, w);
				max = Max(max, w);
			}
			return (min, max);
		}

		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }

		static bool Overlap((Vector3, Vector3) a, (Vector3, Vector3) b)
		{
			return a.Item1.x <= b.Item2.x && b.Item1.x <= a.Item2.x && a.Item1.y <= b.Item2.y && b.Item1.y <= a.Item2.y && a.Item1.z <= b.Item2.z && b.Item1.z <= a.Item2.z;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			var dir = new Vector3((position.x / Screen.width * 2 - 1) * TanHalf * Aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1);
			var world = transform.rotation * dir;
			return new Ray(transform.position + world * nearClipPlane, world);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = local.z;
			return new Vector3((local.x / (z * TanHalf * Aspect) + 1) / 2 * Screen.width, (local.y / (z * TanHalf) + 1) / 2 * Screen.height, z);
		}
	}
}
