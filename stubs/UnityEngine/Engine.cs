// Stand-in for the Unity engine (UnityEngine): the host's player loop. It calls the scripts'
// messages (Awake, Start, Update, coroutines, LateUpdate, OnPreRender, OnGUI) as the engine would,
// and takes the clicks, key presses and gizmo draws that an editor or a device would give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<string> clicks = new List<string>();
		static List<KeyCode> keys = new List<KeyCode>();
		internal static List<string> clicksThisFrame = new List<string>();
		internal static List<KeyCode> keysThisFrame = new List<KeyCode>();

		/// <summary>
		/// Every line logged through Debug and Gizmos since the last Clear.
		/// </summary>
		public static readonly List<string> Logs = new List<string>();

		/// <summary>
		/// Clicks a GUILayout.Button label in the next frame.
		/// </summary>
		public static void Click(string label)
		{
			clicks.Add(label);
		}

		/// <summary>
		/// Presses a key in the next frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		/// <summary>
		/// Runs one frame of dt real seconds.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.realtimeSinceStartup += dt;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			clicksThisFrame = clicks;
			keysThisFrame = keys;
			clicks = new List<string>();
			keys = new List<KeyCode>();

			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && Receives(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			Broadcast("Update");
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
			{
				if (!c.Key.gameObject.activeInHierarchy || !c.Value.MoveNext())
					coroutines.Remove(c);
			}
			Broadcast("LateUpdate");
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Receives(b) && b.GetComponent<Camera>() != null)
					Call(b, "OnPreRender", null);
			}
			Broadcast("OnGUI");
			clicksThisFrame = new List<string>();
			keysThisFrame = new List<KeyCode>();
		}

		/// <summary>
		/// Calls OnDrawGizmos and OnDrawGizmosSelected, as the editor does on a repaint.
		/// </summary>
		public static void DrawGizmos()
		{
			Broadcast("OnDrawGizmos");
			Broadcast("OnDrawGizmosSelected");
		}

		/// <summary>
		/// Destroys every object and resets time and the logs.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				Destroy(go);
			objects.Clear();
			coroutines.Clear();
			clicks.Clear();
			keys.Clear();
			Logs.Clear();
			Time.deltaTime = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
		}

		internal static void Write(string line)
		{
			Logs.Add(line);
			Console.WriteLine(line);
		}

		internal static void Awake(Component component)
		{
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeInHierarchy)
					AwakeAll(child.gameObject);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// Runs to its first yield at once, then resumes once a frame.
			if (routine.MoveNext())
				coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
		}

		internal static void Send(GameObject go, string message, object value)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && Receives(b))
					Call(b, message, value);
			}
		}

		internal static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in objects)
			{
				if (!go.activeInHierarchy)
					continue;
				T found = go.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray())
					Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Transform))
						Destroy(c);
				}
				go.transform.parent = null;
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else
			{
				Component component = obj as Component;
				if (component != null)
				{
					MonoBehaviour b = component as MonoBehaviour;
					if (b != null && b.awoken)
						Call(b, "OnDestroy", null);
					component.gameObject.components.Remove(component);
					coroutines.RemoveAll(c => c.Key == b);
				}
			}
			obj.destroyed = true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Receives(b))
					Call(b, message, null);
			}
		}

		// Only live behaviours that are enabled, on active objects, get messages.
		static bool Receives(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Finds the message by name on the class or any base class, private ones included.
		static void Call(MonoBehaviour b, string message, object value)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = b.GetType(); t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length <= 1)
						{
							method = m;
							break;
						}
					}
				}
				methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
