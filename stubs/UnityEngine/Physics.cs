// Plain stand-in for the Unity engine's colliders and physics queries, written for this project (no renderer, no real physics engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public abstract class Collider : Component {
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	// A unit box through its transform.
	public class BoxCollider : Collider {
		public override Bounds bounds => Bounds.OfBox(transform.localToWorldMatrix);
	}

	public class Collision {
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public struct LayerMask {
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		internal static void Register(int layer, string name) { names[layer] = name; }
		public static int NameToLayer(string name) => names.Where(p => p.Value == name).Select(p => p.Key).DefaultIfEmpty(-1).First();
	}

	// Colliders are their world bounds (axis-aligned boxes); nothing moves by physics.
	public static class Physics {
		const int DefaultRaycastLayers = ~(1 << 2);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders(int mask) => Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
			.Where(c => (mask & (1 << c.gameObject.layer)) != 0).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = default;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders(DefaultRaycastLayers)) {
				float d = Enter(ray, c.bounds);
				if (d >= 0 && d <= maxDistance && d < best) {
					best = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		// Distance along the ray to where it enters the box; -1 when it misses or starts inside.
		static float Enter(Ray r, Bounds b) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = r.origin[i], d = r.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs(d) < 1e-9f) {
					if (o < lo || o > hi)
						return -1;
					continue;
				}
				near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
				far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		// Each collider's bounds grown by the radius, met by the segment p1-p2 swept along the direction.
		public static RaycastHit[] CapsuleCastAll(Vector3 p1, Vector3 p2, float radius, Vector3 direction, float maxDistance, int layerMask) {
			Vector3 sweep = direction.normalized * Math.Max(0, maxDistance);
			return Colliders(layerMask).Where(c => {
				Bounds b = c.bounds;
				b.extents += Vector3.one * radius;
				return Meets(p1, p2, sweep, b);
			}).Select(c => new RaycastHit { collider = c }).ToArray();
		}

		// Separating axis test of the parallelogram p1, p2, p2 + s, p1 + s against the box.
		static bool Meets(Vector3 p1, Vector3 p2, Vector3 s, Bounds b) {
			Vector3[] pts = { p1, p2, p1 + s, p2 + s }, box = { Vector3.right, Vector3.up, Vector3.forward };
			Vector3 e = p2 - p1;
			var axes = box.Concat(box.Select(a => Vector3.Cross(e, a))).Concat(box.Select(a => Vector3.Cross(s, a))).Append(Vector3.Cross(e, s));
			foreach (Vector3 a in axes) {
				if (a.sqrMagnitude < 1e-12f)
					continue;
				float r = Math.Abs(a.x) * b.extents.x + Math.Abs(a.y) * b.extents.y + Math.Abs(a.z) * b.extents.z, c = Vector3.Dot(a, b.center);
				if (pts.Min(p => Vector3.Dot(a, p)) > c + r || pts.Max(p => Vector3.Dot(a, p)) < c - r)
					return false;
			}
			return true;
		}

		// Called by the frame loop: pairs whose bounds begin to overlap get their enter event.
		internal static void DetectContacts() {
			List<Collider> all = Colliders(-1);
			List<Bounds> bounds = all.Select(c => c.bounds).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var fresh = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					if (all[i].gameObject == all[j].gameObject || !bounds[i].Intersects(bounds[j]))
						continue;
					now.Add((all[i], all[j]));
					if (!touching.Contains((all[i], all[j])) && !touching.Contains((all[j], all[i])))
						fresh.Add((all[i], all[j]));
				}
			touching = now;
			foreach (var (a, b) in fresh) {
				if (a.isTrigger || b.isTrigger) {
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else {
					a.gameObject.SendMessage("OnCollisionEnter", new Collision());
					b.gameObject.SendMessage("OnCollisionEnter", new Collision());
				}
			}
		}
	}
}
