// Stand-in for Unity's physics (UnityEngine): colliders, ray casts and trigger enter events, with no
// bodies or forces, so the game's taps and its mole trigger work without Unity.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
		/// <summary>
		/// The rotation is ignored here, while Unity's bounds of a turned collider enclose the
		/// turned box.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
		internal virtual bool Raycast(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
	}

	/// <summary>A unit box scaled by the transform.</summary>
	public class BoxCollider : Collider {}

	/// <summary>Hit by its mesh's triangles (both faces), moved by the transform.</summary>
	public class MeshCollider : Collider {
		public Mesh sharedMesh;

		Vector3 World(Vector3 v) { return transform.position + transform.rotation * Vector3.Scale(v, transform.localScale); }
		public override Bounds bounds {
			get {
				if (sharedMesh == null || sharedMesh.verts.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Bounds b = new Bounds(World(sharedMesh.verts[0]), Vector3.zero);
				foreach (Vector3 v in sharedMesh.verts) b.Encapsulate(World(v));
				return b;
			}
		}
		/// <summary>
		/// Back faces count too, while Unity's ray casts meet only the front faces of a mesh
		/// collider by default.
		/// </summary>
		internal override bool Raycast(Ray ray, out float distance) {
			distance = Mathf.Infinity;
			if (sharedMesh == null) return false;
			int[] tris = sharedMesh.tris;
			for (int i = 0; i + 2 < tris.Length; i += 3) {
				float d;
				if (HitTriangle(ray, World(sharedMesh.verts[tris[i]]), World(sharedMesh.verts[tris[i + 1]]), World(sharedMesh.verts[tris[i + 2]]), out d) && d < distance) distance = d;
			}
			return distance < Mathf.Infinity;
		}
		static bool HitTriangle(Ray ray, Vector3 a, Vector3 b, Vector3 c, out float d) {
			d = 0f;
			Vector3 e1 = b - a, e2 = c - a;
			Vector3 p = Vector3.Cross(ray.direction, e2);
			float det = Vector3.Dot(e1, p);
			if (Mathf.Abs(det) < 1e-8f) return false;
			Vector3 s = ray.origin - a;
			float u = Vector3.Dot(s, p) / det;
			if (u < 0f || u > 1f) return false;
			Vector3 q = Vector3.Cross(s, e1);
			float v = Vector3.Dot(ray.direction, q) / det;
			if (v < 0f || u + v > 1f) return false;
			d = Vector3.Dot(e2, q) / det;
			return d >= 0f;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Live() {
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.objects) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components) {
					if (c is Collider) list.Add((Collider)c);
				}
			}
			return list;
		}

		/// <summary>The nearest active collider the ray meets within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			foreach (Collider c in Live()) {
				float d;
				if (c.Raycast(ray, out d) && d <= distance && d < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}

		/// <summary>When an active collider's bounds start to overlap an active trigger's, the trigger's
		/// scripts get OnTriggerEnter(other).</summary>
		internal static void CheckTriggers() {
			List<Collider> live = Live();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in live) {
				if (!trigger.isTrigger) continue;
				foreach (Collider other in live) {
					if (other.go == trigger.go || !trigger.bounds.Intersects(other.bounds)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, other);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					foreach (Component c in trigger.go.components.ToArray()) {
						if (c is MonoBehaviour && !c.destroyed && trigger.go.activeInHierarchy) Engine.Send((MonoBehaviour)c, "OnTriggerEnter", other);
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
