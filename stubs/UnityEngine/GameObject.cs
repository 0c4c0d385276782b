// Stand-in for the Unity engine (Unity is not here and is not rebuilt): objects, components and
// the frame loop, with just the members that the scripts in src/ call and that the host needs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		// The loaded level's objects; Application.LoadLevel empties it.
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Engine.Call (component, "Awake", null);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		public Camera camera {
			get { return GetComponent<Camera> (); }
		}

		public void SendMessage (string method, object value) {
			Send (method, value, false);
		}

		public void SendMessageUpwards (string method) {
			Send (method, null, true);
		}

		void Send (string method, object value, bool upwards) {
			bool taken = false;
			for (Transform t = transform; t != null; t = upwards ? t.parent : null)
				foreach (Component component in t.gameObject.components.ToArray ())
					taken |= Engine.Call (component, method, value);
			if (!taken)
				Debug.Log ("SendMessage " + method + " has no receiver!");
		}

		// A name, or a path of names from a parent down to the child.
		public static GameObject Find (string path) {
			string[] names = path.Split ('/');
			foreach (GameObject o in scene) {
				int i = names.Length - 1;
				for (Transform t = o.transform; i >= 0 && t != null && t.name == names[i]; t = t.parent)
					i--;
				if (i < 0 && o.activeInHierarchy)
					return o;
			}
			return null;
		}

		public static GameObject FindWithTag (string tag) {
			return scene.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (string type) {
			return gameObject.components.Find (c => c.GetType ().Name == type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs to the first yield now; Engine.Frame goes on with it when its wait is over.
		public void StartCoroutine (string method) {
			Engine.Step ((IEnumerator)GetType ().GetMethod (method, Engine.any).Invoke (this, null));
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// The host's part of the engine: it plays the loaded level one frame at a time.
	public static class Engine {
		internal const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<(IEnumerator steps, float due)> routines = new List<(IEnumerator, float)> ();

		// Calls a message method as the engine does: private ones too, with the value where it takes one.
		internal static bool Call (Component component, string method, object value) {
			MethodInfo m = component.GetType ().GetMethod (method, any);
			if (m != null)
				m.Invoke (component, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new object[] { value }, null);
			return m != null;
		}

		internal static void Step (IEnumerator steps) {
			if (steps.MoveNext ()) {
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				routines.Add ((steps, Time.timeSinceLevelLoad + (wait == null ? 0 : wait.seconds)));
			}
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.NextFrame ();
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject o in GameObject.scene.ToArray ())
				if (o.activeInHierarchy)
					live.AddRange (o.components.FindAll (c => c is MonoBehaviour).ConvertAll (c => (MonoBehaviour)c));
			foreach (MonoBehaviour behaviour in live)
				if (!behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			foreach (MonoBehaviour behaviour in live)
				if (behaviour.gameObject.activeInHierarchy)
					Call (behaviour, "Update", null);
			foreach (var routine in routines.ToArray ())
				if (routine.due <= Time.timeSinceLevelLoad && routines.Remove (routine))
					Step (routine.steps);
		}
	}
}
