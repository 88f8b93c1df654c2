// Stand-in for the game engine: axis-aligned box colliders, bodies, rays and a straight-line navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// A box centred on the transform's position, whatever its rotation.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public enum ForceMode { Force, Acceleration }

	// Mass 1, so a force and an acceleration move it alike.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		internal Vector3 acceleration;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { acceleration = acceleration + force; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			direction.Normalize();
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public float distance;
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint[] contacts;
	}

	public static class Physics {
		internal static bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored[layer1, layer2] = ignored[layer2, layer1] = true; }

		// The nearest box of a masked layer within maxDistance; a box that holds the origin is skipped.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders()) {
				float d = Enter(ray, c);
				if ((layerMask & 1 << c.gameObject.layer) != 0 && d > 0 && d <= maxDistance && d < hitInfo.distance) hitInfo.distance = d;
			}
			return hitInfo.distance <= maxDistance;
		}

		static IEnumerable<Collider> Colliders() {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>());
		}

		static float Enter(Ray r, Collider c) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float lo = c.transform.position[i] - c.size[i] / 2, hi = lo + c.size[i];
				if (r.direction[i] == 0) {
					if (r.origin[i] < lo || r.origin[i] > hi) return -1;
					continue;
				}
				float a = (lo - r.origin[i]) / r.direction[i], b = (hi - r.origin[i]) / r.direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}

		// Moves the bodies, then tells the overlapping colliders: every step for triggers, on the first
		// step of a touch otherwise. Nothing is pushed apart.
		internal static void Step(float dt) {
			foreach (Rigidbody b in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>())) {
				if (b.useGravity) b.acceleration.y -= 9.81f;
				b.velocity = b.velocity + b.acceleration * dt;
				b.acceleration = new Vector3(0, 0, 0);
				b.transform.position = b.transform.position + b.velocity * dt;
			}
			List<Collider> cs = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++) {
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], b = cs[j];
					if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()
						|| ignored[a.gameObject.layer, b.gameObject.layer] || Penetration(a, b, out _) <= 0) continue;
					if (a.isTrigger || b.isTrigger) {
						Engine.Send(a.gameObject, "OnTriggerStay", b);
						Engine.Send(b.gameObject, "OnTriggerStay", a);
					} else if (now.Add((a, b)) && !touching.Contains((a, b))) {
						Engine.Send(a.gameObject, "OnCollisionEnter", Touch(a, b));
						Engine.Send(b.gameObject, "OnCollisionEnter", Touch(b, a));
					}
				}
			}
			touching = now;
		}

		// The smallest overlap of the two boxes over the three axes, and that axis.
		static float Penetration(Collider a, Collider b, out int axis) {
			float least = float.PositiveInfinity;
			axis = 0;
			for (int i = 0; i < 3; i++) {
				float p = (a.size[i] + b.size[i]) / 2 - Math.Abs(a.transform.position[i] - b.transform.position[i]);
				if (p < least) { least = p; axis = i; }
			}
			return least;
		}

		// The collision as self sees it: one contact in the middle of the overlap, its normal pointing
		// out of other along the axis of least overlap.
		static Collision Touch(Collider self, Collider other) {
			Penetration(self, other, out int axis);
			float[] p = new float[3], n = new float[3];
			for (int i = 0; i < 3; i++) {
				float s = self.transform.position[i], o = other.transform.position[i];
				p[i] = (Math.Max(s - self.size[i] / 2, o - other.size[i] / 2) + Math.Min(s + self.size[i] / 2, o + other.size[i] / 2)) / 2;
			}
			n[axis] = self.transform.position[axis] < other.transform.position[axis] ? -1 : 1;
			ContactPoint c = new ContactPoint { point = new Vector3(p[0], p[1], p[2]), normal = new Vector3(n[0], n[1], n[2]) };
			return new Collision { gameObject = other.gameObject, contacts = new[] { c } };
		}
	}

	// Walks straight toward its destination, stopping within stoppingDistance.
	public class NavMeshAgent : Component {
		public float stoppingDistance;
		public float speed = 3.5f;
		Vector3 destination;
		bool hasPath;

		public bool SetDestination(Vector3 target) {
			destination = target;
			return hasPath = true;
		}

		internal void Move(float dt) {
			Vector3 d = destination - transform.position;
			float left = d.magnitude - stoppingDistance;
			if (!hasPath || left <= 0) return;
			d.Normalize();
			transform.position = transform.position + d * Math.Min(speed * dt, left);
		}
	}
}
