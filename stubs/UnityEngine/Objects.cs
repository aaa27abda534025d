// Stand-in for Unity's object model (UnityEngine): objects, game objects, components, the transform
// hierarchy and coroutines, so the game's scripts run without Unity. The lifecycle lives in Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object counts as null, as in Unity.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
			if (aNull && bNull) return true;
			if (bNull) return a.destroyed;
			if (aNull) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }
		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Engine.Clone(original);
			Transform t = copy is GameObject ? ((GameObject)copy).tr : ((Component)copy).go.tr;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		/// <summary>Keeps the object's GameObject (or the object itself) through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target) {
			// The mark goes on a child object too, while Unity keeps only root objects through a
			// load and warns for the rest.
			GameObject g = target is Component ? ((Component)target).go : target as GameObject;
			if (g) g.kept = true;
		}
		public static Object FindObjectOfType(Type type) {
			foreach (GameObject g in Engine.objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				Component c = g.GetComponent(type);
				if (c) return c;
			}
			return null;
		}
	}

	public sealed class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) {}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool self = true, prefab, kept;
		public string tag = "Untagged";
		public bool isStatic;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			tr = (Transform)AddComponent(typeof(Transform));
		}
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { Engine.Check(this); return tr; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool activeSelf { get { return self; } }
		/// <summary>Active while it and every parent are; prefabs are never in the scene.</summary>
		public bool activeInHierarchy {
			get { return !destroyed && self && (tr.parentTransform == null ? !prefab : tr.parentTransform.go.activeInHierarchy); }
		}

		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public void SetActive(bool value) { Engine.SetActive(this, value); }

		/// <summary>
		/// The name must match whole here, while Unity's GameObject.Find also takes a path with
		/// slashes down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects) {
				if (g.name == name && g.activeInHierarchy) return g;
			}
			return null;
		}
		/// <summary>No built-in meshes here: the primitive gets a renderer and a box collider of its scale.</summary>
		public static GameObject CreatePrimitive(PrimitiveType type) {
			return new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { Engine.Check(this); return go; } }
		public Transform transform { get { Engine.Check(this); return go.tr; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started, enableSent;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName)); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		/// <summary>
		/// The delay runs as a coroutine of this script, so StopAllCoroutines also drops a pending
		/// Invoke here, which in Unity only CancelInvoke does.
		/// </summary>
		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }
		IEnumerator InvokeLater(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Send(this, methodName);
		}
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Holds world values only: moving a parent does not move its children.</summary>
	public class Transform : Component, IEnumerable {
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		Vector3 scale = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position { get { return worldPosition; } set { worldPosition = value; } }
		public Quaternion rotation { get { return worldRotation; } set { worldRotation = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		/// <summary>
		/// Read-only in this stub, while Unity's Transform.eulerAngles can also be set.
		/// </summary>
		public Vector3 eulerAngles { get { return worldRotation.eulerAngles; } }
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public void LookAt(Vector3 worldPosition) { worldRotation = Quaternion.LookRotation(worldPosition - this.worldPosition); }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class YieldInstruction {}
	public sealed class WaitForEndOfFrame : YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// Carries none of Unity's members such as isDone or progress.
	/// </summary>
	public sealed class AsyncOperation : YieldInstruction {}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal bool done;
		internal object wait;
		internal int frame;
		internal float until;
	}
}
