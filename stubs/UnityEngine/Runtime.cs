// Stands in for the Unity engine: time, input, platform, assets and the log.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	// The host sets it through PlayerLoop.
	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouseButtonDown;

		public static Vector3 acceleration { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		// Set by the host; a desktop player unless it says otherwise.
		public static RuntimePlatform platform { get; set; }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	// Every asset is a blank placeholder named after its path. A prefab is not in the scene; its
	// Instantiate copy is.
	public static class Resources {
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static Object Load(string path, Type systemTypeInstance) {
			if (systemTypeInstance != typeof(GameObject)) {
				Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = path;
				return asset;
			}
			GameObject prefab = new GameObject(path);
			PlayerLoop.objects.Remove(prefab);
			return prefab;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum Space { World, Self }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }
}
