// Stand-in for the game engine: the host side, which registers and loads scenes, holds prefabs,
// feeds input and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> held = new HashSet<string>(), released = new HashSet<string>(), up = new HashSet<string>();
		internal static string levelToLoad;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Takes the object and its children out of the scene: only its clones play.</summary>
		public static void MakePrefab(GameObject go) {
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			objects.Remove(go);
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void Press(string buttonName) { held.Add(buttonName); }
		public static void Release(string buttonName) {
			held.Remove(buttonName);
			released.Add(buttonName);
		}

		/// <summary>Empties the scene and forgets the input, settings and time of earlier runs.</summary>
		public static void Reset() {
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			destroys.Clear();
			axes.Clear();
			held.Clear();
			released.Clear();
			PlayerPrefs.values.Clear();
			Physics.ignored = new bool[32, 32];
			Time.time = 0;
			Time.timeScale = 1;
			levelToLoad = null;
			quitRequested = false;
		}

		/// <summary>Runs one frame of dt seconds, in the engine's order.</summary>
		public static void Frame(float dt) {
			up = released;
			released = new HashSet<string>();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Component c in Live()) if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			foreach (Component c in Live()) if (!c.started) { c.started = true; Send(c, "Start"); }
			if (Time.timeScale > 0) {
				foreach (Component c in Live()) if (c.started) Send(c, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			foreach (Component c in Live()) if (c.started) Send(c, "Update");
			foreach (NavMeshAgent a in Live().OfType<NavMeshAgent>()) a.Move(Time.deltaTime);
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (levelToLoad != null && scenes.TryGetValue(levelToLoad, out Action build)) {
				foreach (GameObject o in objects.ToList()) DestroyNow(o);
				destroys.Clear();
				Application.loadedLevelName = levelToLoad;
				build();
			}
			levelToLoad = null;
		}

		// The components of the active scene objects, as they are when each is reached.
		static IEnumerable<Component> Live() {
			return objects.ToList().SelectMany(o => o.components.ToList()).Where(c => c && c.gameObject.activeInHierarchy);
		}

		internal static void Send(GameObject go, string message, object arg) {
			foreach (Component c in go.components.ToList()) Send(c, message, arg);
		}

		// Calls the method of that name, public or not, when the component has one and is active.
		internal static void Send(Component c, string message, object arg = null) {
			if (!c || !c.gameObject.activeInHierarchy) return;
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m)) {
				for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(c.GetType(), message)] = m;
			}
			try {
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static void DestroyNow(Object o) {
			if (!o) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform) DestroyNow(child.gameObject);
				g.transform.parent = null;
				g.components.ForEach(c => c.destroyed = true);
				g.transform.destroyed = true;
				objects.Remove(g);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
	}
}
