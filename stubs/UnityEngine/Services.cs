// Stand-in for the Unity engine (UnityEngine): time, logging, input, immediate-mode GUI, gizmos,
// application paths, resources and attributes.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// No cap is applied to this value here; Unity limits deltaTime to Time.maximumDeltaTime.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Write(Convert.ToString(message));
		}

		public static void LogError(object message)
		{
			Engine.Write("Error: " + message);
		}
	}

	public enum KeyCode
	{
		A,
		Q,
		Z,
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysThisFrame.Contains(key);
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		// True in the frame when the host clicked this label.
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return Engine.clicksThisFrame.Contains(text);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static void Space(float pixels) { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius)
		{
			// A log line in Engine.Logs stands in for the drawing here, and Gizmos.color takes no
			// part in it.
			Engine.Write(string.Format("Gizmo sphere at {0} radius {1}", center, radius));
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Engine.Write(string.Format("Gizmo wire sphere at {0} radius {1}", center, radius));
		}
	}

	public static class Application
	{
		static string path = Path.Combine(Path.GetTempPath(), "game-persistent-data");

		// A setting: the folder is created when it is used.
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(path);
				return path;
			}
			set { path = value; }
		}
	}

	public static class Resources
	{
		// Reads Resources/<path>.json or .txt beside the program.
		public static T Load<T>(string path) where T : Object
		{
			foreach (string extension in new[] { ".json", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) as T;
			}
			return null;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
