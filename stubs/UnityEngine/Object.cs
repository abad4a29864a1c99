// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component, Transform,
// Renderer, Collider): a headless scene graph that the game's scripts run on; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool destroyed;

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Engine.DestroyLater(obj, t);
		}

		// Unity's null check: a destroyed object compares equal to null
		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public Renderer renderer { get; private set; }
		public Collider collider { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			// Unlike Unity, where a new GameObject carries only a Transform, each object here is
			// also given a Renderer and a Collider.
			transform = new Transform { gameObject = this };
			renderer = new Renderer { gameObject = this };
			collider = new Collider { gameObject = this };
			components.Add(transform);
			components.Add(renderer);
			components.Add(collider);
			Engine.Register(this);
		}


		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activation here only runs Awake, once per component; Unity also sends OnEnable on
		/// activation and OnDisable on deactivation, and this stub sends neither.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.AwakeAll(this);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string typeName)
		{
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null));
		}

		Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// as the scene's serialized data gives them: public strings are empty, never null
			foreach (var f in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
			components.Add(c);
			Engine.AwakeAll(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<MonoBehaviour> Behaviours { get { return components.OfType<MonoBehaviour>().ToList(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

		void SendMessage(string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (var b in Behaviours)
				received |= b.Receive(methodName, value, hasValue);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		// 描画しないので、位置を中心にした100x100の大きさとする
		public Bounds bounds { get { return new Bounds(transform.position, new Vector3(100, 100, 0)); } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// World position is the parents' positions plus the local one; Unity would also apply
			// the parents' rotation and scale, which this stub ignores.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		internal IEnumerable<Transform> Children { get { return children; } }
	}
}
