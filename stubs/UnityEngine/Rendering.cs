// Stand-in for Unity's meshes, materials, cameras, audio, animators and logging (UnityEngine). Nothing is
// drawn and no sound is heard: each keeps the state the game's scripts, the host and the tests read.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Mesh : Object {
		internal Vector3[] verts = new Vector3[0];
		internal int[] tris = new int[0];
		Vector2[] uvs = new Vector2[0];
		public Bounds bounds;

		/// <summary>Arrays are copied in and out, as in Unity; new vertices recalculate the bounds.</summary>
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); RecalculateBounds(); } }
		/// <summary>Indices are checked against the current vertices; out-of-range ones are refused with an error.</summary>
		public int[] triangles {
			get { return (int[])tris.Clone(); }
			set {
				foreach (int i in value) {
					if (i < 0 || i >= verts.Length) {
						Debug.LogError("Mesh.triangles: some indices are referencing out of bounds vertices.");
						return;
					}
				}
				tris = (int[])value.Clone();
			}
		}
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }

		public void RecalculateBounds() {
			if (verts.Length == 0) {
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>Normals only serve rendering, which the stand-in does not do.</summary>
		public void RecalculateNormals() {}
		public void MarkDynamic() {}

		internal Mesh Copy() {
			Mesh m = new Mesh { verts = verts, tris = tris, uvs = uvs, bounds = bounds };
			m.name = name + " Instance";
			return m;
		}
	}

	public class MeshFilter : Component {
		Mesh shared, owned;
		public Mesh sharedMesh { get { return shared; } set { shared = value; } }
		/// <summary>The filter's own copy of the shared mesh, made on first access.</summary>
		public Mesh mesh {
			get {
				if (shared != null && !ReferenceEquals(shared, owned)) {
					owned = shared.Copy();
					shared = owned;
				}
				return shared;
			}
		}
	}

	public class Renderer : Component {
		Material shared;
		bool own;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		/// <summary>The renderer's own copy of its material, made on first access.</summary>
		public Material material {
			get {
				if (!own && shared != null) {
					shared = new Material(shared);
					own = true;
				}
				return shared;
			}
			set {
				shared = value;
				own = false;
			}
		}
		/// <summary>The mesh bounds moved and scaled by the transform, else a unit box scaled by it.</summary>
		public Bounds bounds {
			get {
				Transform t = transform;
				MeshFilter f = GetComponent<MeshFilter>();
				if (f != null && f.sharedMesh != null) {
					Bounds m = f.sharedMesh.bounds;
					return new Bounds(t.position + Vector3.Scale(m.center, t.localScale), Vector3.Scale(m.size, t.localScale));
				}
				return new Bounds(t.position, t.localScale);
			}
		}
	}
	public class MeshRenderer : Renderer {}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name + " (Instance)";
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			renderQueue = source.renderQueue;
		}
		public void SetColor(string propertyName, Color value) {
			if (propertyName == "_Color") color = value;
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {}
	}
	public class TextAsset : Object {
		public string text { get; internal set; }
	}
	public class Light : Component {}
	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public bool isPlaying;
		public void Play() {
			isPlaying = true;
			Engine.Played(this, clip);
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Engine.Played(this, clip); }
	}

	public class Animator : Component {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	/// <summary>A perspective camera looking along its transform's forward (+z).</summary>
	public class Camera : Component {
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight() { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		public Ray ScreenPointToRay(Vector3 position) {
			Transform t = transform;
			float h = HalfHeight();
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * h * aspect, (2f * position.y / Screen.height - 1f) * h, 1f);
			return new Ray(t.position, t.rotation * local);
		}
		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Transform t = transform;
			float h = HalfHeight();
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			return new Vector3((local.x / (local.z * h * aspect) + 1f) * 0.5f * Screen.width, (local.y / (local.z * h) + 1f) * 0.5f * Screen.height, local.z);
		}
		internal Vector3 Corner(float x, float y) { return transform.rotation * new Vector3(x * HalfHeight() * aspect, y * HalfHeight(), 1f); }
	}

	public static class GeometryUtility {
		/// <summary>Left, right, bottom, top, near (0.3) and far (1000), normals pointing inward.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) {
			Vector3 p = camera.transform.position;
			Vector3 forward = camera.transform.rotation * Vector3.forward;
			Vector3 lb = camera.Corner(-1, -1), lt = camera.Corner(-1, 1), rb = camera.Corner(1, -1), rt = camera.Corner(1, 1);
			Vector3[][] sides = { new[] { lb, lt }, new[] { rt, rb }, new[] { rb, lb }, new[] { lt, rt } };
			Plane[] planes = new Plane[6];
			for (int i = 0; i < 4; i++) {
				Vector3 n = Vector3.Cross(sides[i][0], sides[i][1]).normalized;
				if (Vector3.Dot(n, forward) < 0) n = -n;
				planes[i] = new Plane(n, p);
			}
			planes[4] = new Plane(forward, p + forward * 0.3f);
			planes[5] = new Plane(-forward, p + forward * 1000f);
			return planes;
		}
		/// <summary>False when the box lies wholly behind any plane.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
			foreach (Plane plane in planes) {
				Vector3 n = plane.normal, e = bounds.extents;
				Vector3 far = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (plane.GetDistanceToPoint(far) < 0) return false;
			}
			return true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) {
			Engine.Errors.Add(message + "");
			Console.Error.WriteLine("Error: " + message);
		}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) {}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) {}
	}

	public static class StaticBatchingUtility {
		public static void Combine(GameObject staticBatchRoot) {}
	}
}
