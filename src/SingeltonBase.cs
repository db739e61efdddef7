using UnityEngine;

/// <summary>
/// The one T in the scene: the one already there, else a new object named after T that carries it.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>();
			if (instance == null)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}
