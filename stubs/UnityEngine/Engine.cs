// Stands in for the Unity engine: objects, components, input, levels and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Fields that point into the original's hierarchy point at the copies.
		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> map = new();
			var copy = Clone((GameObject)original, null, map);
			foreach (var (from, to) in map)
				if (from is Component && !(from is Transform))
					for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(Instance | Public | NonPublic | DeclaredOnly)) {
							var v = f.GetValue(from);
							f.SetValue(to, v is Object o && map.TryGetValue(o, out var c) ? c : v);
						}
			return copy;
		}

		static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(o.name) { active = o.active, layer = o.layer };
			Transform from = o.transform, to = c.transform;
			(map[o], map[from]) = (c, to);
			(to.localPosition, to.localRotation, to.localScale) = (from.localPosition, from.localRotation, from.localScale);
			to.parent = parent;
			foreach (var k in o.components)
				if (!(k is Transform)) map[k] = c.Add((Component)Activator.CreateInstance(k.GetType()));
			foreach (var child in from.children) Clone(child.gameObject, to, map);
			return c;
		}

		/// <summary>
		/// Removes the object and its children at once, unlike Unity, which destroys at the end of
		/// the frame; a Component passed here stays, where Unity would remove it.
		/// </summary>
		public static void Destroy(Object obj) { if (obj is GameObject g) Engine.Remove(g); }
	}

	public class GameObject : Object {
		internal List<Component> components = new();
		internal bool active = true, destroyed;
		public Transform transform;
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = Add(new Transform());
			Engine.objects.Add(this);
		}

		internal T Add<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }
		internal bool live => !destroyed && active && (transform.parent == null || transform.parent.gameObject.live);
		public bool activeSelf => active;
		public void SetActive(bool value) { active = value; }
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => Add(new T());
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		Transform p;
		internal List<Transform> children = new();
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.Euler(0, 0, 0);

		// Unlike Unity's, setting parent keeps the local values.
		public Transform parent { get => p; set { p?.children.Remove(this); p = value; value?.children.Add(this); } }
		public Vector3 position {
			get => p == null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
		}
		public Quaternion rotation {
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;

		// Turns forward towards the point, keeping world up.
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0) rotation = Quaternion.Euler(Quaternion.Deg(MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z))), Quaternion.Deg(MathF.Atan2(d.x, d.z)), 0);
		}
	}

	public class MonoBehaviour : Component {}

	// Every collider is a sphere.
	public class Collider : Component { public float radius = 0.5f; }

	public class CharacterController : Collider {
		/// <summary>
		/// No collision here, unlike Unity, where colliders stop the motion.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Animator : Component {
		/// <summary>
		/// Does nothing here.
		/// </summary>
		public void SetInteger(string name, int value) {}
	}

	public class Renderer : Component { public bool enabled = true; }

	public class AudioClip : Object {}

	public class AudioSource : Component {
		/// <summary>
		/// Prints the clip name instead of playing it; volumeScale is ignored.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound " + clip.name); }
	}

	// An orthographic GUI camera, one world unit a pixel.
	public class Camera : Component {
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
	}

	public static class Time {
		public static float timeScale = 1, deltaTime = 0.02f;
	}

	public enum KeyCode { A, D, S, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host.
	public static class Input {
		public static HashSet<KeyCode> keys = new();
		public static bool mouse;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && mouse;
	}

	public static class Resources {
		static Dictionary<string, Object> prefabs = new();

		public static void Add(string path, GameObject prefab) { Engine.Remove(prefab); prefabs[path] = prefab; }
		public static Object Load(string path, Type systemTypeInstance) => prefabs.TryGetValue(path, out var o) ? o : null;
	}

	public static class Application {
		public static Dictionary<int, Action> levels = new();
		public static bool quitting;

		/// <summary>
		/// Clears and rebuilds at once, where Unity finishes loading on the next frame.
		/// </summary>
		public static void LoadLevel(int index) {
			foreach (var o in Engine.objects.ToArray()) Engine.Remove(o);
			levels[index]();
		}

		public static void Quit() { quitting = true; }
	}

	// The host calls Frame once a frame.
	public static class Engine {
		public static List<GameObject> objects = new();
		public static int frame;
		static HashSet<(Collider, Collider)> overlaps = new();

		internal static void Remove(GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach (var c in g.transform.children) Remove(c.gameObject);
		}

		internal static T[] Live<T>() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToArray();

		static void Call(MonoBehaviour b, string message, object arg = null) {
			if (!b.started || !b.gameObject.live) return;
			var m = b.GetType().GetMethod(message, Instance | Public | NonPublic);
			m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		static void Send(Collider to, string message, Collider other) {
			if (other.gameObject.live) foreach (var b in to.gameObject.components.OfType<MonoBehaviour>()) Call(b, message, other);
		}

		/// <summary>
		/// Unlike Unity, FixedUpdate runs exactly once a frame, behaviours made during a frame get
		/// Awake only on the next one, overlapping colliders get trigger messages without isTrigger
		/// or a Rigidbody, and OnTriggerExit is never sent.
		/// </summary>
		public static void Frame() {
			frame++;
			var fresh = Live<MonoBehaviour>().Where(b => !b.started).ToArray();
			foreach (var b in fresh) { b.started = true; Call(b, "Awake"); }
			foreach (var b in fresh) Call(b, "Start");
			if (Time.timeScale != 0) {
				foreach (var b in Live<MonoBehaviour>()) Call(b, "FixedUpdate");
				var cs = Live<Collider>();
				HashSet<(Collider, Collider)> now = new();
				for (int i = 0; i < cs.Length; i++)
					for (int j = i + 1; j < cs.Length; j++) {
						Collider a = cs[i], c = cs[j];
						if (!a.gameObject.live || !c.gameObject.live || (a.transform.position - c.transform.position).magnitude >= a.radius + c.radius) continue;
						now.Add((a, c));
						foreach (var m in overlaps.Contains((a, c)) ? new[] { "OnTriggerStay" } : new[] { "OnTriggerEnter", "OnTriggerStay" }) { Send(a, m, c); Send(c, m, a); }
					}
				overlaps = now;
			}
			foreach (var b in Live<MonoBehaviour>()) Call(b, "Update");
		}
	}
}
