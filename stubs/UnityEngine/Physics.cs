// Stand-in for UnityEngine's physics and navigation, plain: no simulation; rays hit nothing, collisions and triggers are delivered by the host.
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public CollisionDetectionMode collisionDetectionMode;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
		public Collider collider { get { return contacts [0].otherCollider; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Never hits anything and leaves hitInfo empty, while Unity reports the nearest collider
		/// along the ray.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			return false;
		}
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit ();
			return false;
		}
		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider> ();
			// Compares only each object's position with the radius and ignores collider shapes and
			// sizes, while Unity tests the colliders' volumes.
			foreach (GameObject go in Engine.Objects ())
				if (go.activeInHierarchy && Vector3.Distance (go.transform.position, position) <= radius)
					foreach (Collider c in go.GetComponents<Collider> ())
						if (c.enabled) found.Add (c);
			return found.ToArray ();
		}
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}

	public static class NavMesh
	{
		/// <summary>The straight path from source to target, complete.</summary>
		public static bool CalculatePath (Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public bool CalculatePath (Vector3 targetPosition, NavMeshPath path) { return NavMesh.CalculatePath (transform.position, targetPosition, -1, path); }
	}
}
