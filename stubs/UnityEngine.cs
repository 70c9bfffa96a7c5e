// Stand-in for Unity: the members the project calls, and PlayerLoop for the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original) {
			// Unity copies the original's components and children; this stub gives a bare
			// GameObject that carries only the name.
			return new GameObject(original.name);
		}

		public static void Destroy(Object obj) {
			// Removal happens at once here, while Unity waits until the end of the frame.
			PlayerLoop.scene.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new();

		public GameObject(string name) {
			this.name = name;
			this.transform = new Transform { gameObject = this };
			PlayerLoop.scene.Add(this);
		}

		public void SetActive(bool value) {
			this.activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return this.components.OfType<T>().FirstOrDefault();
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			for (Transform t = this.transform; t != null; t = t.parent) {
				foreach (Component c in t.gameObject.components) {
					PlayerLoop.Call(c, methodName, value);
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// Inactive objects match here, and an undefined tag gives null; Unity finds only
			// active objects and throws for an undefined tag.
			return PlayerLoop.scene.Find(g => g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>() {
			return this.gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Transform parent;

		public Transform Find(string name) {
			return PlayerLoop.scene.Find(g => g.transform.parent == this && g.name == name)?.transform;
		}
	}

	public class MonoBehaviour : Component {
		public bool enabled = true;
		internal bool started;

		public void StartCoroutine(string methodName, object value = null) {
			PlayerLoop.Step((IEnumerator) PlayerLoop.Call(this, methodName, value));
		}
	}

	public class Texture2D : Object {
	}

	public enum SendMessageOptions {
		DontRequireReceiver
	}

	public static class PlayerPrefs {
		private static Dictionary<string, int> ints = new();

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static int GetInt(string key) {
			return ints.GetValueOrDefault(key);
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Mathf {
		public static int FloorToInt(float f) {
			return (int) Math.Floor(f);
		}
	}

	// Not Unity's: runs the scene in frames of 0.02 s.
	public static class PlayerLoop {
		public static List<GameObject> scene = new();
		private static List<(IEnumerator routine, float time)> waiting = new();
		private static float time;

		public static void Run(float seconds) {
			for (float end = time + seconds; time < end; ) {
				time += 0.02f;
				List<MonoBehaviour> fresh = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(s => !s.started).ToList();
				foreach (MonoBehaviour script in fresh) {
					script.started = true;
					Call(script, "Awake", null);
				}
				foreach (MonoBehaviour script in fresh) {
					Call(script, "Start", null);
				}
				foreach (var w in waiting.FindAll(w => w.time <= time)) {
					waiting.Remove(w);
					Step(w.routine);
				}
			}
		}

		public static void Reset() {
			scene.Clear();
			waiting.Clear();
		}

		internal static void Step(IEnumerator routine) {
			if (routine.MoveNext()) {
				waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		internal static object Call(object target, string name, object value) {
			MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return method?.Invoke(target, method.GetParameters().Length > 0 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				// As in Unity, the exception is logged and the scene goes on.
				Debug.Log(e.InnerException);
				return null;
			}
		}
	}
}
