// Stand-in for the Unity engine: objects, components, the frame loop, scenes, input and saved
// settings, plain enough to run the game's scripts on a console host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the engine: one call runs one frame of the loaded scene.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		internal static double clock;
		internal static int frameCount;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// Runs Start once before the first Update, then Update, on every enabled Behaviour of
		/// every object active in hierarchy; then resumes the coroutines and destroys what is due.
		/// </summary>
		public static void Frame (float seconds) {
			frameCount++;
			Input.NextFrame ();
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Behaviour[] live = scene.SelectMany (g => g.components).OfType<Behaviour> ().ToArray ();
			foreach (Behaviour b in live) {
				if (!b.started && Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (Behaviour b in live) {
				if (b.started && Runs (b)) {
					Call (b, "Update");
				}
			}
			foreach (Coroutine c in routines.ToArray ()) {
				c.Step ();
			}
			foreach (var due in doomed.Where (d => d.Value <= clock).ToArray ()) {
				doomed.Remove (due);
				due.Key.DestroyNow ();
			}
		}

		internal static bool Runs (Behaviour b) {
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls the method of that name with no parameters, whatever its access, and prints an
		/// exception that it throws. Returns false when the component has no such method.
		/// </summary>
		internal static bool Call (Component c, string name) {
			MethodInfo m;
			if (!methods.TryGetValue ((c.GetType (), name), out m)) {
				m = c.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods [(c.GetType (), name)] = m;
			}
			if (m == null) {
				return false;
			}
			try {
				m.Invoke (c, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
			return true;
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destroys the object once t seconds of scaled time have passed, at the end of a frame.
		/// </summary>
		public static void Destroy (Object obj, float t) {
			Engine.doomed.Add (new KeyValuePair<Object, double> (obj, Engine.clock + t));
		}

		internal virtual void DestroyNow () {
			destroyed = true;
		}

		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating runs Awake on the components below that have not had it yet; deactivating
		/// sends OnDisable to the enabled Behaviours below that were active.
		/// </summary>
		public void SetActive (bool value) {
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (wasActive && !activeInHierarchy) {
				Disable ();
			}
			Awaken ();
		}

		void Disable () {
			foreach (Behaviour b in components.OfType<Behaviour> ().Where (b => b.enabled && b.awoken).ToArray ()) {
				Engine.Call (b, "OnDisable");
			}
			foreach (Transform child in transform.children.Where (t => t.gameObject.activeSelf).ToArray ()) {
				child.gameObject.Disable ();
			}
		}

		void Awaken () {
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray ()) {
				Wake (c);
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Awaken ();
			}
		}

		static void Wake (Component c) {
			if (!c.awoken) {
				c.awoken = true;
				Engine.Call (c, "Awake");
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			if (activeInHierarchy) {
				Wake (c);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the method of that name on every component of this object.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				received |= Engine.Call (c, methodName);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log ("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		internal static IEnumerable<GameObject> Active () {
			return Engine.scene.Where (g => g.activeInHierarchy);
		}

		public static GameObject Find (string name) {
			return Active ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Active ().Where (g => g.tag == tag).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Active ().FirstOrDefault (g => g.tag == tag);
		}

		/// <summary>
		/// The object and its children leave the scene and get no more calls.
		/// </summary>
		internal override void DestroyNow () {
			if (destroyed) {
				return;
			}
			base.DestroyNow ();
			Engine.scene.Remove (this);
			foreach (Component c in components) {
				c.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.DestroyNow ();
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal override void DestroyNow () {
			base.DestroyNow ();
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		/// <summary>
		/// Runs the routine up to its first yield; the frame loop resumes it from there.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine (this, routine);
			c.Resume ();
			return c;
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	/// <summary>
	/// Positions and rotations are kept in world space; a parent only groups its children.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public void SetParent (Transform p) {
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = p;
			p.children.Add (this);
		}

		public Transform GetChild (int index) {
			return children [index];
		}
	}

	public class Coroutine {
		MonoBehaviour owner;
		IEnumerator routine;
		double due;
		int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>
		/// Goes on to the next yield once its wait has run out, in a later frame; it ends with
		/// its routine, or when its object is destroyed or deactivated.
		/// </summary>
		internal void Step () {
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) {
				Engine.routines.Remove (this);
			} else if (frame < Engine.frameCount && due <= Engine.clock) {
				Resume ();
			}
		}

		internal void Resume () {
			Engine.routines.Remove (this);
			try {
				if (!routine.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Debug.Log (e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			due = Engine.clock + (wait == null ? 0 : wait.seconds);
			frame = Engine.frameCount;
			Engine.routines.Add (this);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	/// <summary>
	/// Messages go to the player's log, which here is standard error.
	/// </summary>
	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		static HashSet<KeyCode> released = new HashSet<KeyCode> (), next = new HashSet<KeyCode> ();

		public static bool GetKeyUp (KeyCode key) {
			return released.Contains (key);
		}

		/// <summary>
		/// For the host: the key counts as released during the next frame only.
		/// </summary>
		public static void Release (KeyCode key) {
			next.Add (key);
		}

		internal static void NextFrame () {
			released = next;
			next = new HashSet<KeyCode> ();
		}
	}

	public static class Application {
		/// <summary>
		/// The host's build list: scene names in build order.
		/// </summary>
		public static string[] levels;
		/// <summary>
		/// The host's scene files: builds the objects of the named scene.
		/// </summary>
		public static Action<string> sceneBuilder;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel (string name) {
			LoadLevel (Array.IndexOf (levels, name));
		}

		/// <summary>
		/// Removes every object of the current scene, then builds the one at that build index.
		/// </summary>
		public static void LoadLevel (int index) {
			foreach (GameObject g in Engine.scene.ToArray ()) {
				g.DestroyNow ();
			}
			loadedLevel = index;
			loadedLevelName = levels [index];
			sceneBuilder (loadedLevelName);
		}

		public static void Quit () {
			PlayerPrefs.Save ();
			Console.WriteLine ("Application.Quit: the game quits");
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("Application.OpenURL " + url);
		}
	}

	/// <summary>
	/// Kept as key=value lines in a text file in the program's base directory.
	/// </summary>
	public static class PlayerPrefs {
		static string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static void Save () {
			File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}
}
