// Stand-in for the Unity engine: bodies, rays and the camera. No collision detection: the host
// reports contacts (Host.Contact), and the camera is one orthographic projection along its axes.
namespace UnityEngine {

	[System.Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotation = 112
	}

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
		public Vector3 velocity;

		public void AddForce (Vector3 force) {
			velocity = velocity + force * Time.deltaTime;
		}

		// Moves the body by its velocity on the axes that are not frozen, then slows it to rest.
		internal void Step (float deltaTime) {
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			transform.position = transform.position + velocity * deltaTime;
			velocity = velocity * System.Math.Max (0f, 1f - 2f * deltaTime);
			if (Vector3.Dot (velocity, velocity) < 0.01f)
				velocity = new Vector3 (0f, 0f, 0f);
		}
	}

	public class Collision {
		public GameObject gameObject { get; }

		internal Collision (GameObject other) {
			gameObject = other;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		const float Reach = 0.5f;

		// The nearest active body that the ray passes within reach of.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			float nearest = maxDistance;
			foreach (GameObject g in GameObject.Scene ()) {
				Vector3 d = g.transform.position - ray.origin;
				float along = Vector3.Dot (d, ray.direction);
				Vector3 off = d - ray.direction * along;
				if (g.GetComponent<Rigidbody> () != null && g.Active && along >= 0f && along <= nearest && Vector3.Dot (off, off) <= Reach * Reach) {
					nearest = along;
					hitInfo.transform = g.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject g in GameObject.FindGameObjectsWithTag ("MainCamera"))
					if (g.GetComponent<Camera> () != null)
						return g.GetComponent<Camera> ();
				return null;
			}
		}

		float Scale { get { return Screen.height * 0.5f / orthographicSize; } }

		public Ray ScreenPointToRay (Vector3 pos) {
			Vector3 offset = new Vector3 ((pos.x - Screen.width * 0.5f) / Scale, (pos.y - Screen.height * 0.5f) / Scale, 0f);
			return new Ray { origin = transform.position + transform.rotation * offset, direction = transform.rotation * new Vector3 (0f, 0f, 1f) };
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 local = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 (local.x * Scale + Screen.width * 0.5f, local.y * Scale + Screen.height * 0.5f, local.z);
		}
	}
}
