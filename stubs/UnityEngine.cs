// A plain stand-in for the Unity engine: only the members that the scripts call, and a small
// frame loop (Engine) that the host steps. Nothing is drawn, played or loaded: Animator.Play,
// AudioSource.PlayOneShot, Application.LoadLevel and Analytics.CustomEvent print one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static float now, fixedTime;

		public static void Reset () {
			objects.Clear ();
			behaviours.Clear ();
			routines.Clear ();
			now = fixedTime = 0;
			Time.deltaTime = 0.02f;
		}

		// One frame: Awake then Start for what was added since, a FixedUpdate for each physics
		// step that is due (none in a frame shorter than fixedDeltaTime), Update, the due
		// coroutines, and those waiting for the end of the frame.
		public static void Step () {
			now += Time.deltaTime;
			var live = behaviours.FindAll (b => b.gameObject.activeInHierarchy);
			var fresh = live.FindAll (b => !b.started);
			fresh.ForEach (b => b.Call ("Awake"));
			fresh.ForEach (b => { b.started = true; b.Call ("Start"); });
			var methods = new List<string> ();
			for (; fixedTime + Time.fixedDeltaTime <= now + 0.0001f; fixedTime += Time.fixedDeltaTime) methods.Add ("FixedUpdate");
			methods.Add ("Update");
			foreach (string method in methods) {
				foreach (var b in live) {
					if (b.enabled && b.gameObject.activeInHierarchy) b.Call (method);
				}
			}
			Resume (false);
			Resume (true);
			Input.mouseDown = false;
		}

		static void Resume (bool endOfFrame) {
			foreach (var r in routines.ToArray ()) {
				if (r.endOfFrame == endOfFrame && r.at <= now && !r.Next ()) routines.Remove (r);
			}
		}
	}

	public class Coroutine {
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal float at;
		internal bool endOfFrame, stopped;

		// Runs to the next yield; false once the routine has ended or was stopped.
		internal bool Next () {
			if (stopped || !e.MoveNext ()) return false;
			var w = e.Current as WaitForSeconds;
			at = Engine.now + (w == null ? 0 : w.seconds);
			endOfFrame = e.Current is WaitForEndOfFrame;
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2 (a.x * f, a.y * f); }
		public static Vector2 operator * (float f, Vector2 a) { return a * f; }
		public override string ToString () { return string.Format ("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		List<Component> components = new List<Component> ();

		// A UI object's transform is a RectTransform.
		public GameObject (string name, bool ui = false) {
			this.name = name;
			// AddComponent here only queues a script: its Awake and Start wait for the next
			// Engine.Step, unlike Unity, which runs Awake at once on an active object.
			Add (transform = ui ? new RectTransform () : new Transform ());
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here; Unity would also call OnEnable or OnDisable and, on a first
		/// activation, Awake at once.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject Find (string name) {
			return Engine.objects.Find (g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new () {
			return Add (new T ());
		}

		T Add<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour m) Engine.behaviours.Add (m);
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return default (T);
		}

		/// <summary>
		/// A message that no script handles is skipped silently, unlike Unity, whose default
		/// options log an error.
		/// </summary>
		public void SendMessage (string method, object value) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour m) m.Call (method, value);
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal void Call (string method, object value = null) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}

		public Coroutine StartCoroutine (IEnumerator e) {
			var r = new Coroutine { e = e, owner = this };
			Engine.routines.Add (r);
			if (!r.Next ()) Engine.routines.Remove (r);
			return r;
		}

		// A routine that calls this runs on to its next yield and is then dropped.
		public void StopAllCoroutines () {
			foreach (var r in Engine.routines.FindAll (x => x.owner == this)) {
				r.stopped = true;
				Engine.routines.Remove (r);
			}
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component {
		/// <summary>
		/// Plain fields, unlike Unity's properties, so a caller can set one axis in place, as the
		/// LeanTween stub does with localPosition.y.
		/// </summary>
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		internal Transform parent;
		List<Transform> children = new List<Transform> ();

		public Transform GetChild (int index) { return children [index]; }

		public void SetParent (Transform p) {
			parent = p;
			// A null parent throws here, where Unity detaches the transform, and the old parent
			// keeps this child in its list.
			p.children.Add (this);
		}
	}

	public class RectTransform : Transform {
		public float alpha = 1;
	}

	public static class Time {
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel (int index) { Debug.Log ("LoadLevel " + index); }
	}

	public static class Input {
		public static bool mouseDown;
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string> ();
		public static void SetString (string key, string value) { values [key] = value; }
		public static string GetString (string key) { return values.TryGetValue (key, out string v) ? v : ""; }
	}

	public class Animator : Behaviour {
		/// <summary>
		/// The value is ignored, unlike Unity, which stores the parameter.
		/// </summary>
		public void SetBool (string name, bool value) {}
		public void Play (string state, int layer, float normalizedTime) { Debug.Log (name + " plays " + state); }
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Debug.Log (name + " sounds " + clip.name); }
	}

	public class AudioClip {
		public string name;
	}

	public class Sprite {}

	public class Rigidbody2D : Component {
		public Vector2 position, velocity;
		/// <summary>
		/// Sets the position at once, where Unity moves the body during the next physics step.
		/// </summary>
		public void MovePosition (Vector2 p) { position = p; }
		// Mass 1, so an impulse adds itself to the velocity.
		public void AddForce (Vector2 force, ForceMode2D mode) { velocity = velocity + force; }
	}

	public enum ForceMode2D { Impulse }

	public class Collider2D : Component {}

	public class Collision2D {}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Button : Behaviour {}
}

namespace UnityEngine.Analytics {

	public static class Analytics {
		public static void CustomEvent (string name, IDictionary<string, object> data) {
			Debug.Log ("Analytics " + name + " " + string.Join (", ", data));
		}
	}
}
