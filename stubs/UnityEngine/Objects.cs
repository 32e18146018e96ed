// Stand-in for the Unity engine (UnityEngine): objects, components and the scene hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj)
		{
			// The object is destroyed at once here, OnDestroy included, and compares equal to null
			// from the next line on; Unity waits until after the current Update loop before it
			// destroys the object.
			Engine.Destroy(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.FindObjectOfType<T>();
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only Awake is run on activation here, and nothing is called on deactivation; Unity
			// also calls OnEnable and OnDisable on the behaviours.
			active = value;
			if (activeInHierarchy)
				Engine.AwakeAll(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				Engine.Awake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T)
					found.Add((T)(object)c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public void SendMessage(string methodName, object value)
		{
			// A message that no behaviour receives is silently skipped here, whereas Unity, with
			// its default RequireReceiver option, reports an error.
			Engine.Send(this, methodName, value);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
			return new Coroutine();
		}
	}

	public class Transform : Component
	{
		Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentRef; }
			set
			{
				if (parentRef != null)
					parentRef.children.Remove(this);
				parentRef = value;
				if (value != null)
					value.children.Add(this);
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}
	}

	public class Renderer : Component
	{
		Material materialRef;

		public bool enabled = true;

		// Reading gives this renderer its own material; setting replaces it.
		public Material material
		{
			get
			{
				if (materialRef == null)
					materialRef = new Material();
				return materialRef;
			}
			set { materialRef = value; }
		}
	}

	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0];
		Vector2[] uvArray = new Vector2[0];
		Color32[] colorArray = new Color32[0];
		int[] triangleArray = new int[0];

		public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray = (Vector2[])value.Clone(); } }
		public Color32[] colors32 { get { return (Color32[])colorArray.Clone(); } set { colorArray = (Color32[])value.Clone(); } }
		public int[] triangles { get { return (int[])triangleArray.Clone(); } set { triangleArray = (int[])value.Clone(); } }

		public void Clear()
		{
			vertexArray = new Vector3[0];
			uvArray = new Vector2[0];
			colorArray = new Color32[0];
			triangleArray = new int[0];
		}

		internal Mesh Copy()
		{
			Mesh copy = new Mesh();
			copy.name = name + " Instance";
			copy.vertexArray = vertexArray;
			copy.uvArray = uvArray;
			copy.colorArray = colorArray;
			copy.triangleArray = triangleArray;
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		Mesh meshRef;
		bool isOwnMesh;

		public Mesh sharedMesh { get { return meshRef; } set { meshRef = value; isOwnMesh = false; } }

		// The first read gives this filter its own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (!isOwnMesh)
				{
					meshRef = meshRef == null ? new Mesh() : meshRef.Copy();
					isOwnMesh = true;
				}
				return meshRef;
			}
			set
			{
				meshRef = value;
				isOwnMesh = true;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public GameObject gameObject { get; private set; }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// The clip playing now.
		/// </summary>
		public string playing { get; private set; }

		/// <summary>
		/// Any clip name is accepted and true is returned here, and IsPlaying stays true until
		/// another clip starts; Unity returns false for a clip the component lacks and stops
		/// reporting a clip once it ends.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public void CrossFade(string animation)
		{
			playing = animation;
		}

		public bool IsPlaying(string animation)
		{
			return playing == animation;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class Texture2D : Object
	{
	}
}
