// Stand-in for the Unity engine: a plain replacement with only the members that src/ uses. It draws
// nothing and makes no sound; the host (example/) sets what the device would report and runs the
// frames over the live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Clones a GameObject with its components and children; GameObject fields of the clone's
		// components that pointed into the original point at the matching clone.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<GameObject, GameObject> ();
			GameObject clone = ((GameObject)original).Clone (map, "(Clone)");
			foreach (GameObject copy in map.Values) {
				copy.Remap (map);
			}
			clone.transform.localPosition = position;
			return clone;
		}

		public static void Destroy (Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			gameObject.Forget ();
		}
	}

	public class GameObject : Object {
		// The live objects, made or cloned and not destroyed, in the order they were made.
		public static readonly List<GameObject> live = new List<GameObject> ();
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			live.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// Calls the named method, public or private, on each component that has one.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new[] { value });
				}
			}
		}

		internal GameObject Clone (Dictionary<GameObject, GameObject> map, string suffix) {
			var clone = new GameObject (name + suffix);
			map[this] = clone;
			foreach (Component component in components) {
				Component copy = component.Copy ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			foreach (Transform child in transform) {
				child.gameObject.Clone (map, "").transform.parent = clone.transform;
			}
			return clone;
		}

		internal void Remap (Dictionary<GameObject, GameObject> map) {
			foreach (Component component in components) {
				for (Type type = component.GetType (); type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.FieldType == typeof(GameObject) && field.GetValue (component) is GameObject target && map.ContainsKey (target)) {
							field.SetValue (component, map[target]);
						}
					}
				}
			}
		}

		internal void Forget () {
			live.Remove (this);
			foreach (Transform child in transform) {
				child.gameObject.Forget ();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy () {
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component {
		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	// The speaker's stand-in: Play prints the clip it starts, from its beginning, and plays on
	// until Stop.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Console.WriteLine (FormattableString.Invariant ($"play {clip?.name} volume {volume:0.00} pitch {pitch:0.00}"));
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public enum KeyCode {
		Escape,
	}

	public struct Touch {
		public Vector2 position;
	}

	// What the device reports; the host sets it.
	public static class Input {
		public static bool multiTouchEnabled;
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode> ();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		public static bool GetKey (KeyCode key) {
			return keysHeld.Contains (key);
		}
	}

	// There are no scene files: LoadLevel records and prints the level asked for.
	public static class Application {
		public static int? levelRequested;

		public static void LoadLevel (int index) {
			levelRequested = index;
			Console.WriteLine ("load level " + index);
		}
	}

	public static class Mathf {
		public static float Pow (float f, float p) {
			return (float)Math.Pow (f, p);
		}
	}
}
