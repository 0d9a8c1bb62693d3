// Stand-in for the Unity engine: plain physics. Rigidbodies move by their velocity each fixed
// step; sphere colliders touch, and rays hit them. Unity's physics engine is not rebuilt here.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime / mass; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public class Collider : Component
	{
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<int> ignoredLayers = new HashSet<int>();
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) { ignoredLayers.Add(layer1 * 32 + layer2); ignoredLayers.Add(layer2 * 32 + layer1); }
			else { ignoredLayers.Remove(layer1 * 32 + layer2); ignoredLayers.Remove(layer2 * 32 + layer1); }
		}

		// One fixed step: moves the bodies, then sends OnCollisionEnter to both sides of each new contact.
		internal static void Step()
		{
			// Velocity is never changed by gravity here, unlike Unity, whose bodies fall by
			// default.
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
				if (!body.isKinematic && (body.constraints & RigidbodyConstraints.FreezePosition) == 0)
					body.transform.position += body.velocity * Time.deltaTime;
			Object[] spheres = Object.FindObjectsOfType(typeof(SphereCollider));
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < spheres.Length; i++)
				for (int j = i + 1; j < spheres.Length; j++)
				{
					var a = (SphereCollider)spheres[i];
					var b = (SphereCollider)spheres[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (a.transform.root == b.transform.root || ignoredLayers.Contains(a.gameObject.layer * 32 + b.gameObject.layer)
						|| (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)
						|| Vector3.Distance(a.worldCenter, b.worldCenter) > a.radius + b.radius) continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					now.Add(new KeyValuePair<Collider, Collider>(b, a));
					if (touching.Contains(pair)) continue;
					Host.Send(a.gameObject, "OnCollisionEnter", new Collision(b));
					Host.Send(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			touching = now;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(new Ray(origin, direction), out hit, Mathf.Infinity);
		}

		// The nearest sphere on the ray; spheres that hold the ray's origin are passed over.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (SphereCollider s in Object.FindObjectsOfType(typeof(SphereCollider)))
			{
				Vector3 toCenter = s.worldCenter - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction), r2 = s.radius * s.radius;
				float miss2 = toCenter.sqrMagnitude - along * along;
				if (toCenter.sqrMagnitude <= r2 || along < 0 || miss2 > r2) continue;
				float distance = along - Mathf.Sqrt(r2 - miss2);
				if (distance > maxDistance || found && distance >= hit.distance) continue;
				hit = new RaycastHit { distance = distance, point = ray.GetPoint(distance), collider = s };
				found = true;
			}
			return found;
		}
	}
}
