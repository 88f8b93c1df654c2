// Stand-in for the game engine: objects, components and the transform hierarchy that the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0) {
			if ((object)obj != null) Engine.destroys.Add((obj, Time.time + t));
		}

		// Clones the object with its children and components; fields that point into the original's
		// hierarchy are pointed at the clone's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// Only a GameObject can be cloned here, and the cast throws for anything else. Unity
			// also clones a lone component, and it copies only serialized fields, not every field.
			GameObject copy = ((GameObject)original).CloneTree(null, map);
			foreach (Component k in map.Values.OfType<Component>())
				for (System.Type t = k.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.GetValue(k) is object v && map.TryGetValue(v, out object nv)) f.SetValue(k, nv);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class MonoBehaviour : Component { }

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component, new() {
			// Awake waits for the next frame in this stub, while Unity calls it at once on an
			// active object.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public void SendMessage(string methodName) {
			// A message with no receiver is silently ignored here, while Unity's default logs an
			// error.
			Engine.Send(this, methodName, null);
		}

		/// <summary>
		/// An undefined tag just finds nothing here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// Matches the bare name only; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map) {
			GameObject n = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = n;
			map[transform] = n.transform;
			n.transform.CopyFrom(transform, parent);
			foreach (Component c in components) {
				Component k = (Component)c.Clone();
				k.gameObject = n;
				k.awoken = k.started = false;
				n.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform) child.gameObject.CloneTree(n.transform, map);
			return n;
		}
	}

	// World position and rotation follow the parent; there is no scale.
	public class Transform : Component, IEnumerable {
		Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parentT ? parentT.position + parentT.rotation * localPosition : localPosition; }
			set { localPosition = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value; }
		}
		public Quaternion rotation {
			get { return parentT ? parentT.rotation * localRotation : localRotation; }
			set { localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value; }
		}
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { if (value.magnitude > 0) rotation = Quaternion.LookRotation(value); }
		}
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void LookAt(Transform target) { forward = target.position - position; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal void CopyFrom(Transform t, Transform parent) {
			parentT = parent;
			parent?.children.Add(this);
			localPosition = t.localPosition;
			localRotation = t.localRotation;
		}
	}
}
