// Stand-in for the Unity engine: audio, animation, cameras, navigation, character movement and
// physics, each doing only the plain part that the game's scripts rely on.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AnimationClip : Object {
	}

	public enum WrapMode { Default, Once, Loop }

	public class Animation : Behaviour {
		public WrapMode wrapMode;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		string playing;

		public void AddClip (AnimationClip clip, string newName) {
			clips [newName] = clip;
		}

		public bool Play (string animation) {
			if (!clips.ContainsKey (animation)) {
				return false;
			}
			playing = animation;
			return true;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.ContainsKey (name) && bools [name];
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	/// <summary>
	/// There is no NavMesh here: an enabled agent with a destination moves its object straight
	/// toward it at speed, every frame once its path is ready, and every path is complete.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public bool autoBraking = true;
		Vector3? target;
		bool stopped;
		int requested;

		public Vector3 destination {
			get { return target ?? transform.position; }
			set {
				target = value;
				requested = Engine.frameCount;
			}
		}

		/// <summary>
		/// A path set in one frame is ready from the next one; until then remainingDistance reads 0
		/// and the agent stays.
		/// </summary>
		public bool pathPending {
			get { return target.HasValue && requested == Engine.frameCount; }
		}

		public float remainingDistance {
			get { return target.HasValue && !pathPending ? Vector3.Distance (target.Value, transform.position) : 0; }
		}

		public Vector3 desiredVelocity {
			get { return target.HasValue && !stopped ? (target.Value - transform.position).normalized * speed : new Vector3 (); }
		}

		public NavMeshPathStatus pathStatus {
			get { return NavMeshPathStatus.PathComplete; }
		}

		public void Stop () {
			stopped = true;
		}

		public void ResetPath () {
			target = null;
		}

		void Update () {
			if (target.HasValue && !stopped && !pathPending) {
				transform.position += remainingDistance <= speed * Time.deltaTime ? target.Value - transform.position : desiredVelocity * Time.deltaTime;
			}
		}
	}

	public class Collider : Component {
	}

	public class CharacterController : Collider {

		/// <summary>
		/// Moves by speed over this frame, on the horizontal plane.
		/// </summary>
		public void SimpleMove (Vector3 speed) {
			transform.position += new Vector3 (speed.x, 0, speed.z) * Time.deltaTime;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {

		/// <summary>
		/// Finds the nearest active collider within 0.5 of the ray and within maxDistance along
		/// it; one within 0.5 of the origin holds the ray's start and is passed over.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 ray = direction.normalized;
			foreach (Collider c in GameObject.Active ().SelectMany (g => g.components).OfType<Collider> ()) {
				Vector3 to = c.transform.position - origin;
				float along = Vector3.Dot (to, ray);
				if (to.magnitude > 0.5f && along >= 0 && along <= maxDistance && (to - ray * along).magnitude <= 0.5f) {
					maxDistance = along;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;

		/// <summary>
		/// An impulse changes the velocity by force over mass.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += force / mass;
		}
	}
}
