// Plain stand-in for the Unity engine: objects, their components and their cloning.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Clones the original's GameObject with all its components, as a live object of the current scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation, Transform parent = null) {
			var source = original as GameObject ?? ((Component)original).gameObject;
			// The clone always starts active, unlike Unity, where a clone keeps the original's
			// active state; children are not copied either, while Unity copies the whole
			// hierarchy.
			var copy = new GameObject (source.name) { layer = source.layer };
			copy.components.Clear ();
			foreach (var component in source.components) {
				var clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is Animator animator)
					animator.parameters = new Dictionary<string, int> (animator.parameters);
				copy.components.Add (clone);
			}
			copy.transform.parent = parent;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.components [source.components.IndexOf ((Component)original)];
		}

		// The components of type T on the active GameObjects of the current scene.
		public static T[] FindObjectsOfType<T> () where T : Object {
			// Only the object's own activeSelf is checked, unlike Unity, which also leaves out
			// objects under an inactive parent.
			return SceneManager.GetActiveScene ().objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components [0];

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			SceneManager.GetActiveScene ().objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) => activeSelf = value;
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component {
		Transform parentTransform;
		Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// A child keeps its offset from its parent, so it moves with it.
		public Transform parent {
			get => parentTransform;
			set { var world = position; parentTransform = value; position = world; }
		}
		public Vector3 position {
			// Only the parent's position is added; its rotation and scale are ignored, unlike
			// Unity.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Vector3 right => rotation * new Vector3 (1, 0, 0);
		public Vector3 up => rotation * new Vector3 (0, 1, 0);
		public Vector3 forward => rotation * new Vector3 (0, 0, 1);
	}

	public class Animator : Component {
		internal Dictionary<string, int> parameters = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) => parameters [name] = value;
		public int GetInteger (string name) => parameters.GetValueOrDefault (name);
		public void SetBool (string name, bool value) => parameters [name] = value ? 1 : 0;
		public bool GetBool (string name) => GetInteger (name) != 0;
		public static int StringToHash (string name) => name.GetHashCode ();
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying never turns false again here, unlike Unity, where it ends with the clip.
		/// </summary>
		public void Play () => isPlaying = true;
	}

	public class Rigidbody2D : Component {
		public void Sleep () {}
	}

	public class Camera : Component {}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class Collider2D : Component {}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}
}
