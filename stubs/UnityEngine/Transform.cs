// Stands in for the Unity engine: an object's place in the world and in its parent.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps parent and child links and derives world position and rotation from local values up
	/// the parent chain.
	/// </summary>
	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// A new parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			// Parent scale plays no part here or on reparenting, unlike Unity, which scales
			// localPosition by it and adjusts localScale to keep the world scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		// The path names children, one level a step, as "a/b/c".
		public Transform FindChild(string name) {
			Transform found = this;
			foreach (string step in name.Split('/')) {
				found = found.children.FirstOrDefault(c => c.name == step);
				if (found == null)
					return null;
			}
			return found;
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) {
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self)
				localRotation = localRotation * turn;
			else
				rotation = turn * rotation;
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
