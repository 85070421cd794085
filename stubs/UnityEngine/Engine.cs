// Plain stand-in for the Unity engine: time, input, logging, 2D overlap, events and scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
	}

	public static class Input {
		// Set by the host for the one frame in which that key is pressed.
		public static KeyCode? pressedKey;

		public static bool GetKeyDown (KeyCode key) => pressedKey == key;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void DrawLine (Vector3 start, Vector3 end) {}
	}

	public static class Physics2D {
		public static void IgnoreLayerCollision (int layer1, int layer2) {}

		// The first circle collider of an active object in a layer of the mask that meets the circle.
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask) {
			return Object.FindObjectsOfType<CircleCollider2D> ().FirstOrDefault (c => (layerMask & 1 << c.gameObject.layer) != 0
				&& Vector2.Distance (point, c.transform.position) <= radius + c.radius);
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		internal List<GameObject> objects;
		public int buildIndex { get; internal set; }
		public int rootCount => objects.Count (o => o.transform.parent == null);
	}

	public static class SceneManager {
		static Scene active = new Scene { objects = new List<GameObject> () };

		public static Scene GetActiveScene () => active;

		// Drops the current scene's objects; the host builds the scene of that index.
		public static void LoadScene (int sceneBuildIndex) => active = new Scene { objects = new List<GameObject> (), buildIndex = sceneBuildIndex };
	}
}
