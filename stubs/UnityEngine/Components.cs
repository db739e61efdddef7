// Stands in for the Unity engine: the components that the scripts use, and the scripts' base.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			PlayerLoop.invokes.Add(new PlayerLoop.Invocation { target = this, method = methodName, due = PlayerLoop.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			PlayerLoop.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		public bool IsInvoking(string methodName) {
			return PlayerLoop.invokes.Exists(i => i.target == this && i.method == methodName);
		}

		// Calls the script's method of that name, private or not, as the engine's messages do. An
		// exception in it is logged, and the caller goes on.
		internal bool Call(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length > 0 && value is IConvertible && !parameters[0].ParameterType.IsInstanceOfType(value))
				value = Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture);
			try {
				method.Invoke(this, parameters.Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + GetType().Name + "." + methodName);
			}
			return true;
		}
	}

	/// <summary>
	/// Every body has mass 1 and no drag, unlike Unity's settable mass; Step also ignores
	/// constraints and centerOfMass, which Unity applies. Bodies never meet each other here:
	/// contacts come only from PlayerLoop.Collide and Trigger.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + Change(force, mode); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
		public void AddTorque(float x, float y, float z, ForceMode mode) { angularVelocity = angularVelocity + Change(new Vector3(x, y, z), mode); }

		// The mass is 1: a force or an acceleration acts over one physics step.
		static Vector3 Change(Vector3 v, ForceMode mode) {
			return mode == ForceMode.Force || mode == ForceMode.Acceleration ? v * PlayerLoop.FixedStep : v;
		}

		internal void Step(float dt) {
			if (isKinematic)
				return;
			if (useGravity)
				velocity = velocity + new Vector3(0, -9.81f, 0) * dt;
			transform.position = transform.position + velocity * dt;
			transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * dt)) * transform.rotation;
		}
	}

	/// <summary>
	/// The collider has no shape; the stub uses only its enabled flag, to decide whether a contact
	/// sent by the host is delivered.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		internal Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed = 1f;
		public bool applyRootMotion;
		public bool animatePhysics;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object value) && (bool)value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object value) ? (float)value : 0f; }

		public override string ToString() { return string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)); }
	}

	public class HingeJoint : Component {
		public Rigidbody connectedBody;
	}

	public class ConstantForce : Behaviour {
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	public class Camera : Behaviour {
		// The camera on the object tagged MainCamera.
		public static Camera main {
			get {
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return (object)tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		// There is no speaker here: the clip's name goes to the log.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("Sound: " + clip.name); }
	}
}
