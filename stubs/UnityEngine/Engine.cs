// Stand-in for the Unity engine, not Unity: the objects the game's scripts use, and a plain
// frame loop, physics step and levels that run them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		//the loaded level's objects; assets are not among them
		public static List<GameObject> live = new List<GameObject> ();
		static HashSet<GameObject> dead = new HashSet<GameObject> ();

		internal Object Clone () {
			return (Object)MemberwiseClone ();
		}

		//copies the whole hierarchy; references inside it point at the copies
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			var root = original as GameObject ?? ((Component)original).gameObject;
			var copy = root.Copy (map);
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != null; t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.ContainsKey (o))
							f.SetValue (c, map[o]);
			copy.name = root.name + "(Clone)";
			copy.transform.position = position;
			return map[original];
		}

		//the object and its children go at the end of the frame
		public static void Destroy (Object o) {
			// Only whole GameObjects can be destroyed here: a component fails the cast and throws,
			// while Unity removes just that component.
			var g = (GameObject)o;
			dead.Add (g);
			foreach (var t in g.transform.children)
				Destroy (t.gameObject);
		}

		internal static void RemoveDead () {
			live.RemoveAll (dead.Contains);
			dead.Clear ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			live.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		internal IEnumerable<T> GetComponents<T> () {
			return components.OfType<T> ();
		}

		/// <summary>
		/// Deactivating sends no OnDisable and leaves children's activeSelf as it was, unlike
		/// Unity, where OnDisable runs and children go inactive in the hierarchy.
		/// </summary>
		public void SetActive (bool value) {
			var wake = value && !activeSelf;
			activeSelf = value;
			if (wake)
				SendMessage ("OnEnable");
		}

		//calls the method so named, public or private, on each script of the object
		public void SendMessage (string message, object arg = null) {
			foreach (var b in GetComponents<MonoBehaviour> ().ToList ())
				Call (b, message, arg);
		}

		internal static void Call (MonoBehaviour b, string message, object arg = null) {
			var m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (b, m.GetParameters ().Length > 0 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		//makes the object and its children a prefab: never run, touched or found
		public GameObject Asset () {
			live.Remove (this);
			foreach (var t in transform.children)
				t.gameObject.Asset ();
			return this;
		}

		internal GameObject Copy (Dictionary<Object, Object> map) {
			var g = (GameObject)(map[this] = Clone ());
			g.components = components.Select (c => (Component)(map[c] = c.Clone ())).ToList ();
			live.Add (g);
			g.transform.children = transform.children.Select (t => t.gameObject.Copy (map).transform).ToList ();
			return g;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// In this stub a tag that is not defined just finds nothing, while Unity throws.
			return live.Where (g => g.activeSelf && g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Vector3 at;
		public Vector3 eulerAngles;
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();

		//children move with their parent
		public Vector3 position {
			get { return at; }
			set {
				foreach (var c in children)
					c.position += value - at;
				at = value;
			}
		}

		public void SetParent (Transform p) {
			parent = p;
			// The previous parent keeps this child in its list, unlike Unity, which detaches it
			// first.
			p.children.Add (this);
		}

		//in the object's own space, turned by eulerAngles.z, unless Space.World
		public void Translate (Vector3 v, Space space = Space.Self) {
			double a = eulerAngles.z * Math.PI / 180;
			if (space == Space.Self)
				v = new Vector3 ((float)(v.x * Math.Cos (a) - v.y * Math.Sin (a)), (float)(v.x * Math.Sin (a) + v.y * Math.Cos (a)), v.z);
			position += v;
		}

		public void Rotate (Vector3 e) {
			eulerAngles += e;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		//mass 1
		public void AddForce (Vector2 force) {
			// Velocity changes at once by force times deltaTime, with no gravity, unlike Unity's
			// Rigidbody2D, which applies forces in its physics step with a gravity scale of 1.
			velocity += force * Time.deltaTime;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Collision {
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioSource : Behaviour {
	}

	public class Animator : Behaviour {
		Dictionary<string, float> floats;

		public void SetFloat (string name, float value) {
			(floats ??= new Dictionary<string, float> ())[name] = value;
		}

		public float GetFloat (string name) {
			return floats[name];
		}
	}

	public static class Application {
		//the build settings: each level's name and the code that builds it
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)> ();

		public static void LoadLevel (string name) {
			if (!levels.ContainsKey (name)) {
				Debug.Log ("Level '" + name + "' is not in the build settings");
				return;
			}
			Object.live.Clear ();
			levels[name] ();
		}

		//runs one frame over every live, active object
		public static void Frame () {
			var frame = Object.live.ToList ();
			foreach (var g in frame)
				foreach (var b in g.GetComponents<MonoBehaviour> ())
					if (g.activeSelf && started.Add (b))
						GameObject.Call (b, "Start");
			Send (frame, "FixedUpdate");
			Physics (frame);
			Send (frame, "Update");
			Send (frame, "OnGUI");
			Time.time += Time.deltaTime;
			Input.buttons.Clear ();
			Object.RemoveDead ();
		}

		static void Send (List<GameObject> frame, string message) {
			foreach (var g in frame)
				if (g.activeSelf)
					g.SendMessage (message);
		}

		//moves bodies by their velocity, then tells objects that start to overlap
		static void Physics (List<GameObject> frame) {
			var active = frame.Where (g => g.activeSelf).ToList ();
			foreach (var g in active)
				if (g.GetComponent<Rigidbody2D> () is Rigidbody2D body)
					g.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			var colliders = active.SelectMany (g => g.GetComponents<CircleCollider2D> ()).ToList ();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					CircleCollider2D a = colliders[i], b = colliders[j];
					Vector2 gap = a.transform.position - b.transform.position;
					// Any two circle colliders meet here, with no Rigidbody2D needed as Unity
					// needs one, bodies pass through each other, and there are no stay or exit
					// messages.
					if (Root (a.transform) == Root (b.transform) || gap.magnitude >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage ("OnTriggerEnter2D", b);
						b.gameObject.SendMessage ("OnTriggerEnter2D", a);
					} else {
						a.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						b.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		//a parent and its children are one body
		static Transform Root (Transform t) {
			return t.parent == null ? t : Root (t.parent);
		}
	}
}
