// Stands in for the Unity engine: the player loop, the part that calls the scripts, moves the
// bodies and delivers contacts. The host (the example, the tests) drives it and sets the input.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class PlayerLoop {
		public const float FixedStep = 0.02f;

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double now;
		static double fixedNow;
		static bool tapped;

		// Start on new behaviours, the physics steps that fall in the frame, Update, the calls
		// that fall due, then the Destroys.
		public static void Frame(float deltaTime) {
			now += deltaTime;
			Time.time = (float)now;
			Input.mouseButtonDown = tapped;
			tapped = false;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Call("Start", null);
			}
			Time.deltaTime = FixedStep;
			for (; fixedNow + FixedStep <= now + 1e-6; fixedNow += FixedStep) {
				foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
					behaviour.Call("FixedUpdate", null);
				foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(r => r != null).ToList())
					body.Step(FixedStep);
			}
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
				behaviour.Call("Update", null);
			foreach (Invocation invocation in invokes.Where(i => i.due <= now + 1e-6).ToList()) {
				if (invocation.rate > 0 && invocation.target != null)
					invocation.due += invocation.rate;
				else
					invokes.Remove(invocation);
				if (invocation.target != null)
					invocation.target.Call(invocation.method, null);
			}
			foreach (KeyValuePair<Object, double> destroy in destroys.Where(d => d.Value <= now + 1e-6).ToList()) {
				destroys.Remove(destroy);
				Remove(destroy.Key);
			}
			Input.mouseButtonDown = false;
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		static void Remove(Object obj) {
			if (obj == null)
				return;
			if (obj is GameObject gameObject) {
				foreach (Transform child in gameObject.transform)
					Remove(child.gameObject);
				gameObject.transform.parent = null;
				objects.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			obj.destroyed = true;
		}

		// OnCollisionEnter on the scripts of both objects, each with a Collision naming the other.
		// A disabled collider meets nothing, here and in Trigger.
		public static void Collide(GameObject a, GameObject b) {
			if (!Touches(a, b))
				return;
			Send(a, "OnCollisionEnter", new Collision(b));
			Send(b, "OnCollisionEnter", new Collision(a));
		}

		// OnTriggerEnter on the scripts of both objects, each with the other's Collider.
		public static void Trigger(GameObject a, GameObject b) {
			if (!Touches(a, b))
				return;
			Send(a, "OnTriggerEnter", b.collider);
			Send(b, "OnTriggerEnter", a.collider);
		}

		static bool Touches(GameObject a, GameObject b) {
			return (a.collider == null || a.collider.enabled) && (b.collider == null || b.collider.enabled);
		}

		static void Send(GameObject target, string message, object argument) {
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(message, argument);
		}

		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		// Mouse button 0 goes down in the next frame.
		public static void Tap() { tapped = true; }

		public static void Clear() {
			foreach (GameObject gameObject in objects.ToList())
				Remove(gameObject);
			invokes.Clear();
			destroys.Clear();
			Input.axes.Clear();
			Input.acceleration = Vector3.zero;
			now = fixedNow = 0;
			Time.time = 0;
			tapped = false;
		}
	}
}
