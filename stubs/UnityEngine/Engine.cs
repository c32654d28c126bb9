// Stand-in for the Unity engine (not the engine): scene objects, components and the frame loop that
// runs the game's scripts, as ../shared/DESIGN.md describes. Every line it writes goes to standard
// output and into Engine.lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> lines = new List<string>();
		public static List<string> drawn = new List<string>();
		public static List<(string name, Action build)> levels = new List<(string, Action)>();
		public static List<(MonoBehaviour b, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		public static List<(GameObject o, float due)> doomed = new List<(GameObject, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		public static float time;
		public static bool quit;
		public static int? pending;
		public static (float x, float y)? tap;
		public static KeyCode? key;

		public static void Reset() {
			Clear();
			lines.Clear();
			time = 0;
			quit = false;
			PlayerPrefs.prefs = null;
		}

		static void Clear() {
			scene.Clear();
			invokes.Clear();
			doomed.Clear();
			touching.Clear();
			drawn.Clear();
		}

		/// <summary>One frame of 0.02 s, with this frame's tap (pixels, origin top left) and key.</summary>
		public static void Frame((float, float)? tapAt = null, KeyCode? keyDown = null) {
			Load();
			time += Time.deltaTime;
			tap = tapAt;
			key = keyDown;
			// This stub sends only Start, Update, invoked methods, OnTriggerEnter and OnGUI. Unity
			// also sends Awake, OnEnable, FixedUpdate, LateUpdate and other messages.
			foreach (MonoBehaviour b in Live(false)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (var i in invokes.Where(i => i.due <= time).ToList()) {
				invokes.Remove(i);
				if (!scene.Contains(i.b.gameObject)) continue;
				if (i.repeat > 0) invokes.Add((i.b, i.method, i.due + i.repeat, i.repeat));
				Call(i.b, i.method);
			}
			foreach (MonoBehaviour b in Live(true)) Call(b, "Update");
			var colliders = Active<Collider>().ToList();
			var now = (from a in colliders where a.isTrigger from c in colliders
				where c.gameObject != a.gameObject && Vector3.Distance(a.transform.position, c.transform.position) <= a.radius + c.radius
				select (a, c)).ToHashSet();
			foreach (var (a, c) in now.Except(touching).ToList())
				foreach (MonoBehaviour b in a.gameObject.components.OfType<MonoBehaviour>()) Call(b, "OnTriggerEnter", c);
			touching = now;
			drawn.Clear();
			foreach (MonoBehaviour b in Live(true)) Call(b, "OnGUI");
			foreach (var d in doomed.Where(d => d.due <= time).ToList()) {
				doomed.Remove(d);
				scene.Remove(d.o);
			}
			Load();
		}

		static void Load() {
			if (pending is not int i) return;
			pending = null;
			Clear();
			levels[i].build();
			Debug.Log("Loaded level " + i + " " + levels[i].name);
		}

		/// <summary>The components of type T on the scene's active objects.</summary>
		public static IEnumerable<T> Active<T>() => scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>());

		static List<MonoBehaviour> Live(bool started) => Active<MonoBehaviour>().Where(b => b.enabled && b.started == started).ToList();

		static void Call(MonoBehaviour b, string method, params object[] args) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
	}

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			foreach (Component c in source.components.Skip(1)) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Debug.Log("Made " + clone.name + " at " + position);
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}

		/// <summary>
		/// Only a GameObject can be destroyed here, and the delay must be given. Unity's Destroy
		/// also takes a component, removing just that component.
		/// </summary>
		public static void Destroy(Object obj, float t) => Engine.doomed.Add(((GameObject)obj, Engine.time + t));
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public bool started;
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float repeatRate) =>
			Engine.invokes.Add((this, method, Engine.time + time, repeatRate));
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);

		public void SetActive(bool value) {
			if (value != activeSelf) Debug.Log(name + (value ? " set active" : " set inactive"));
			activeSelf = value;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public void Translate(Vector3 v) => position = position + rotation * v;
	}
}
