// Stands in for the Unity engine: the scene's objects, their lifetime and their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// Carried out at the end of the frame, with the children.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// A destroyed component stays in its object's list here, so GetComponent still returns it
		/// (equal to null) and the loop still calls its messages, unlike Unity, which removes it.
		/// </summary>
		public static void Destroy(Object obj, float t) { PlayerLoop.destroys.Add(new KeyValuePair<Object, double>(obj, PlayerLoop.now + t)); }

		/// <summary>
		/// Only a GameObject can be copied; a component throws InvalidCastException here, unlike
		/// Unity.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Clone(null, "(Clone)"); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aIsNull = (object)a == null || a.destroyed, bIsNull = (object)b == null || b.destroyed;
			return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= behaviour.Call(methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Compares the whole name, so a path such as "A/B" finds nothing here, unlike Unity.
		/// </summary>
		public static GameObject Find(string name) {
			return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent, string suffix) {
			GameObject copy = new GameObject(name + suffix) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform))) {
				Component twin = (Component)component.Copy();
				twin.gameObject = copy;
				if (twin is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add(twin);
			}
			foreach (Transform child in transform)
				child.gameObject.Clone(copy.transform, "");
			return copy;
		}
	}
}
